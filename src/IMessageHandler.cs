/// <summary>
/// Receives what the session reports: each message from the server and the connection events.
/// Session_ME.update calls these on the game's thread.
/// </summary>
public interface IMessageHandler
{
    void onMessage(Message msg);

    void onConnectOK();

    void onConnectionFail();

    void onDisconnected();
}
