// Stand-in for Unity's Resources and prefab instantiation. The prefab art is missing, so a view is
// a blank placeholder built from Resources/<path>.json beside the program:
//   {"type": "Full.TypeName",              the component on the object (the root needs one)
//    "name": "...", "hidden": true,         the object's name, and whether it starts inactive
//    "components": ["UISprite"],            more components on the object
//    "under": "m_group/Stars",              a child of the owner's object, by name or path (made
//                                           when missing), to put the object under
//    "length": 6,                           for an array field: how many elements
//    "fields": {"m_field": {node}},         how a field's object is made (a node or a list of nodes)
//    "children": {"Txt_name": {node}},      extra children, by the name the code looks them up by
//    "events": {"onClick": "onClickMenu"},  an EventDelegate on the root component, added to that list
//    "group": 1}                            a UIToggle's group
// Every public field of an engine type (a component, GameObject or Transform) gets a child object
// named after the field, and its own fields are filled the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        // The node of an object the view says nothing about.
        private static readonly JsonElement s_noSpec = JsonDocument.Parse("{}").RootElement;

        /// <summary>
        /// Loads a prefab from Resources/&lt;path&gt;.json, or a TextAsset from Resources/&lt;path&gt;.txt;
        /// null when there is neither.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                string text = Path.ChangeExtension(file, ".txt");
                return File.Exists(text) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(text) } : null;
            }
            GameObject prefab = new GameObject(Path.GetFileName(path), false);
            prefab.m_viewSpec = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            return prefab;
        }

        internal static GameObject Build(GameObject prefab)
        {
            JsonElement spec = prefab.m_viewSpec.Value;
            EngineLoop.s_building++;
            GameObject go;
            try
            {
                Component root = Build(spec, FindType(spec.GetProperty("type").GetString()), prefab.name, null, null, new HashSet<Type>());
                go = root.gameObject;
            }
            finally
            {
                EngineLoop.s_building--;
            }
            EngineLoop.Wake(go);
            return go;
        }

        private static Component Build(JsonElement node, Type type, string name, Transform parent, Component root, HashSet<Type> path)
        {
            if (node.TryGetProperty("type", out JsonElement typeName))
            {
                type = FindType(typeName.GetString());
            }
            if (node.TryGetProperty("name", out JsonElement nodeName))
            {
                name = nodeName.GetString();
            }
            if (node.TryGetProperty("under", out JsonElement under))
            {
                foreach (string part in under.GetString().Split('/'))
                {
                    parent = parent.Find(part) ?? Build(s_noSpec, typeof(GameObject), part, parent, root, path).transform;
                }
            }
            // A container that an earlier object was put under is the object of its own field.
            GameObject go = parent?.Find(name)?.gameObject ?? new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            Component c = typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) ? go.AddComponent(type) : go.transform;
            if (node.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement component in components.EnumerateArray())
                {
                    go.AddComponent(FindType(component.GetString()));
                }
            }
            root = root ?? c;
            if (path.Add(type))
            {
                FillFields(c, node, root, path);
                path.Remove(type);
            }
            if (node.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonProperty child in children.EnumerateObject())
                {
                    Build(child.Value, typeof(GameObject), child.Name, go.transform, root, path);
                }
            }
            if (node.TryGetProperty("events", out JsonElement events))
            {
                foreach (JsonProperty e in events.EnumerateObject())
                {
                    IList list = (IList)c.GetType().GetField(e.Name).GetValue(c);
                    Type delegateType = list.GetType().GetGenericArguments()[0];
                    list.Add(Activator.CreateInstance(delegateType, root, e.Value.GetString()));
                }
            }
            if (node.TryGetProperty("group", out JsonElement group))
            {
                c.GetType().GetField("group").SetValue(c, group.GetInt32());
            }
            if (node.TryGetProperty("hidden", out JsonElement hidden) && hidden.GetBoolean())
            {
                go.m_activeSelf = false;
            }
            return c;
        }

        private static void FillFields(Component c, JsonElement node, Component root, HashSet<Type> path)
        {
            if (!node.TryGetProperty("fields", out JsonElement fields))
            {
                fields = s_noSpec;
            }
            foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!fields.TryGetProperty(field.Name, out JsonElement spec))
                {
                    spec = s_noSpec;
                }
                Type type = field.FieldType;
                if (type.IsArray && IsEngineType(type.GetElementType()))
                {
                    List<JsonElement> elements = new List<JsonElement>();
                    if (spec.ValueKind == JsonValueKind.Array)
                    {
                        foreach (JsonElement e in spec.EnumerateArray())
                        {
                            elements.Add(e);
                        }
                    }
                    else if (spec.TryGetProperty("length", out JsonElement length))
                    {
                        for (int i = 0; i < length.GetInt32(); i++)
                        {
                            elements.Add(spec);
                        }
                    }
                    Array array = Array.CreateInstance(type.GetElementType(), elements.Count);
                    for (int i = 0; i < elements.Count; i++)
                    {
                        array.SetValue(Reference(Build(elements[i], type.GetElementType(), field.Name + i, c.transform, root, path), type.GetElementType()), i);
                    }
                    field.SetValue(c, array);
                }
                else if (IsEngineType(type) && field.GetValue(c) == null && !path.Contains(type))
                {
                    field.SetValue(c, Reference(Build(spec, type, field.Name, c.transform, root, path), type));
                }
            }
        }

        private static bool IsEngineType(Type type)
        {
            return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
        }

        private static object Reference(Component c, Type type)
        {
            return type == typeof(GameObject) ? c.gameObject : (object)c;
        }

        private static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException("no type " + name);
        }
    }
}
