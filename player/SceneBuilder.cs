using System;
using System.Reflection;
using UnityEngine;

//! Builds scene objects in code as the editor's scene would hold them: a component on a new object, its inspector
//! fields (m_*) filled with child objects named after them, built inactive so that Awake runs once all are set.
public static class SceneBuilder
{
    //! Objects under this inactive holder are templates (prefabs): their clones are active.
    static GameObject s_prefabs;

    //! 'with' are components of the same object (added first, filled after T).
    public static T build<T>(string name, Transform parent = null, bool activate = true, params Type[] with) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type w in with) go.AddComponent(w);
        T c = go.AddComponent<T>();
        fill(c, 0);
        foreach (Type w in with) fill(go.GetComponent(w), 0);
        if (activate) go.SetActive(true);
        return c;
    }

    //! A template object for Instantiate or Resources.Load, built under the inactive prefab holder.
    public static T prefab<T>(string name, string resourcePath = null) where T : Component
    {
        if (s_prefabs == null) { s_prefabs = new GameObject("Prefabs"); s_prefabs.SetActive(false); }
        T c = build<T>(name, s_prefabs.transform);
        if (resourcePath != null) Resources.Register(resourcePath, c.gameObject);
        return c;
    }

    public static void reset() { s_prefabs = null; }

    //! Fills the component's empty inspector fields (m_* of the game's own classes) with objects of their type.
    public static void fill(Component c, int depth)
    {
        if (depth > 6) return;
        for (Type t = c.GetType(); t != null && t.Assembly.GetName().Name == "Journey"; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.Name.StartsWith("m_") || f.GetValue(c) is UnityEngine.Object o && o != null) continue;
                string child = f.Name.Substring(2);
                if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, childOf(c, child, null).gameObject);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                {
                    Component same = f.FieldType == typeof(Transform) ? null : c.GetComponent(f.FieldType);
                    f.SetValue(c, same != null && !(same is Transform) ? same : childOf(c, child, f.FieldType));
                    if (same == null) fill((Component)f.GetValue(c), depth + 1);
                }
            }
    }

    static Component childOf(Component c, string name, Type type)
    {
        var go = new GameObject(name);
        go.transform.SetParent(c.transform, false);
        return type == null || type == typeof(Transform) ? go.transform : go.AddComponent(type);
    }
}
