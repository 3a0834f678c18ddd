using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sound effects through the engine's audio. Music ids and sound ids are separate
/// sequences (see Sound_Key); their clips are the resources Main.res + "/music/" + id and
/// Main.res + "/sound/" + id. An id without a clip plays nothing.
/// </summary>
public class mSound
{
    public static bool isMusic = true;

    public static bool isSound = true;

    /// <summary>
    /// Volumes passed to playMus and playSound; the engine takes 0..1.
    /// </summary>
    public static float volumeMusic = 0.5f;

    public static float volumeSound = 0.5f;

    /// <summary>
    /// The music id playing now, or -1. playMus does not restart the id already playing.
    /// </summary>
    public static int idCurent = -1;

    private static AudioSource music;

    private static AudioSource sound;

    /// <summary>
    /// Loaded clips by resource path; a path without a clip maps to null.
    /// </summary>
    private static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Creates the object that holds the two audio sources: one for music, one for effects.
    /// </summary>
    public static void init()
    {
        GameObject holder = new GameObject("mSound");
        mSound.music = holder.AddComponent<AudioSource>();
        mSound.sound = holder.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Starts music id, replacing the music playing now, unless music is off or id already plays.
    /// </summary>
    public static void playMus(int id, float volume, bool loop)
    {
        if (!mSound.isMusic || id == mSound.idCurent)
        {
            return;
        }
        mSound.music.Stop();
        mSound.idCurent = id;
        AudioClip clip = mSound.getClip(Main.res + "/music/" + id);
        if (clip == null)
        {
            return;
        }
        mSound.music.clip = clip;
        mSound.music.loop = loop;
        mSound.music.volume = volume;
        mSound.music.Play();
    }

    /// <summary>
    /// Plays effect id once, over any effects still playing. A sound placed in the map (x, y not
    /// -1) is heard only while its spot is on screen.
    /// </summary>
    public static void playSound(int x, int y, int id, float volume)
    {
        if (!mSound.isSound)
        {
            return;
        }
        if (x != -1 && y != -1)
        {
            int dx = x - MainScreen.cameraMain.xCam;
            int dy = y - MainScreen.cameraMain.yCam;
            if (dx < 0 || dx > MotherCanvas.w || dy < 0 || dy > MotherCanvas.h)
            {
                return;
            }
        }
        AudioClip clip = mSound.getClip(Main.res + "/sound/" + id);
        if (clip != null)
        {
            mSound.sound.PlayOneShot(clip, volume);
        }
    }

    /// <summary>
    /// Stops the music and every effect.
    /// </summary>
    public static void stopAll()
    {
        mSound.music.Stop();
        mSound.idCurent = -1;
        mSound.stopSoundAll();
    }

    /// <summary>
    /// Stops every effect; the music goes on.
    /// </summary>
    public static void stopSoundAll()
    {
        mSound.sound.Stop();
    }

    private static AudioClip getClip(string path)
    {
        AudioClip clip;
        if (!mSound.clips.TryGetValue(path, out clip))
        {
            clip = Resources.Load<AudioClip>(path);
            mSound.clips[path] = clip;
        }
        return clip;
    }
}
