// Stand-in for the Unity engine: scenes and the SceneManager over the build's scene list
// (ProjectSettings/EditorBuildSettings.txt beside the program, one scene name a line in build
// order). Scenes hold no objects here: the host creates what a scene holds when it loads
// (UnityEngine.StandIn.Host.SceneContents).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly int handle;
        readonly string sceneName;
        readonly int index;

        internal Scene(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            sceneName = name;
            index = buildIndex;
        }

        internal static readonly Scene DontDestroyOnLoadScene = new Scene(-1, "DontDestroyOnLoad", -1);

        public string name => sceneName;
        public int buildIndex => index;
        public bool isLoaded => SceneManager.loaded.Contains(this);
        internal GameObject[] GetRootGameObjects()
        {
            Scene self = this;
            return Engine.LiveObjects().Where(go => go.transform.parent == null && go.scene == self).ToArray();
        }
        public bool Equals(Scene other) => handle == other.handle;
        public override bool Equals(object obj) => obj is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
    }

    public static class SceneManager
    {
        class PendingLoad { public int buildIndex; public LoadSceneMode mode; public AsyncOperation operation; }

        static string[] buildScenes;
        static int nextHandle;
        static Scene active;
        internal static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<PendingLoad> pending = new List<PendingLoad>();
        static Scene? creating;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static string[] BuildScenes
        {
            get
            {
                if (buildScenes != null) return buildScenes;
                string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.txt");
                buildScenes = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray()
                    : new string[0];
                return buildScenes;
            }
        }

        // The scene new objects go to: the one being loaded while its contents are created, else the
        // active one.
        internal static Scene SceneForNewObjects => creating ?? active;

        public static Scene GetActiveScene() => active;

        public static Scene GetSceneByName(string name) => loaded.FirstOrDefault(s => s.name == name);

        static int IndexOf(string sceneName)
        {
            int i = Array.IndexOf(BuildScenes, sceneName);
            if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return i;
        }

        static AsyncOperation Queue(int buildIndex, LoadSceneMode mode, int framesLater)
        {
            if (buildIndex < 0 || buildIndex >= BuildScenes.Length)
            {
                if (buildIndex >= 0) Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index " + buildIndex);
                return null;
            }
            var op = new AsyncOperation { doneFrame = int.MaxValue };
            pending.Add(new PendingLoad { buildIndex = buildIndex, mode = mode, operation = op });
            op.loadFrame = Time.frameCount + framesLater;
            return op;
        }

        public static void LoadScene(string sceneName) => Queue(IndexOf(sceneName), LoadSceneMode.Single, 0);
        public static void LoadScene(int sceneBuildIndex) => Queue(sceneBuildIndex, LoadSceneMode.Single, 0);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(IndexOf(sceneName), LoadSceneMode.Single, 1);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Queue(sceneBuildIndex, mode, 1);

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            Scene scene = loaded.FirstOrDefault(s => s.buildIndex == sceneBuildIndex);
            if (!scene.isLoaded) return null;
            Unload(scene);
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }

        static void Unload(Scene scene)
        {
            foreach (GameObject go in scene.GetRootGameObjects()) Engine.DestroyNow(go);
            loaded.Remove(scene);
        }

        // At the end of a frame: the loads that are due take effect.
        internal static void ProcessPendingLoads()
        {
            foreach (PendingLoad load in pending.ToArray())
            {
                if (load.operation.loadFrame > Time.frameCount) continue;
                pending.Remove(load);
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (Scene s in loaded.ToArray()) Unload(s);
                }
                Scene scene = Open(load.buildIndex);
                if (load.mode == LoadSceneMode.Single) active = scene;
                BuildContents(scene);
                load.operation.Finish();
                // As in Unity, a callback that throws is logged and the load stands.
                try { sceneLoaded?.Invoke(scene, load.mode); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static Scene Open(int buildIndex)
        {
            var scene = new Scene(++nextHandle, BuildScenes[buildIndex], buildIndex);
            loaded.Add(scene);
            return scene;
        }

        static void BuildContents(Scene scene)
        {
            creating = scene;
            try { StandIn.Host.SceneContents?.Invoke(scene); }
            finally { creating = null; }
        }

        // The host starts the world in a scene, as pressing Play in the editor with that scene open.
        internal static void Reset(string sceneName)
        {
            sceneLoaded = null;
            pending.Clear();
            loaded.Clear();
            buildScenes = null;
            int index = sceneName == null ? 0 : Array.IndexOf(BuildScenes, sceneName);
            active = index >= 0 && index < BuildScenes.Length ? Open(index) : new Scene(++nextHandle, sceneName ?? "", -1);
            if (index < 0 || index >= BuildScenes.Length) loaded.Add(active);
        }
    }
}
