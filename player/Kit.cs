using UnityEngine;

/// <summary>
/// Building blocks for the scenes: what the Unity editor would hold as scene objects and prefabs, made in code.
/// </summary>
public static class Kit
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    public static GameObject Tagged(string tag, string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject g = Obj(name, parent, x, y);
        g.tag = tag;
        return g;
    }

    /// <summary>A blank sprite of a size, optionally with a box collider of the same size.</summary>
    public static GameObject Sprite(string name, GameObject parent, float x, float y, float w, float h, bool collider = false, bool active = true)
    {
        GameObject g = Obj(name, parent, x, y, active);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name, w, h);
        if (collider) Box(g, w, h);
        return g;
    }

    public static BoxCollider2D Box(GameObject g, float w, float h)
    {
        BoxCollider2D b = g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        return b;
    }

    public static GameObject Text(string name, GameObject parent, float x, float y, string text = "", bool active = true)
    {
        GameObject g = Obj(name, parent, x, y, active);
        // A text is drawn with its font's material.
        g.AddComponent<MeshRenderer>().sharedMaterial = Material("Font Material");
        g.AddComponent<TextMesh>().text = text;
        return g;
    }

    /// <summary>A text that takes its string from the language file by key (LabelScript).</summary>
    public static GameObject Label(string name, GameObject parent, float x, float y, string key, bool active = true)
    {
        GameObject g = Text(name, parent, x, y, "", active);
        g.AddComponent<LabelScript>().StringKey = key;
        return g;
    }

    /// <summary>A tappable button: sprite, collider, the Push clip and, with a key, a label child.</summary>
    public static T Button<T>(string name, GameObject parent, float x, float y, DialogType dialog, ButtonName button,
        string key = null, float w = 2f, float h = 0.8f, bool active = true) where T : Button
    {
        GameObject g = Sprite(name, parent, x, y, w, h, true, active);
        Animator a = g.AddComponent<Animator>();
        a.AddClip(Clip("Push", 0.2f).Event(0.2f, "CompleteAnimation"));
        T b = g.AddComponent<T>();
        b.Dialog = dialog;
        b.Name = button;
        if (key != null)
        {
            b.StringKey = key;
            b.Label = Text(name + "Label", g, 0, 0);
        }
        return b;
    }

    public static Button Button(string name, GameObject parent, float x, float y, DialogType dialog, ButtonName button,
        string key = null, float w = 2f, float h = 0.8f, bool active = true) =>
        Button<Button>(name, parent, x, y, dialog, button, key, w, h, active);

    public static AnimationClip Clip(string name, float length, bool loop = false) => new AnimationClip(name, length, loop);

    public static Material Material(string name) => new Material(name);

    public static Mesh Mesh() => new Mesh();

    /// <summary>A model part: mesh, renderer with its material.</summary>
    public static GameObject Model(string name, GameObject parent, Material material, float x = 0, float y = 0, bool active = true)
    {
        GameObject g = Obj(name, parent, x, y, active);
        g.AddComponent<MeshFilter>().sharedMesh = Mesh();
        g.AddComponent<MeshRenderer>().sharedMaterial = material;
        return g;
    }

    public static GameObject Prefab(GameObject g) => Engine.MakePrefab(g);
}
