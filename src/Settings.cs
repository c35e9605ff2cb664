using System.IO;

// The game's settings: settings.txt in the working directory, one key=value a line.
// The file is read on each call, so a change counts at the next read.
public static class Settings
{
    public const string FileName = "settings.txt";

    public static int GetInt(string key, int defaultValue)
    {
        var value = Get(key);
        return value == null ? defaultValue : int.Parse(value);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        var value = Get(key);
        return value == null ? defaultValue : bool.Parse(value);
    }

    // The value of key, or null when the file or the key is missing.
    private static string Get(string key)
    {
        if (!File.Exists(FileName))
        {
            return null;
        }

        foreach (var line in File.ReadAllLines(FileName))
        {
            var parts = line.Split('=', 2);
            if (parts.Length == 2 && parts[0].Trim() == key)
            {
                return parts[1].Trim();
            }
        }
        return null;
    }
}
