// Stand-in for Unity's UnityEngine.SceneManagement: scenes loaded and unloaded by build index. The
// host builds a scene's objects in sceneLoaded; objects made then belong to that scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {

    public enum LoadSceneMode { Single, Additive }

    public struct Scene {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager {
        internal static List<Scene> loaded = new List<Scene>();
        internal static Scene building;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount => loaded.Count;
        public static Scene GetSceneAt(int index) => loaded[index];

        static SceneManager() {
            Reset();
        }

        internal static void Reset() {
            loaded = new List<Scene> { new Scene { buildIndex = 0 } };
            building = loaded[0];
            sceneLoaded = null;
            sceneUnloaded = null;
        }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep and leaves scene sceneBuildIndex
        /// alone loaded.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            foreach (GameObject go in GameObject.all.Where(go => go.transform.parent == null && !go.persistent).ToArray()) {
                Object.Destroy(go);
            }
            Scene[] old = loaded.ToArray();
            loaded.Clear();
            foreach (Scene s in old) sceneUnloaded?.Invoke(s);
            Load(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) {
            if (mode == LoadSceneMode.Single) LoadScene(sceneBuildIndex);
            else Load(sceneBuildIndex, mode);
            return new AsyncOperation();
        }

        /// <summary>
        /// Refuses, as Unity does, to unload the last loaded scene: an error is logged and null returned.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) {
            int index = loaded.FindIndex(s => s.buildIndex == sceneBuildIndex);
            if (index < 0) return null;
            if (loaded.Count == 1) {
                Debug.LogError("Unloading the last loaded scene " + sceneBuildIndex + " is not supported.");
                return null;
            }
            Scene scene = loaded[index];
            loaded.RemoveAt(index);
            foreach (GameObject go in GameObject.all.Where(go => go.transform.parent == null && go.scene.buildIndex == sceneBuildIndex && !go.persistent).ToArray()) {
                Object.Destroy(go);
            }
            sceneUnloaded?.Invoke(scene);
            return new AsyncOperation();
        }

        private static void Load(int sceneBuildIndex, LoadSceneMode mode) {
            var scene = new Scene { buildIndex = sceneBuildIndex };
            loaded.Add(scene);
            Scene previous = building;
            building = scene;
            sceneLoaded?.Invoke(scene, mode);
            building = loaded.Contains(previous) ? previous : loaded[0];
        }
    }
}
