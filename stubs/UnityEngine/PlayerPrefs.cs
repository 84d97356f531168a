// Stand-in for Unity's PlayerPrefs: string preferences kept in a JSON file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue)
        {
            return Load().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            // Each SetString rewrites the file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteAll() { File.Delete(FilePath); }
    }
}
