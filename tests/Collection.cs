using Xunit;

// The game's state is static (one program a process): its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
