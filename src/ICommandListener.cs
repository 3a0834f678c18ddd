/// <summary>
/// What an input dialog is handed to run when its text is confirmed; an iCommand is one.
/// </summary>
public interface ICommandListener
{
}
