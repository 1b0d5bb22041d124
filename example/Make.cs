using UnityEngine;

/// <summary>
/// Small builders for the scenes: plain objects, texts, blank pictures and touchable buttons. The
/// interface sits on layer 5 and is seen by an orthographic camera of half-height 5, so a button at
/// (x, y) is touched at that spot of the screen.
/// </summary>
public static class Make
{
    public const int InterfaceLayer = 5;

    public static GameObject Object(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.layer = parent.layer;
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Hidden(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Object(name, parent, x, y);
        go.SetActive(false);
        return go;
    }

    /// <summary>A text; with key set it is typed as a LanguageData key and LangText translates it.</summary>
    public static TextMesh Text(string name, GameObject parent, float x, float y, string text = "", bool key = false)
    {
        TextMesh mesh = Object(name, parent, x, y).AddComponent<TextMesh>();
        mesh.text = text;
        if (key)
            mesh.gameObject.AddComponent<LangText>();
        return mesh;
    }

    /// <summary>A blank picture: a sprite renderer with an empty sprite.</summary>
    public static SpriteRenderer Picture(string name, GameObject parent, float x = 0, float y = 0)
    {
        SpriteRenderer picture = Object(name, parent, x, y).AddComponent<SpriteRenderer>();
        picture.sprite = new Sprite();
        return picture;
    }

    public static Renderer Surface(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        return Object(name, parent, x, y, z).AddComponent<Renderer>();
    }

    /// <summary>A touchable of type T with a collider of the given size at its spot.</summary>
    public static T Touchable<T>(string name, GameObject parent, float x, float y, float width = 1f, float height = 0.6f) where T : Touchable, new()
    {
        GameObject go = Object(name, parent, x, y);
        go.layer = InterfaceLayer;
        go.AddComponent<BoxCollider>().size = new Vector3(width, height, 0.1f);
        return go.AddComponent<T>();
    }

    /// <summary>A Button that calls control's method by name.</summary>
    public static Button Button(string name, GameObject parent, float x, float y, MonoBehaviour control, string method)
    {
        Button button = Touchable<Button>(name, parent, x, y);
        button.control = control;
        button.methodToCall = method;
        return button;
    }

    /// <summary>A window at z=-2, in front of the blocker and the rest; its screen-wide box, just behind its buttons, keeps taps off what lies below.</summary>
    public static GameObject Popup(string name, GameObject parent)
    {
        GameObject popup = Object(name, parent, 0, 0, -2);
        popup.layer = InterfaceLayer;
        BoxCollider backdrop = popup.AddComponent<BoxCollider>();
        backdrop.size = new Vector3(20, 12, 0.1f);
        backdrop.center = new Vector3(0, 0, 0.5f);
        return popup;
    }

    /// <summary>The interface camera with the TouchManager, looking along +z at the interface.</summary>
    public static Camera InterfaceCamera(float x = 0, float y = 0)
    {
        GameObject go = Object("Interface Camera", null, x, y, -10);
        go.layer = InterfaceLayer;
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5;
        go.AddComponent<TouchManager>();
        return camera;
    }
}
