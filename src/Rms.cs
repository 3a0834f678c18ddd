using System.IO;
using UnityEngine;

/// <summary>
/// The record store: each record is a file named after it in the "rms" folder under
/// Application.persistentDataPath, so records outlive the program.
/// </summary>
public class Rms
{
    private static string folder()
    {
        string dir = Path.Combine(Application.persistentDataPath, "rms");
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Writes the record, replacing an earlier one of the same name.
    /// </summary>
    public static void saveRMS(string name, sbyte[] data)
    {
        byte[] bytes = new byte[data.Length];
        System.Buffer.BlockCopy(data, 0, bytes, 0, data.Length);
        File.WriteAllBytes(Path.Combine(Rms.folder(), name), bytes);
    }

    /// <summary>
    /// The record's bytes, or null when there is no such record.
    /// </summary>
    public static sbyte[] loadRMS(string name)
    {
        string path = Path.Combine(Rms.folder(), name);
        if (!File.Exists(path))
        {
            return null;
        }
        byte[] bytes = File.ReadAllBytes(path);
        sbyte[] data = new sbyte[bytes.Length];
        System.Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
        return data;
    }

    /// <summary>
    /// Deletes every record.
    /// </summary>
    public static void delAllRMS()
    {
        foreach (string file in Directory.GetFiles(Rms.folder()))
        {
            File.Delete(file);
        }
    }
}
