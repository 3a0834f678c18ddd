/// <summary>
/// Where Cmd_Message sends what it builds.
/// </summary>
public interface ISession
{
    void sendMessage(Message m);
}
