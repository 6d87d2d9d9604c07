// The host plays the Unity player's part: helpers that lay out placeholder objects the way the scenes and prefabs hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    /// <summary>
    /// The components are passed to the GameObject constructor. SetParent with worldPositionStays
    /// false keeps the local transform values as they are.
    /// </summary>
    public static GameObject Go(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// Callers write (Transform)null for root objects because a bare null would fit both overloads.
    /// A null GameObject here also yields a root object.
    /// </summary>
    public static GameObject Go(string name, GameObject parent, params Type[] components) { return Go(name, parent == null ? null : parent.transform, components); }

    /// <summary>
    /// RectTransform is put first in the type list, ahead of the given components.
    /// </summary>
    public static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        return Go(name, parent, all);
    }

    public static GameObject Label(string name, GameObject parent, string text = "")
    {
        GameObject g = Ui(name, parent, typeof(Text));
        g.GetComponent<Text>().text = text;
        return g;
    }

    public static GameObject Button(string name, GameObject parent, params Type[] components)
    {
        GameObject g = Ui(name, parent, typeof(Image), typeof(Button));
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    public static GameObject Off(this GameObject g) { g.SetActive(false); return g; }

    public static GameObject At(this GameObject g, float x, float y, float z) { g.transform.localPosition = new Vector3(x, y, z); return g; }

    public static GameObject Tagged(this GameObject g, string tag) { g.tag = tag; return g; }

    /// <summary>
    /// Reuses the component if present and otherwise adds it, runs set on it at once, and returns
    /// the GameObject for chaining. Get does the same but returns the component.
    /// </summary>
    public static GameObject With<T>(this GameObject g, Action<T> set) where T : Component
    {
        T c = g.GetComponent<T>() ?? g.AddComponent<T>();
        set(c);
        return g;
    }

    public static T Get<T>(this GameObject g) where T : Component { return g.GetComponent<T>() ?? g.AddComponent<T>(); }

    /// <summary>
    /// The collider is a trigger by default. Calling Box again reuses the same BoxCollider and
    /// overwrites its size and trigger flag.
    /// </summary>
    public static GameObject Box(this GameObject g, Vector3 size, bool trigger = true)
    {
        return g.With<BoxCollider>(b => { b.size = size; b.isTrigger = trigger; });
    }

    public static GameObject Body(this GameObject g, bool kinematic)
    {
        return g.With<Rigidbody>(r => r.isKinematic = kinematic);
    }

    /// <summary>
    /// A new material per name, in order, replaces the renderer's sharedMaterials.
    /// </summary>
    public static GameObject Renders(this GameObject g, params string[] materials)
    {
        Material[] m = new Material[materials.Length];
        for (int i = 0; i < m.Length; i++) m[i] = new Material(materials[i]);
        return g.With<MeshRenderer>(r => r.sharedMaterials = m);
    }

    /// <summary>
    /// Always creates new children in the order named and returns their transforms in that order.
    /// It never looks up existing children.
    /// </summary>
    public static Transform[] Children(GameObject g, params string[] names)
    {
        Transform[] t = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++) t[i] = Go(names[i], g).transform;
        return t;
    }
}
