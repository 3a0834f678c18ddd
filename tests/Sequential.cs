using Xunit;

// Tests that start the program share the game's static state and the client's port, so they run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
