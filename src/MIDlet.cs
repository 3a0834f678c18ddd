/*
 * Base class of GameMidlet; platformRequest passes its URL to mSystem.openUrl.
 */
using UnityEngine;

public class MIDlet
{
    /// <summary>
    /// The body is empty; GameMidlet.exit calls it through base.
    /// </summary>
    public void notifyDestroyed()
    {
    }

    public void platformRequest(string url)
    {
        mSystem.openUrl(url);
    }
}
