// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call,
// plain, with no rendering and no physics simulation. Host.cs plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Takes effect at once, so the object leaves the host's list before this returns, unlike
        /// Unity, which destroys at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Host.objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).FirstOrDefault() as T;
        }

        // Only active objects count. The array's runtime type is the asked type, so `as T[]` works.
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Host.objects.Where(o => o.active).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool active = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, where activating or deactivating also calls OnEnable
        /// or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        // Awake runs at once.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            // Awake runs here even on an inactive object, unlike Unity, which waits until the
            // object first becomes active.
            Host.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to its first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, unlike Unity, which returns a Coroutine that StopCoroutine or
            // another routine's yield can use.
            Host.Run(this, routine, false);
        }

        // Calls the named method, private too, after time and then every repeatRate seconds of
        // scaled time.
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.Run(this, Repeat(methodName, time, repeatRate), true);
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Host.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public void CancelInvoke()
        {
            Host.routines.RemoveAll(r => r.owner == this && r.invoke);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal int scene;
    }

    // No hierarchy: the local values are the world values.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        // Moves along the transform's own axes.
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(Dot(this, this)); }
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return a + b * -1;
        }

        public static Vector3 operator -(Vector3 a)
        {
            return a * -1;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    // Kept as Euler angles; a vector is turned about z, then x, then y, as the engine does.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 r = q.eulerAngles * (float)(Math.PI / 180);
            float sx = (float)Math.Sin(r.x), cx = (float)Math.Cos(r.x);
            float sy = (float)Math.Sin(r.y), cy = (float)Math.Cos(r.y);
            float sz = (float)Math.Sin(r.z), cz = (float)Math.Cos(r.z);
            float x = v.x * cz - v.y * sz, y = v.x * sz + v.y * cz, z = v.z;
            float y1 = y * cx - z * sx, z1 = y * sx + z * cx;
            return new Vector3(x * cy + z1 * sy, y1, z1 * cy - x * sy);
        }

        /// <summary>
        /// Interpolates each Euler angle on its own along the shorter way, unlike Unity, which
        /// blends the two rotations as quaternions; the results can differ when more than one axis
        /// turns.
        /// </summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            Vector3 e = a.eulerAngles, to = b.eulerAngles;
            t = Mathf.Clamp(t, 0, 1);
            return new Quaternion { eulerAngles = new Vector3(e.x + Mathf.DeltaAngle(e.x, to.x) * t, e.y + Mathf.DeltaAngle(e.y, to.y) * t, e.z + Mathf.DeltaAngle(e.z, to.z) * t) };
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float DeltaAngle(float current, float target)
        {
            float d = ((target - current) % 360 + 360) % 360;
            return d > 180 ? d - 360 : d;
        }

        // A critically damped spring towards the nearest equal angle.
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unlike Unity, there is no maxSpeed, smoothTime is not raised to a small minimum, and
            // a step that passes the target is not pulled back onto it.
            float omega = 2 / smoothTime, k = omega * Time.deltaTime;
            float decay = 1 / (1 + k + 0.48f * k * k + 0.235f * k * k * k);
            float change = -DeltaAngle(current, target);
            float step = (currentVelocity + omega * change) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * step) * decay;
            return current - change + (change + step) * decay;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public class PropertyAttribute : Attribute
    {
        public int order;
    }

    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is dropped, unlike Unity, which keeps it in the attribute's header
        /// field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// Both bounds are dropped, unlike Unity, which keeps them in the attribute's min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A plain field that Host.Frame sets each frame, unlike Unity's read-only property.
        /// </summary>
        public static float deltaTime;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum KeyCode { None, Escape }

    // The host sets platform and internetReachability.
    public static class Application
    {
        public static RuntimePlatform platform;
        public static NetworkReachability internetReachability;
        public static int loadedLevel;
        public static bool hasQuit;

        // Destroys every object but those kept by DontDestroyOnLoad, then builds the scene that the
        // host registered for index.
        public static void LoadLevel(int index)
        {
            // The load happens within this call, unlike Unity, which completes it in the next
            // frame, so code after LoadLevel already sees the new scene.
            foreach (GameObject o in Host.objects.ToArray())
            {
                if (!o.kept)
                {
                    Object.Destroy(o);
                }
            }
            loadedLevel = index;
            Host.Scenes[index]();
        }

        // Progress rises over the next frames to 0.9, then the scene loads and the operation is done.
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation operation = new AsyncOperation { scene = index };
            Host.loading.Add(operation);
            return operation;
        }

        public static void Quit()
        {
            // Only records the request and nothing stops, unlike a Unity player, which closes.
            hasQuit = true;
        }
    }

    // The host holds keys down.
    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        // Each active object on a layer in the mask is taken as a ball of radius 0.5 around its
        // position; the nearest one that the ray enters within maxDistance is hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction = direction * (1 / direction.magnitude);
            foreach (GameObject o in Host.objects.Where(o => o.active && (layerMask & 1 << o.layer) != 0))
            {
                Vector3 toCentre = o.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction);
                float offSquared = Vector3.Dot(toCentre, toCentre) - along * along;
                float entry = along - (float)Math.Sqrt(0.25f - offSquared);
                if (offSquared <= 0.25f && entry >= 0 && entry <= maxDistance && entry < hitInfo.distance)
                {
                    hitInfo.distance = entry;
                }
            }
            return hitInfo.distance <= maxDistance;
        }
    }

    public class AudioClip : Object
    {
    }

    // Records what it played.
    public class AudioSource : Behaviour
    {
        public int plays;
        public AudioClip lastClip;

        public void Play()
        {
            plays++;
        }

        public void PlayOneShot(AudioClip clip)
        {
            plays++;
            lastClip = clip;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class CanvasGroup : Component
    {
        public float alpha;
    }
}
