// Replacement for the Easy Save 3 package: deleting save files and folders, and the auto-save of
// marked objects. Paths are relative to Application.persistentDataPath; as a guard, nothing
// outside that folder is deleted (an error is logged instead).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

public static class ES3
{
    internal static string FullPath(string path) => Path.GetFullPath(Path.Combine(Application.persistentDataPath, path));

    static bool InsideSaveFolder(string fullPath)
    {
        string root = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar);
        if (fullPath.TrimEnd(Path.DirectorySeparatorChar) == root || fullPath.StartsWith(root + Path.DirectorySeparatorChar)) return true;
        Debug.LogError("ES3: " + fullPath + " is outside the save folder " + root + "; not deleted.");
        return false;
    }

    public static void DeleteFile(string filePath)
    {
        string full = FullPath(filePath);
        if (InsideSaveFolder(full) && File.Exists(full)) File.Delete(full);
    }

    public static void DeleteDirectory(string directoryPath)
    {
        string full = FullPath(directoryPath);
        if (InsideSaveFolder(full) && Directory.Exists(full)) Directory.Delete(full, true);
    }
}

// Marks its object for the auto-save.
public class ES3AutoSave : MonoBehaviour
{
}

// Saves the marked objects of its scene (name, active state, position, rotation, scale) into
// SaveFile.es3 under the scene's name, keeping what other scenes saved there.
public class ES3AutoSaveMgr : MonoBehaviour
{
    const string SaveFile = "SaveFile.es3";

    static ES3AutoSaveMgr current;

    // The manager in the loaded scenes; Easy Save's editor puts one in every scene that auto-saves,
    // so one is made when none is there.
    public static ES3AutoSaveMgr Current
    {
        get
        {
            if (current == null) current = FindObjectOfType<ES3AutoSaveMgr>();
            if (current == null) current = new GameObject("Easy Save 3 Manager").AddComponent<ES3AutoSaveMgr>();
            return current;
        }
    }

    public void Save()
    {
        string path = ES3.FullPath(SaveFile);
        JsonElement? previous = null;
        if (File.Exists(path))
        {
            try
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
                if (doc.RootElement.ValueKind == JsonValueKind.Object) previous = doc.RootElement.Clone();
            }
            catch (JsonException)
            {
            }
        }

        string sceneName = gameObject.scene.name;
        GameObject[] marked = Engine.LiveObjects()
            .Where(go => go.scene == gameObject.scene && go.GetComponent<ES3AutoSave>() != null).ToArray();

        using var buffer = new MemoryStream();
        using (var w = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
        {
            w.WriteStartObject();
            if (previous.HasValue)
                foreach (JsonProperty p in previous.Value.EnumerateObject())
                    if (p.Name != sceneName) p.WriteTo(w);
            w.WriteStartArray(sceneName);
            foreach (GameObject go in marked)
            {
                Transform t = go.transform;
                w.WriteStartObject();
                w.WriteString("name", go.name);
                w.WriteBoolean("active", go.activeSelf);
                Numbers(w, "position", t.position.x, t.position.y, t.position.z);
                Numbers(w, "rotation", t.rotation.x, t.rotation.y, t.rotation.z, t.rotation.w);
                Numbers(w, "scale", t.localScale.x, t.localScale.y, t.localScale.z);
                w.WriteEndObject();
            }
            w.WriteEndArray();
            w.WriteEndObject();
        }
        File.WriteAllText(path, Encoding.UTF8.GetString(buffer.ToArray()));
    }

    static void Numbers(Utf8JsonWriter w, string name, params float[] values)
    {
        w.WriteStartArray(name);
        foreach (float v in values) w.WriteNumberValue(float.IsFinite(v) ? v : 0f);
        w.WriteEndArray();
    }
}
