// A plain stand-in for the Unity engine: only the members that the game's scripts and a host call.
// Drawing, sound, scene loads and Debug.Log print a line each.
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Only null tests false here; in Unity a destroyed object also tests false.
    /// </summary>
    public static implicit operator bool(Object value) => !ReferenceEquals(value, null);

    /// <summary>
    /// Position and rotation are ignored, and only a GameObject may be passed, with its components
    /// copied field by field; Unity places the copy and also accepts a component.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject source = (GameObject)original;
        GameObject copy = new GameObject(source.name + "(Clone)");
        copy.components.Clear();
        foreach (Component component in source.components)
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }
}

public class GameObject : Object
{
    private static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        this.AddComponent<Transform>();
        GameObject.all.Add(this);
    }

    public Transform transform => this.GetComponent<Transform>();

    public static GameObject Find(string name) => GameObject.all.FindLast(found => found.activeSelf && found.name == name);

    public void SetActive(bool value) => this.activeSelf = value;

    public T GetComponent<T>() where T : Component => (T)this.components.Find(component => component is T);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        this.components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => this.gameObject.transform;

    public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    public Quaternion rotation;
}

public class TextMesh : Component
{
    public string text = "";
}

public class SpriteRenderer : Component { }

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("PlayOneShot " + clip.name);
}

public class AudioClip : Object { }

public class Texture : Object { }

public class Texture2D : Texture { }

public class GUISkin : Object { }

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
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
}

public struct Quaternion { }

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public bool Contains(Vector2 point) => point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
}

public class ExecuteInEditMode : System.Attribute { }

// Holds no timer: whoever steps the coroutine decides.
public class WaitForSeconds
{
    public WaitForSeconds(float seconds) { }
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Screen
{
    public static int width = 800;
    public static int height = 480;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

public static class Application
{
    public static string loadedLevelName;

    /// <summary>
    /// Only records the name; Unity replaces the scene's objects when it loads, while here every
    /// object stays in the list that Find searches.
    /// </summary>
    public static void LoadLevel(string name)
    {
        Application.loadedLevelName = name;
        System.Console.WriteLine("LoadLevel " + name);
    }
}

// In memory for the run; a missing key reads as 0 or "".
public static class PlayerPrefs
{
    private static Dictionary<string, object> values = new Dictionary<string, object>();

    public static int GetInt(string key) => PlayerPrefs.values.GetValueOrDefault(key) as int? ?? 0;

    public static float GetFloat(string key) => PlayerPrefs.values.GetValueOrDefault(key) as float? ?? 0f;

    public static string GetString(string key) => PlayerPrefs.values.GetValueOrDefault(key) as string ?? "";

    public static void SetInt(string key, int value) => PlayerPrefs.values[key] = value;

    public static void SetFloat(string key, float value) => PlayerPrefs.values[key] = value;

    public static void SetString(string key, string value) => PlayerPrefs.values[key] = value;
}

// The left button this frame and the pointer from the bottom left, set by the host.
public static class Input
{
    public static Vector3 mousePosition;
    private static bool down, held, up;

    public static void SetMouse(Vector3 position, bool down, bool held, bool up)
    {
        Input.mousePosition = position;
        Input.down = down;
        Input.held = held;
        Input.up = up;
    }

    public static bool GetMouseButtonDown(int button) => button == 0 && Input.down;

    public static bool GetMouseButton(int button) => button == 0 && Input.held;

    public static bool GetMouseButtonUp(int button) => button == 0 && Input.up;
}

public class Event
{
    /// <summary>
    /// One fixed event serves throughout; in Unity, Event.current is the event being handled during
    /// OnGUI.
    /// </summary>
    public static Event current = new Event();

    // The pointer in GUI terms, from the top left.
    public Vector2 mousePosition => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
}

public static class GUI
{
    public static GUISkin skin;

    public static void DrawTexture(Rect position, Texture image)
    {
        System.Console.WriteLine("DrawTexture " + image.name + " " + position.x + "," + position.y + " " + position.width + "x" + position.height);
    }
}
