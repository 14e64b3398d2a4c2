using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

//! Builds scene objects in code as the editor's scene would hold them: a component on a new object, its inspector
//! fields (public or [SerializeField]) filled with child objects named after them, built inactive so that Awake
//! runs once all are set. 'parts' adds what a prefab of a type holds beside its fields (a component, named children).
public static class SceneBuilder
{
    public static readonly Dictionary<Type, Action<Component>> parts = new Dictionary<Type, Action<Component>>();
    //! Fields ("Type.field") that the scene leaves empty.
    public static readonly HashSet<string> empty = new HashSet<string>();
    //! Objects under this inactive holder are templates (prefabs): their clones are active.
    static GameObject s_prefabs;

    //! 'with' are components of the same object (added first, filled after T); 'setup' sets fields before the rest are filled.
    public static T build<T>(string name, Transform parent = null, Action<T> setup = null, params Type[] with) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type w in with) add(go, w);
        T c = (T)add(go, typeof(T));
        setup?.Invoke(c);
        fill(c, 0);
        foreach (Type w in with) fill(go.GetComponent(w), 0);
        go.SetActive(true);
        return c;
    }

    //! A template object for Instantiate or Resources.Load, built under the inactive prefab holder.
    public static T prefab<T>(string name, string resourcePath) where T : Component
    {
        if (s_prefabs == null) { s_prefabs = new GameObject("Prefabs"); s_prefabs.SetActive(false); }
        T c = build<T>(name, s_prefabs.transform);
        Resources.Register(resourcePath, c.gameObject);
        return c;
    }

    public static void reset() { s_prefabs = null; }

    //! A named child holding a component of the type, or a plain child when the type is null.
    public static Component child(Transform parent, string name, Type type = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return type == null || type == typeof(Transform) ? go.transform : add(go, type);
    }

    static Component add(GameObject go, Type type)
    {
        Component c = go.AddComponent(type);
        for (Type t = type; t != null; t = t.BaseType)
            if (parts.TryGetValue(t, out Action<Component> part)) part(c);
        return c;
    }

    //! Fills the component's empty inspector fields (of the game's own classes) with objects of their type; lists and arrays
    //! are never null (empty), as Unity's serialization gives them.
    public static void fill(Component c, int depth)
    {
        if (depth > 6) return;
        for (Type t = c.GetType(); t != null && t.Assembly.GetName().Name == "Journey"; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.GetValue(c) is UnityEngine.Object o && o != null || empty.Contains(t.Name + "." + f.Name)) continue;
                string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
                else if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, child(c.transform, name).gameObject);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                {
                    Component same = f.FieldType == typeof(Transform) ? null : c.GetComponent(f.FieldType);
                    f.SetValue(c, same ?? child(c.transform, name, f.FieldType));
                    if (same == null) fill((Component)f.GetValue(c), depth + 1);
                }
            }
    }
}
