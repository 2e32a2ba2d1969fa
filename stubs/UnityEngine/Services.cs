// Stand-in for the Unity engine's saved preferences, scene loading and Resources folder (not
// rebuilt here). Scenes are not written, so loading one only records its name.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, whereas Unity writes preferences to disk so they
        /// outlast the program.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
    }

    /// <summary>Resources/ beside the program: text assets as .json or .txt, sprites as image files.</summary>
    public static class Resources
    {
        static string Root => Path.Combine(System.AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(Root, path + ext);
                // Only text assets are found; every other type gives null, while Unity loads any
                // asset type from Resources.
                if (typeof(T) == typeof(TextAsset) && File.Exists(file))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).Where(f => new[] { ".png", ".jpg" }.Contains(Path.GetExtension(f)))
                .OrderBy(f => Path.GetFileName(f), System.StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// The active scene changes at once, whereas Unity completes a LoadScene call in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation { progress = 1 };
        }
    }
}
