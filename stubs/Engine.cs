// Stand-in for the Unity engine's object model and player loop: UnityEngine.Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform, coroutines and scene loading. It is not the
// engine; it runs the game's scripts the way the engine calls them, frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString() {
            return name;
        }

        // As in the engine, a destroyed object compares equal to null.
        private static bool IsNull(Object o) {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj) {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// The components of type T on active objects, in the order their objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
        }

        public static void DontDestroyOnLoad(Object target) {
            var go = target as GameObject ?? ((Component)target).gameObject;
            while(go.transform.parent != null) {
                go = go.transform.parent.gameObject;
            }
            go.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf {
            get { return active; }
        }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Scripts on the objects whose activity in the hierarchy changes get OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) {
            var wasActive = Subtree().Where(go => go.activeInHierarchy).ToList();
            active = value;
            var nowActive = Subtree().Where(go => go.activeInHierarchy).ToList();
            // Scripts that were never awoken get no OnEnable here; Unity runs Awake and OnEnable
            // as soon as an object first becomes active, but this stub leaves that to the next
            // Step's Awaken.
            Engine.ActiveChanged(nowActive.Except(wasActive), "OnEnable");
            Engine.ActiveChanged(wasActive.Except(nowActive), "OnDisable");
        }

        private void Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T();
            Attach(c);
            if(c is MonoBehaviour m) {
                // Unity calls Awake and OnEnable before AddComponent returns on an active object;
                // this stub holds them until the next Step or scene load.
                Engine.pendingAwake.Add(m);
            }
            return c;
        }

        public T GetComponent<T>() {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            return Subtree().Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components.Where(c => !c.destroyed).OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>() {
            for(var t = transform; t != null; t = t.parent) {
                var found = t.gameObject.GetComponent<T>();
                if(found != null) {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named message on every script of this object.
        /// </summary>
        public void SendMessage(string methodName) {
            // A message that no script declares is dropped silently; Unity's SendMessage, with its
            // default options, logs an error when nothing receives it.
            foreach(var m in components.OfType<MonoBehaviour>().ToList()) {
                Engine.Send(m, methodName);
            }
        }

        /// <summary>
        /// The active object with this name, or null.
        /// </summary>
        public static GameObject Find(string name) {
            // Only the object's own name is matched, so a name containing '/' finds nothing here,
            // whereas Unity reads it as a hierarchy path.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Subtree() {
            yield return this;
            foreach(var child in transform.children.ToList()) {
                foreach(var go in child.gameObject.Subtree()) {
                    yield return go;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>() {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            var r = new Engine.Routine { owner = this, body = routine };
            // The object's activity is not checked; Unity refuses to start a coroutine on an
            // inactive object and logs an error.
            Engine.Advance(r);
            return new Coroutine();
        }

        public void StopAllCoroutines() {
            Engine.StopRoutines(this);
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// World position is the parent's position plus the local one, so children move with their
    /// parent; angles are kept as set, without composition.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 localEulerAngles;

        public Vector3 eulerAngles {
            get { return localEulerAngles; }
            set { localEulerAngles = value; }
        }

        public Vector3 position {
            // The parent's scale is ignored too: a child at local (1,0,0) under a parent at
            // (5,0,0) scaled 2 sits at (6,0,0), where Unity gives (7,0,0).
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent {
            get { return parentTransform; }
            set {
                var world = position;
                if(!(parentTransform is null)) {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if(!(value is null)) {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public Transform Find(string path) {
            var t = this;
            foreach(var part in path.Split('/')) {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if(t == null) {
                    return null;
                }
            }
            return t;
        }
    }

    /// <summary>
    /// The player loop: messages, coroutines, tweens, key states, destroys and scene loads.
    /// </summary>
    public static class Engine
    {
        public const float frameSeconds = 1f / 60f;
        /// <summary>
        /// Builds the objects of a scene by name; set by the program that hosts the game.
        /// </summary>
        public static System.Action<string> sceneBuilder;
        internal static double time;
        internal static int frameCount;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
        private static string pendingScene;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
        }

        /// <summary>
        /// One frame: pending Awakes, Starts, Update, tweens, due coroutines, LateUpdate, key states,
        /// destroys, then a pending scene load.
        /// </summary>
        public static void Step() {
            // Time advances a fixed 1/60 s per Step, not by wall-clock time as in Unity, so a
            // WaitForSeconds(1f) resumes on the 60th Step after it was yielded.
            time += frameSeconds;
            frameCount++;
            Awaken();
            foreach(var m in Running()) {
                if(!m.started) {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            foreach(var m in Running()) {
                if(m.started) {
                    Send(m, "Update");
                }
            }
            LeanTween.Tick(frameSeconds);
            foreach(var r in routines.ToList()) {
                // Routines end only when their owner is destroyed or StopAllCoroutines is called;
                // deactivating the object leaves them running, unlike Unity, which stops them.
                if(r.owner.destroyed) {
                    routines.Remove(r);
                } else if(frameCount > r.frame && time + 1e-6 >= r.due) {
                    routines.Remove(r);
                    Advance(r);
                }
            }
            foreach(var m in Running()) {
                if(m.started) {
                    Send(m, "LateUpdate");
                }
            }
            Input.EndFrame();
            foreach(var o in pendingDestroy.ToList()) {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
            if(pendingScene != null) {
                var scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>
        /// A fresh launch: every object goes, kept ones too, with the frame state, and saved
        /// preferences are read again from their file at first use.
        /// </summary>
        public static void Restart() {
            foreach(var go in objects.Where(o => o.transform.parent == null).ToList()) {
                DestroyNow(go);
            }
            pendingAwake.Clear();
            pendingDestroy.Clear();
            routines.Clear();
            pendingScene = null;
            time = 0;
            frameCount = 0;
            Input.Clear();
            LeanTween.Clear();
            PlayerPrefs.Unload();
            PaperPlaneTools.Alert.shown = null;
            Application.quitRequested = false;
        }

        internal static void LoadScene(string name) {
            pendingScene = name;
        }

        private static void Load(string scene) {
            foreach(var go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) {
                DestroyNow(go);
            }
            Debug.Log("Scene: " + scene);
            sceneBuilder?.Invoke(scene);
            Awaken();
        }

        private static IEnumerable<MonoBehaviour> Running() {
            return behaviours.ToList().Where(m => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy);
        }

        private static void Awaken() {
            foreach(var m in pendingAwake.ToList()) {
                if(!m.destroyed && !m.gameObject.activeInHierarchy) {
                    continue;
                }
                pendingAwake.Remove(m);
                if(m.destroyed) {
                    continue;
                }
                m.awoken = true;
                behaviours.Add(m);
                Send(m, "Awake");
                if(m.enabled) {
                    Send(m, "OnEnable");
                }
            }
        }

        internal static void ActiveChanged(IEnumerable<GameObject> changed, string message) {
            foreach(var m in changed.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(c => c.awoken && c.enabled).ToList()) {
                Send(m, message);
            }
        }

        internal static void Advance(Routine r) {
            if(r.owner.destroyed || !r.body.MoveNext()) {
                return;
            }
            // Every other yielded value, including the Coroutine from a nested StartCoroutine,
            // waits just one frame; Unity would wait for the nested coroutine to finish.
            var wait = r.body.Current as WaitForSeconds;
            r.due = time + (wait != null ? wait.seconds : 0f);
            r.frame = frameCount;
            routines.Add(r);
        }

        internal static void StopRoutines(MonoBehaviour owner) {
            routines.RemoveAll(r => r.owner == owner);
        }

        internal static void Destroy(Object obj) {
            if(!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj)) {
                pendingDestroy.Add(obj);
            }
        }

        private static void DestroyNow(Object obj) {
            if(obj.destroyed) {
                return;
            }
            var go = obj as GameObject;
            var doomed = go != null ? go.Subtree().SelectMany(o => o.components).ToList() : new List<Component> {(Component)obj};
            foreach(var m in doomed.OfType<MonoBehaviour>().Where(c => c.awoken).ToList()) {
                if(m.enabled && m.gameObject.activeInHierarchy) {
                    Send(m, "OnDisable");
                }
                Send(m, "OnDestroy");
            }
            foreach(var c in doomed) {
                c.destroyed = true;
                behaviours.Remove(c as MonoBehaviour);
                c.gameObject.components.Remove(c);
            }
            if(go != null) {
                foreach(var o in go.Subtree().ToList()) {
                    o.destroyed = true;
                    objects.Remove(o);
                }
                go.transform.parent = null;
            }
        }

        /// <summary>
        /// Calls a message by name, public or private; the most derived declaration wins.
        /// </summary>
        internal static void Send(MonoBehaviour m, string message) {
            var key = (m.GetType(), message);
            if(!messages.TryGetValue(key, out var method)) {
                for(var t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            try {
                method?.Invoke(m, null);
            } catch(TargetInvocationException e) {
                // A script's exception ends Step at once and skips the rest of the frame; Unity
                // logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame: every object that is not kept goes, then the scene is built.
        /// </summary>
        public static void LoadScene(string sceneName) {
            Engine.LoadScene(sceneName);
        }
    }
}
