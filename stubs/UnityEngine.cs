// Stand-in for the Unity engine (UnityEngine): only the members the game scripts call, each doing its real work
// (objects and components, the frame loop, input, time, resources). CEngine at the end is the stand-in's own entry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
    }

    public static class Random
    {
        static System.Random s_oRandom = new System.Random();
        public static void InitState(int iSeed) { s_oRandom = new System.Random(iSeed); }
        /// <summary>
        /// This uses System.Random.Next, so the maximum is excluded as in Unity's integer Range,
        /// but a given seed gives other numbers here than Unity's own generator gives.
        /// </summary>
        public static int Range(int iMin, int iMax) { return s_oRandom.Next(iMin, iMax); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// This is fixed at a sixtieth of a second times timeScale, unlike Unity, where it is the
        /// measured length of the last frame; a timeScale of 0 gives 0.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Debug
    {
        /// <summary>
        /// This writes to standard error, where Unity writes to its console and log.
        /// </summary>
        public static void Log(object oMessage) { Console.Error.WriteLine(oMessage); }
        public static void LogException(Exception oEx) { Console.Error.WriteLine(oEx.GetType().Name + ": " + oEx.Message + "\n" + oEx.StackTrace); }
    }

    public enum SystemLanguage { Dutch, English, French, German, Italian, Portuguese, Spanish, Unknown }

    public static class Application
    {
        public static int targetFrameRate;
        public static List<string> s_aOpenedURL = new List<string>();

        // from the process culture: LANG=it_IT.UTF-8 gives Italian
        public static SystemLanguage systemLanguage
        {
            get
            {
                string szCode = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
                int iLang = Array.IndexOf(new string[] { "nl", "en", "fr", "de", "it", "pt", "es" }, szCode);
                return iLang < 0 ? SystemLanguage.Unknown : (SystemLanguage)iLang;
            }
        }

        /// <summary>
        /// The address is recorded and printed to standard output, where Unity opens it in the
        /// browser.
        /// </summary>
        public static void OpenURL(string szURL)
        {
            s_aOpenedURL.Add(szURL);
            Console.WriteLine("open url " + szURL);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1366 by 768 and can be assigned, unlike Unity, where these values
        /// are read-only and follow the window.
        /// </summary>
        public static int width = 1366;
        public static int height = 768;
    }

    public static class Input
    {
        internal static Vector3 s_oMouse;
        internal static bool s_bDown, s_bUp;
        public static Vector3 mousePosition { get { return s_oMouse; } }
        /// <summary>
        /// Only button 0 is tracked, so any other button gives false here, unlike Unity. Both flags
        /// last one frame, because frame clears them.
        /// </summary>
        public static bool GetMouseButtonDown(int iButton) { return iButton == 0 && s_bDown; }
        public static bool GetMouseButtonUp(int iButton) { return iButton == 0 && s_bUp; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object[]> s_oAssets = new Dictionary<string, Object[]>();
        public static Object Load(string szPath, Type oType)
        {
            Object[] aFound;
            return s_oAssets.TryGetValue(szPath, out aFound) && oType.IsInstanceOfType(aFound[0]) ? aFound[0] : null;
        }
        public static T Load<T>(string szPath) where T : Object { return (T)Load(szPath, typeof(T)); }
        public static T[] LoadAll<T>(string szPath) where T : Object
        {
            Object[] aFound;
            return s_oAssets.TryGetValue(szPath, out aFound) ? Array.ConvertAll(aFound, o => (T)o) : new T[0];
        }
    }

    public class Object
    {
        internal bool _bDestroyed;
        string _szName;
        public virtual string name { get { return _szName; } set { _szName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o._bDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { if (o) CEngine.s_aDestroy.Add(o); }
        public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject._bKeep = true; }
        public static T Instantiate<T>(T oOriginal) where T : Object { return (T)Instantiate((Object)oOriginal); }
        public static Object Instantiate(Object oOriginal)
        {
            GameObject oClone = null;
            CEngine.build(() => oClone = ((GameObject)oOriginal).clone(null));
            return oClone;
        }
    }

    public class GameObject : Object
    {
        internal bool _bActive = true, _bKeep, _bAsset;
        internal List<Component> _aComponents = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string szName)
        {
            name = szName;
            _bAsset = CEngine.s_bAsset;
            transform = new Transform();
            transform._oGameObject = this;
            _aComponents.Add(transform);
            if (!_bAsset) CEngine.created(this);
        }

        public bool activeSelf { get { return _bActive; } }
        public bool activeInHierarchy { get { return _bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool bActive)
        {
            _bActive = bActive;
            if (bActive && !_bAsset && !CEngine.s_bBuilding) CEngine.awake(this);
        }

        public T GetComponent<T>() where T : class { foreach (Component c in _aComponents) if (c is T) return c as T; return null; }

        public T AddComponent<T>() where T : Component, new() { return (T)addComponent(new T()); }

        internal Component addComponent(Component oComp)
        {
            oComp._oGameObject = this;
            _aComponents.Add(oComp);
            if (!_bAsset && !CEngine.s_bBuilding) CEngine.awake(this);
            return oComp;
        }

        /// <summary>
        /// A name that no component declares does nothing here, where Unity by default logs an
        /// error. A primitive parameter gets the value converted with Convert.ChangeType.
        /// </summary>
        public void SendMessage(string szMethod, object oValue)
        {
            if (!this) return;
            foreach (Component c in _aComponents.ToArray())
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        mi => mi.Name == szMethod && mi.GetParameters().Length <= 1);
                    if (m == null) continue;
                    object[] aArgs = m.GetParameters().Length == 0 ? new object[0]
                        : new object[] { oValue is IConvertible && m.GetParameters()[0].ParameterType.IsPrimitive ? Convert.ChangeType(oValue, m.GetParameters()[0].ParameterType) : oValue };
                    CEngine.call(() => m.Invoke(c, aArgs));
                    break;
                }
            }
        }

        // a copy of this object and its children with their components, unawakened
        internal GameObject clone(Transform oParent)
        {
            GameObject oClone = new GameObject(name);
            oClone._bActive = _bActive;
            oClone.transform.parent = oParent;
            oClone.transform.localPosition = transform.localPosition;
            oClone.transform.localScale = transform.localScale;
            if (oParent != null) oParent._aChildren.Add(oClone.transform);
            foreach (Component c in _aComponents)
            {
                if (c is Transform) continue;
                Component oCopy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.copy();
                oCopy._oGameObject = oClone;
                oClone._aComponents.Add(oCopy);
            }
            foreach (Transform t in transform._aChildren) t.gameObject.clone(oClone.transform);
            return oClone;
        }
    }

    public class Component : Object
    {
        internal GameObject _oGameObject;
        internal bool _bAwoken, _bStarted;
        public GameObject gameObject { get { return _oGameObject; } }
        public Transform transform { get { return _oGameObject.transform; } }
        public override string name { get { return _oGameObject.name; } set { _oGameObject.name = value; } }
        public T GetComponent<T>() where T : class { return _oGameObject.GetComponent<T>(); }
        internal virtual Component copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _oParent;
        internal List<Transform> _aChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return _oParent; } internal set { _oParent = value; } }
        public Transform root { get { return _oParent == null ? this : _oParent.root; } }
        public Vector3 position
        {
            // Only the parent's position is added, without its rotation or scale, unlike Unity.
            // For example, local (1,0,0) under a parent at (5,2,0) scaled by 2 gives (6,2,0) here
            // and (7,2,0) in Unity.
            get { return _oParent == null ? localPosition : _oParent.position + localPosition; }
            set { localPosition = _oParent == null ? value : value - _oParent.position; }
        }
        public Vector3 lossyScale
        {
            get { Vector3 v = _oParent == null ? new Vector3(1, 1, 1) : _oParent.lossyScale; return new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z); }
        }

        public void SetParent(Transform oParent)
        {
            if (_oParent != null) _oParent._aChildren.Remove(this);
            _oParent = oParent;
            if (oParent != null) oParent._aChildren.Add(this);
        }

        /// <summary>
        /// Only direct children are matched, by exact name, unlike Unity, which also takes a
        /// slash-separated path such as a/b.
        /// </summary>
        public Transform Find(string szName) { return _aChildren.Find(t => t.name == szName); }
        public IEnumerator GetEnumerator() { return _aChildren.ToArray().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object oMessage) { Debug.Log(oMessage); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            // This returns the first active object with a Camera, in creation order, even if the
            // component is disabled. Unity instead picks the enabled camera tagged MainCamera.
            get { foreach (GameObject o in CEngine.s_aObjects) { Camera c = o.GetComponent<Camera>(); if (c && o.activeInHierarchy) return c; } return null; }
        }
        /// <summary>
        /// The point is returned unchanged, unlike Unity, which maps screen pixels to world space,
        /// so coordinates given to setMouse act as world units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 oPos) { return oPos; }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        internal override Component copy() { Renderer r = (Renderer)base.copy(); r.material = new Material { color = material.color }; return r; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    // The stand-in's own entry (not a Unity name): scenes and assets, the frame loop, the mouse, a reset.
    public static class CEngine
    {
        internal static List<GameObject> s_aObjects = new List<GameObject>();
        internal static List<Object> s_aDestroy = new List<Object>();
        internal static bool s_bBuilding, s_bAsset;
        static List<GameObject> s_aBuilt = new List<GameObject>();
        static Dictionary<string, Action> s_oScenes = new Dictionary<string, Action>();
        static string s_szSceneToLoad;
        public static int s_iExceptions;
        public static string s_szScene;

        public static void reset()
        {
            s_aObjects.Clear(); s_aDestroy.Clear(); s_oScenes.Clear(); Resources.s_oAssets.Clear();
            s_szSceneToLoad = null; s_iExceptions = 0; Time.timeScale = 1; AudioListener.volume = 1;
            Application.s_aOpenedURL.Clear();
            Input.s_bDown = Input.s_bUp = false;
        }

        public static void registerScene(string szName, Action oBuild) { s_oScenes[szName] = oBuild; }

        // builds a prefab (no Awake/Start/Update runs on it) and registers it under a Resources path
        public static void registerPrefab(string szPath, Func<GameObject> oBuild)
        {
            s_bAsset = true;
            try { Resources.s_oAssets[szPath] = new Object[] { oBuild() }; } finally { s_bAsset = false; }
        }

        public static void registerAsset(string szPath, params Object[] aAssets) { Resources.s_oAssets[szPath] = aAssets; }

        // a sheet of blank sprites named "0".."iCount-1"
        public static void registerSheet(string szPath, int iCount)
        {
            Object[] aSprites = new Object[iCount];
            for (int i = 0; i < iCount; i++) aSprites[i] = new Sprite { name = i.ToString() };
            registerAsset(szPath, aSprites);
        }

        // builds the objects made by oBuild, then runs Awake on them as a loaded scene would
        public static void build(Action oBuild)
        {
            bool bOuter = !s_bBuilding;
            s_bBuilding = true;
            int iFirst = s_aBuilt.Count;
            try { oBuild(); }
            finally { if (bOuter) s_bBuilding = false; }
            if (!bOuter) return;
            List<GameObject> aBuilt = s_aBuilt.GetRange(iFirst, s_aBuilt.Count - iFirst);
            s_aBuilt.Clear();
            foreach (GameObject o in aBuilt) awake(o);
        }

        public static void loadScene(string szName)
        {
            s_szScene = szName;
            build(s_oScenes[szName]);
        }

        internal static void created(GameObject o)
        {
            s_aObjects.Add(o);
            if (s_bBuilding) s_aBuilt.Add(o);
        }

        internal static void awake(GameObject o)
        {
            foreach (Component c in o._aComponents.ToArray())
            {
                if (c._bAwoken || !o.activeInHierarchy) continue;
                c._bAwoken = true;
                // Only Awake runs at activation, because OnEnable and OnDisable are never called
                // by this stub, unlike Unity.
                if (c is MonoBehaviour) call(c, "Awake");
            }
            foreach (Transform t in o.transform._aChildren.ToArray()) if (t.gameObject._bActive) awake(t.gameObject);
        }

        internal static void call(Action oAction)
        {
            try { oAction(); }
            catch (Exception oEx)
            {
                s_iExceptions++;
                Debug.LogException(oEx is TargetInvocationException && oEx.InnerException != null ? oEx.InnerException : oEx);
            }
        }

        static void call(Component c, string szMethod)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(szMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { call(() => m.Invoke(c, null)); return; }
            }
        }

        public static void setMouse(float fX, float fY, bool bDown, bool bUp)
        {
            Input.s_oMouse = new Vector3(fX, fY, 0);
            Input.s_bDown = bDown;
            Input.s_bUp = bUp;
        }

        // the object whose enabled collider is under the mouse, nearest the camera
        public static GameObject objectUnderMouse()
        {
            GameObject oHit = null;
            float fZ = float.MaxValue;
            foreach (GameObject o in s_aObjects)
            {
                BoxCollider2D oCol = o.GetComponent<BoxCollider2D>();
                if (!oCol || !oCol.enabled || !o.activeInHierarchy) continue;
                Vector3 s = o.transform.lossyScale, p = o.transform.position + new Vector3(oCol.offset.x * s.x, oCol.offset.y * s.y, 0);
                float fW = Math.Abs(oCol.size.x * s.x) / 2, fH = Math.Abs(oCol.size.y * s.y) / 2;
                if (Math.Abs(Input.s_oMouse.x - p.x) <= fW && Math.Abs(Input.s_oMouse.y - p.y) <= fH && p.z < fZ)
                {
                    oHit = o;
                    fZ = p.z;
                }
            }
            return oHit;
        }

        // one frame: OnMouseOver, Start and Update, then the destroys and a scene change
        public static void frame()
        {
            GameObject oHit = objectUnderMouse();
            if (oHit) foreach (Component c in oHit._aComponents.ToArray()) if (c is MonoBehaviour && ((Behaviour)c).enabled) call(c, "OnMouseOver");
            foreach (GameObject o in s_aObjects.ToArray())
            {
                foreach (Component c in o._aComponents.ToArray())
                {
                    if (!(c is MonoBehaviour) || !c || !((Behaviour)c).enabled || !o.activeInHierarchy || !c._bAwoken) continue;
                    if (!c._bStarted) { c._bStarted = true; call(c, "Start"); }
                    call(c, "Update");
                }
            }
            Input.s_bDown = Input.s_bUp = false;
            endOfFrame();
        }

        static void endOfFrame()
        {
            while (s_aDestroy.Count > 0)
            {
                Object[] aDestroy = s_aDestroy.ToArray();
                s_aDestroy.Clear();
                foreach (Object o in aDestroy) destroyNow(o);
            }
            if (s_szSceneToLoad == null) return;
            string szName = s_szSceneToLoad;
            s_szSceneToLoad = null;
            foreach (GameObject o in s_aObjects.ToArray()) if (o.transform.parent == null && !o._bKeep) destroyNow(o);
            loadScene(szName);
            SceneManagement.SceneManager.loaded(szName);
        }

        internal static void requestScene(string szName) { s_szSceneToLoad = szName; }

        static void destroyNow(Object o)
        {
            Component c = o as Component;
            if (c is Component && !(c is Transform)) { c._bDestroyed = true; c.gameObject._aComponents.Remove(c); return; }
            GameObject g = c is Component ? c.gameObject : (GameObject)o;
            if (g._bDestroyed) return;
            g.transform.SetParent(null);
            destroyTree(g);
        }

        static void destroyTree(GameObject g)
        {
            g._bDestroyed = true;
            foreach (Component c in g._aComponents) c._bDestroyed = true;
            s_aObjects.Remove(g);
            foreach (Transform t in g.transform._aChildren) destroyTree(t.gameObject);
        }

        public static IEnumerable<GameObject> objects() { return s_aObjects; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string szName) { CEngine.requestScene(szName); }
        internal static void loaded(string szName) { if (sceneLoaded != null) CEngine.call(() => sceneLoaded(new Scene { name = szName }, LoadSceneMode.Single)); }
        public static void reset() { sceneLoaded = null; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
        public Font font;
    }

    public class Outline : Behaviour
    {
        public Color effectColor;
    }
}
