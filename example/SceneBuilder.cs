using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a scene as the engine loads one: the root objects wait inactive while their fields are
/// wired, then Open wakes them in the order they were made. Art and prefabs are blank
/// placeholder objects.
/// </summary>
public class SceneBuilder
{
    readonly List<GameObject> roots = new List<GameObject>();

    public GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
        {
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.zero;
            go.SetActive(active);
        }
        return go;
    }

    public static GameObject Prefab(string name, string tag = "Untagged") => EngineHost.AsPrefab(new GameObject(name) { tag = tag });

    public static GameObject[] Prefabs(string prefix, int count)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++) list[i] = Prefab(prefix + i);
        return list;
    }

    /// <summary>A placeholder for a UI prefab that gets laid over the canvas.</summary>
    public static GameObject Panel(string name, string tag = "Untagged")
    {
        GameObject go = Prefab(name, tag);
        go.AddComponent<RectTransform>();
        return go;
    }

    public Text Label(string name, GameObject parent, string tag = "Untagged", bool active = true) => Obj(name, tag, parent, active).AddComponent<Text>();

    public Image Picture(string name, GameObject parent, string tag = "Untagged") => Obj(name, tag, parent).AddComponent<Image>();

    public static Sprite Sprite(int size) => UnityEngine.Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f), 100);

    /// <summary>A car-sized box that moves by its rigidbody.</summary>
    public static void Body(GameObject go, float mass)
    {
        go.AddComponent<Rigidbody>().mass = mass;
        go.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.4f, 4.4f);
    }

    public void Open()
    {
        foreach (GameObject root in roots) root.SetActive(true);
    }
}
