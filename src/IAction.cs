/// <summary>
/// Something a command runs by itself when it is chosen, instead of calling back a screen.
/// </summary>
public interface IAction
{
    void perform();
}
