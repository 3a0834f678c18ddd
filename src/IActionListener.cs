/// <summary>
/// Receives an action by its id, with an optional argument (GameMidlet and GameCanvas).
/// </summary>
public interface IActionListener
{
    void perform(int idAction, object p);
}
