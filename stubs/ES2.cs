// Stand-in for the Easy Save 2 plug-in: one JSON file a tag under Application.persistentDataPath.
// The tag is the text before '?'; the options after it (such as encrypt and password) are taken
// and not acted on: nothing is encrypted.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static string File(string identifier)
    {
        int q = identifier.IndexOf('?');
        return Path.Combine(Application.persistentDataPath, (q < 0 ? identifier : identifier.Substring(0, q)) + ".json");
    }

    public static bool Exists(string identifier) => System.IO.File.Exists(File(identifier));

    public static void Save<T>(T data, string identifier)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        System.IO.File.WriteAllText(File(identifier), JsonSerializer.Serialize(data));
    }

    public static T Load<T>(string identifier) => JsonSerializer.Deserialize<T>(System.IO.File.ReadAllText(File(identifier)));

    public static List<T> LoadList<T>(string identifier) => Load<List<T>>(identifier);

    public static void Delete(string identifier) => System.IO.File.Delete(File(identifier));
}
