// Working replacement for the save plug-in ES2 that the game calls. Paths have the form
// "file?tag=name": each tag's value is stored in that file, in the folder
// Application.persistentDataPath names, one tag a line, and read back from it. Saving a tag keeps
// the file's other tags; loading a tag that was never saved fails, as with the plug-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public static class ES2
{
    static (string file, string tag) Split(string path)
    {
        int q = path.IndexOf("?tag=", StringComparison.Ordinal);
        string file = q < 0 ? path : path.Substring(0, q);
        return (Path.Combine(UnityEngine.Application.persistentDataPath, file), q < 0 ? null : path.Substring(q + 5));
    }

    static Dictionary<string, string> Read(string file)
    {
        var tags = new Dictionary<string, string>();
        if (File.Exists(file))
            foreach (var line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) tags[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        return tags;
    }

    static void Store(string path, string value)
    {
        var (file, tag) = Split(path);
        var tags = Read(file);
        tags[tag] = value;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllLines(file, tags.Select(t => t.Key + "\t" + t.Value));
    }

    static string Fetch(string path)
    {
        var (file, tag) = Split(path);
        if (!File.Exists(file)) throw new FileNotFoundException("ES2: no save file at " + file);
        if (!Read(file).TryGetValue(tag, out var value))
            throw new InvalidOperationException("ES2: tag '" + tag + "' does not exist in " + file);
        return value;
    }

    static string Format<T>(T value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    static T Parse<T>(string text) => (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);

    public static void Save<T>(T value, string path) => Store(path, Format(value));
    public static void Save<T>(T[] value, string path) => Store(path, string.Join(",", value.Select(Format)));

    public static T Load<T>(string path) => Parse<T>(Fetch(path));

    public static T[] LoadArray<T>(string path)
    {
        string text = Fetch(path);
        return text == "" ? new T[0] : text.Split(',').Select(Parse<T>).ToArray();
    }

    // Tests a file, or one tag in it.
    public static bool Exists(string path)
    {
        var (file, tag) = Split(path);
        return tag == null ? File.Exists(file) : Read(file).ContainsKey(tag);
    }

    // Removes the whole file, with all its tags.
    public static void Delete(string path) => File.Delete(Split(path).file);
}
