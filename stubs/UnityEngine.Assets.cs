// Stand-in for the Unity engine's assets (Unity 4 names): Resources.Load reads the prefab
// described in Resources/<path>.json, Instantiate deep-copies a hierarchy, and the host loads a
// scene from the same kind of description. Not the engine's serialisation; a plain JSON form:
// a node has name, tag, layer, active, position, components (each with "type" and its fields)
// and children, or "instance": a resource to copy there. A string in an object field is a path
// from the file's top node ("res:<path>" loads a resource); [[time, value], ...] is a curve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The prefab of Resources/path.json, built once; null where there is none.</summary>
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var o)) return o;
            var file = Path.Combine(root, path + ".json");
            if (!File.Exists(file)) return null;
            return cache[path] = Prefabs.Load(file, true)[0];
        }
    }

    public static class Prefabs
    {
        internal static bool Building;
        static readonly BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Builds the nodes of a file; a prefab's stay out of the scene.</summary>
        public static List<GameObject> Load(string file, bool asset)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            var top = doc.RootElement;
            var fields = new List<Action<Func<string, GameObject>>>();
            GameObject topGo = null;
            var roots = new List<GameObject>();
            bool was = Building;
            try
            {
                if (top.ValueKind == JsonValueKind.Array)
                    foreach (var n in top.EnumerateArray()) roots.Add(Node(n, null, asset, fields));
                else roots.Add(topGo = Node(top, null, asset, fields));
            }
            finally { Building = was; }
            GameObject Find(string path)
            {
                if (path.StartsWith("res:")) return (GameObject)Resources.Load(path.Substring(4));
                var parts = path.Split('/');
                var start = topGo ?? roots.FirstOrDefault(r => r.name == parts[0]);
                var rest = topGo != null ? path : string.Join("/", parts.Skip(1));
                var t = rest == "" ? start?.transform : start?.transform.Find(rest);
                if (t == null) throw new ArgumentException("no object at " + path + " in " + file);
                return t.gameObject;
            }
            foreach (var f in fields) f(Find);
            return roots;
        }

        static GameObject Node(JsonElement n, Transform parent, bool asset, List<Action<Func<string, GameObject>>> fields)
        {
            Building = asset;
            GameObject go;
            if (n.TryGetProperty("instance", out var inst))
            {
                // A copy of a resource, as a scene holds a prefab's instance.
                go = Clone((GameObject)Resources.Load(inst.GetString()));
                go.name = n.GetProperty("name").GetString();
                go.transform.SetParent(parent, false);
                return go;
            }
            go = new GameObject(n.GetProperty("name").GetString());
            if (n.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (n.TryGetProperty("layer", out var layer)) go.layer = layer.GetInt32();
            if (n.TryGetProperty("active", out var act)) go.active = act.GetBoolean();
            var t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            if (n.TryGetProperty("position", out var p)) t.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
            if (n.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateArray())
                {
                    var type = FindType(c.GetProperty("type").GetString());
                    var comp = type == typeof(Transform) ? t : go.AddComponent(type);
                    var values = c.Clone();
                    Defaults(comp);
                    fields.Add(find => Set(comp, values, find));
                }
            if (n.TryGetProperty("children", out var kids))
                foreach (var k in kids.EnumerateArray()) Node(k, t, asset, fields);
            return go;
        }

        static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetReferencedAssemblies()).ToList().Select(Assembly.Load)
                .Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
            ?? throw new ArgumentException("no component type " + name);

        static void Set(object target, JsonElement values, Func<string, GameObject> find)
        {
            foreach (var prop in values.EnumerateObject())
            {
                if (prop.Name == "type" && target is Component) continue;
                var f = Field(target.GetType(), prop.Name);
                if (f != null) { f.SetValue(target, Convert(prop.Value, f.FieldType, find)); continue; }
                var pr = target.GetType().GetProperty(prop.Name, All) ?? throw new ArgumentException("no field " + prop.Name + " in " + target.GetType().Name);
                pr.SetValue(target, Convert(prop.Value, pr.PropertyType, find));
            }
        }

        // As Unity's serialisation leaves them: empty lists and strings, never null.
        static void Defaults(Component c)
        {
            for (var t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                    {
                        if (f.FieldType == typeof(string)) f.SetValue(c, "");
                        else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                            f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    }
        }

        static FieldInfo Field(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
                if (t.GetField(name, All | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
            return null;
        }

        static object Convert(JsonElement v, Type t, Func<string, GameObject> find)
        {
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(LayerMask)) return (LayerMask)v.GetInt32();
            if (t == typeof(Vector3))
            {
                var a = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                return new Vector3(a[0], a[1], a[2]);
            }
            if (t == typeof(AnimationCurve))
            {
                var k = v.EnumerateArray().Select(e => e.EnumerateArray().Select(x => x.GetSingle()).ToArray()).ToArray();
                // Tangents that make the curve run straight from key to key.
                float Slope(int i) => i < 0 || i + 1 >= k.Length ? 0f : (k[i + 1][1] - k[i][1]) / (k[i + 1][0] - k[i][0]);
                return new AnimationCurve(k.Select((e, i) => new Keyframe(e[0], e[1], i == 0 ? Slope(0) : Slope(i - 1), Slope(i))).ToArray());
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var go = find(v.GetString());
                return t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : go.GetComponent(t);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in v.EnumerateArray()) list.Add(Convert(e, t.GetGenericArguments()[0], find));
                return list;
            }
            var o = Activator.CreateInstance(t);
            Set(o, v, find);
            return o;
        }

        /// <summary>Instantiate: a copy of the hierarchy whose inner references point into the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            bool was = Building;
            Building = true;
            GameObject copy;
            try { copy = Copy(original, null, map); }
            finally { Building = was; }
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var type = c.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != null; type = type.BaseType)
                    foreach (var f in type.GetFields(All | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            if (!Building)
                foreach (var g in copy.transform.Hierarchy()) { g.inScene = true; Engine.Register(g); }
            if (copy.inScene && copy.activeInHierarchy) Engine.Activated(copy);
            return copy;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            var t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                // ShallowCopy carries every field, serialized or not, and leaves lists and plain
                // class objects shared with the original unless Remap rebuilds them (it rebuilds
                // only lists of Object types); Unity's Instantiate copies only serialized fields,
                // leaves the others as a new instance has them and gives the copy its own lists
                // and serializable objects.
                var cc = (Component)c.ShallowCopy();
                cc.gameObject = go;
                cc.awoken = cc.started = false;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children.Where(c => !c.destroyed))
                Copy(child.gameObject, t, map);
            return go;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            // A Material that lies outside the copied hierarchy is replaced by what Material.Copy
            // returns, where Unity's Instantiate keeps the reference to the same material.
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o is Material mat ? mat.Copy() : o;
            if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
    }
}
