// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects and their components, the script lifecycle and coroutines, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Object {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) {
            if (!obj) return;
            // Destruction here is immediate and no OnDestroy is called, while Unity defers
            // destroying to the end of the frame and calls OnDestroy on the object's behaviours.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) {
            if (!target) return;
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // A child or its component marks its root as kept here, while Unity applies
            // DontDestroyOnLoad only to root objects and logs a warning for others.
            go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object {
            // Anything but a GameObject fails this cast in this stub, while Unity can also clone a
            // component, copying its whole GameObject and returning the copy's matching component.
            Transform source = ((GameObject)(Object)original).transform;
            return Instantiate(original, source.position, source.rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            return Instantiate(original, position, rotation, null);
        }

        /// <summary>
        /// Copies the GameObject's hierarchy and components with their field values; references to
        /// objects inside the copied hierarchy point at their copies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
            GameObject source = (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray()) {
                if (pair.Key is Component c) ((Component)pair.Value).CopyFieldsFrom(c, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (parent != null) copy.transform.SetParent(parent, true);
            if (copy.activeInHierarchy) GameObject.Wake(copy);
            return (T)(Object)copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object {
            return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        private bool active = true;

        public Transform transform { get; }
        public Scene scene { get; internal set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            scene = SceneManager.building;
            all.Add(this);
        }

        public static GameObject CreatePrimitive(PrimitiveType type) {
            var go = new GameObject(type.ToString());
            // Unity also adds a MeshFilter and a collider of the primitive's own kind, such as a
            // SphereCollider, where this stub adds a plain Collider and no MeshFilter.
            go.AddComponent<MeshRenderer>();
            go.AddComponent<Collider>();
            return go;
        }

        public void SetActive(bool value) {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            ActivationChanged(was);
        }

        internal void ActivationChanged(bool was) {
            if (activeInHierarchy == was) return;
            if (was) Sleep(this);
            else Wake(this);
        }

        // Awake and OnEnable for the behaviours of an object that has just become active.
        internal static void Wake(GameObject go) {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) m.Wake();
            foreach (Transform child in go.transform.children.ToArray()) {
                if (child.gameObject.activeSelf) Wake(child.gameObject);
            }
        }

        internal static void Sleep(GameObject go) {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) m.Sleep();
            foreach (Transform child in go.transform.children.ToArray()) {
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// RequireComponent is ignored here, while Unity's AddComponent also adds each component
        /// the type requires.
        /// </summary>
        public Component AddComponent(Type type) {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            c.FillSerializedFields();
            if (activeInHierarchy && c is MonoBehaviour m) m.Wake();
            return c;
        }

        private void Attach(Component c) {
            c.owner = this;
            components.Add(c);
        }

        internal void RemoveComponent(Component c) {
            if (c is MonoBehaviour m && activeInHierarchy) m.Sleep();
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree() {
            if (activeInHierarchy) Sleep(this);
            foreach (GameObject go in Tree(true)) {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                all.Remove(go);
            }
            transform.SetParent(null, false);
        }

        internal IEnumerable<GameObject> Tree(bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray()) {
                foreach (GameObject go in child.gameObject.Tree(includeInactive)) yield return go;
            }
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map) {
            var copy = new GameObject(name) { active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Skip(1)) {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) {
                child.gameObject.CopyTree(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(go => go.components.OfType<T>()).ToArray();

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object that has it.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) {
                MethodInfo method = MonoBehaviour.Find(m.GetType(), methodName);
                // A message that no behaviour receives is silently dropped here, while Unity's
                // SendMessage logs an error by default.
                if (method != null) method.Invoke(m, null);
            }
        }
    }

    public class Component : Object {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => owner.SendMessage(methodName);

        private IEnumerable<FieldInfo> Fields() {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (!f.IsNotSerialized) yield return f;
                }
            }
        }

        // As Unity's serializer does, serialized strings, lists, arrays and serializable classes are
        // never left null.
        internal void FillSerializedFields() {
            foreach (FieldInfo f in Fields()) {
                if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(this) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(this, "");
                else if (t.IsArray) f.SetValue(this, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null) {
                    f.SetValue(this, Activator.CreateInstance(t));
                }
            }
        }

        internal void CopyFieldsFrom(Component source, Dictionary<Object, Object> map) {
            // Every field not marked NonSerialized is copied, private ones included, while Unity's
            // Instantiate copies only serialized fields and leaves private fields without
            // SerializeField at their defaults.
            foreach (FieldInfo f in Fields()) f.SetValue(this, Remap(f.GetValue(source), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is IList list && value.GetType().IsGenericType) {
                var copyList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copyList.Add(Remap(item, map));
                return copyList;
            }
            if (value is Array array) {
                var copyArray = (Array)array.Clone();
                for (int i = 0; i < copyArray.Length; i++) copyArray.SetValue(Remap(array.GetValue(i), map), i);
                return copyArray;
            }
            // Any other reference, such as an instance of a serializable class, ends up shared by
            // source and copy here, while Unity's Instantiate gives the copy its own instance.
            return value;
        }
    }

    public class Behaviour : Component {
        private bool isEnabled = true;

        public bool enabled {
            get => isEnabled;
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) m.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        internal static MethodInfo Find(Type type, string name) {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            return methods[(type, name)] = found;
        }

        // A script callback's exception is written to the console and the caller goes on, as in Unity.
        internal void Call(string name) {
            MethodInfo method = Find(GetType(), name);
            if (method == null) return;
            try {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
        }

        internal void Wake() {
            if (destroyed) return;
            if (!awoken) {
                awoken = true;
                Call("Awake");
            }
            if (enabled && !destroyed && gameObject.activeInHierarchy) Call("OnEnable");
        }

        internal void Sleep() {
            StopAllCoroutines();
            if (awoken && enabled) Call("OnDisable");
        }

        internal void Tick(string name) {
            if (destroyed || !enabled || !gameObject.activeInHierarchy) return;
            if (!started) {
                started = true;
                Call("Start");
                if (destroyed || !enabled || !gameObject.activeInHierarchy) return;
            }
            Call(name);
        }

        internal void ResumeCoroutines() {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (destroyed || !gameObject.activeInHierarchy) return;
                if (!c.stopped && c.Ready) Step(c);
            }
        }

        private void Step(Coroutine c) {
            bool alive;
            try {
                alive = c.routine.MoveNext();
            }
            catch (Exception e) {
                Debug.LogException(e);
                alive = false;
            }
            if (alive && !c.stopped) c.Wait(c.routine.Current);
            else coroutines.Remove(c);
        }

        public Coroutine StartCoroutine(IEnumerator routine) {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) {
            foreach (Coroutine c in coroutines.Where(c => c.routine == routine).ToArray()) StopCoroutine(c);
        }

        public void StopCoroutine(Coroutine routine) {
            if (routine == null) return;
            routine.stopped = true;
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in coroutines.ToArray()) StopCoroutine(c);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction {
        internal readonly IEnumerator routine;
        internal bool stopped;
        private object waitFor;
        private int frame;
        private float until;

        internal Coroutine(IEnumerator routine) {
            this.routine = routine;
        }

        internal void Wait(object instruction) {
            waitFor = instruction;
            frame = Time.frameCount;
            if (instruction is WaitForSeconds w) until = Time.time + w.seconds;
        }

        internal bool Ready => Time.frameCount > frame && waitFor switch {
            WaitForSeconds _ => Time.time >= until - 1e-4f,
            AsyncOperation op => op.isDone,
            _ => true
        };
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction {
        /// <summary>
        /// Every operation is finished as soon as it is made in this stub, while Unity's scene
        /// loads and web requests finish over later frames.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
