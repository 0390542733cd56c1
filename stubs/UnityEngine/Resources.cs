// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
//
// Resources live as plain files under Resources.Root (default: <app dir>/Resources):
//   TextAsset          <path>.json | .txt | .xml | .bytes | .csv       (name = file name without extension)
//   GameObject prefab  <path>.prefab.json   (also Load<SomeComponent>(path): the prefab root's component)
//   ScriptableObject   <path>.asset.json  = { "type": "Full.Type.Name", "fields": { ... } }
//   Sprite, Texture2D, AudioClip, Material, ... : art is never shipped; Load returns a blank placeholder named after
//   the last path segment. Missing text/prefab/asset files give null, as in Unity.
//
// Prefab JSON (the plainest working form of a prefab):
//   { "name": "Root", "active": true, "rect": false, "tag": "Untagged", "layer": 0,
//     "components": [ { "type": "UI.Popup.GenericPopup", "enabled": true, "fields": {
//         "count": 3, "label": "x",
//         "title": { "ref": "Title", "component": "UnityEngine.UI.Text" },
//         "icon":  { "asset": "Art/icon", "type": "UnityEngine.Sprite" },
//         "rows":  [ { "ref": "Rows/Row1" } ],
//         "target": { "ref": "" } } } ],
//     "children": [ { "name": "Title", "components": [ { "type": "UnityEngine.UI.Text", "fields": { "text": "" } } ] } ] }
// - "rect": true gives the object a RectTransform. A component entry of type UnityEngine.Transform/RectTransform
//   sets fields on the object's own transform (e.g. "localPosition": {"x":1,"y":2,"z":0}, "sizeDelta").
// - Component types are looked up by full name in all loaded assemblies.
// - "fields" set instance fields of any access through base classes, else settable properties (text, sprite, enabled).
//   Plain JSON converts with Newtonsoft (enums by name, numbers, lists, arrays, nested [Serializable] objects,
//   Vector2/Vector3/Color as {"x":..}/{"r":..}).
// - { "ref": "A/B" } points at a GameObject of the prefab by path from its root ("" = root); "component" picks one of its
//   components; a field typed Transform or a Component type may omit "component" (the field type decides).
// - { "asset": "Path", "type": "Full.Type" } loads through Resources.Load (type defaults to the field type).
// - Refs work inside lists/arrays and nested objects; they are resolved after the whole tree and all components exist.
// - A UnityEvent field (a Button's "onClick" too) takes its inspector-set (persistent) calls, made on Invoke before the
//   runtime listeners: "onClick": [ { "target": { "ref": "", "component": "PVP.PVPPopupLauncher" }, "method": "LaunchLeaderboard" } ]
//   "target" is a ref (a GameObject without "component"), "method" a public method of it taking no parameter, or one
//   when an "argument" is given: "argument": true (converted to the parameter's type; a ref or asset works too).
//   Instantiate copies them with the target re-pointed to the clone.
// - The prefab is an asset: not in the scene, no messages; Awake etc. run on the Instantiate'd clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public partial class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }

    public static partial class Resources
    {
        static string s_Root;
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
        static readonly string[] TextExtensions = { ".json", ".txt", ".xml", ".bytes", ".csv" };

        // Stand-in only: the folder that holds the resources.
        public static string Root
        {
            get => s_Root ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set { s_Root = value; ClearCache(); }
        }

        internal static void ClearCache() { lock (s_Cache) s_Cache.Clear(); }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim().TrimStart('/');
            if (path.EndsWith(".prefab.json")) path = path.Substring(0, path.Length - 12);
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue((path, type), out var cached) && Object.IsAlive(cached)) return cached;
                var result = LoadUncached(path, type);
                if (Object.IsAlive(result)) s_Cache[(path, type)] = result;
                return result;
            }
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var req = new ResourceRequest();
            EngineCore.NextFrame.Add(() => { req.m_Asset = Load(path, type); req.Complete(); });
            return req;
        }

        static string Full(string path) => Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
        static string LastSegment(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        static Object LoadUncached(string path, Type type)
        {
            if (type == typeof(GameObject)) return LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return LoadPrefab(path)?.GetComponentOfType(type);
            if (type == typeof(TextAsset)) return LoadText(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = LoadScriptableObject(path, type);
                return type.IsInstanceOfType(so) ? so : null;
            }
            if (type == typeof(Object))
                return (Object)LoadPrefab(path) ?? (Object)LoadScriptableObject(path, null) ?? LoadText(path);
            return Placeholder(path, type);
        }

        static TextAsset LoadText(string path)
        {
            foreach (var ext in TextExtensions)
            {
                var file = Full(path) + ext;
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = LastSegment(path) };
            }
            return null;
        }

        // Art is never shipped: a blank object of the asked type.
        static Object Placeholder(string path, Type type)
        {
            if (type.IsAbstract || type.IsInterface) return null;
            var name = LastSegment(path);
            if (type == typeof(Sprite) || type == typeof(Object))
            {
                var tex = new Texture2D(1, 1) { name = name };
                var s = Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100f);
                s.name = name;
                return s;
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static ScriptableObject LoadScriptableObject(string path, Type requested)
        {
            var file = Full(path) + ".asset.json";
            if (!File.Exists(file)) return null;
            var json = JObject.Parse(File.ReadAllText(file));
            var typeName = (string)json["type"];
            var type = typeName != null ? FindType(typeName) : requested;
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Resources: '" + file + "' names unknown ScriptableObject type '" + typeName + "'");
                return null;
            }
            var so = ScriptableObject.CreateInstance(type);
            so.name = LastSegment(path);
            s_Cache[(path, requested ?? typeof(Object))] = so;
            if (json["fields"] is JObject fields) Fill(so, fields, new PrefabContext { Source = file });
            return so;
        }

        // ---- prefabs ----

        sealed class PrefabContext
        {
            public string Source;
            public GameObject Root;
            public readonly List<(object target, JObject fields)> Pending = new List<(object, JObject)>();
        }

        static GameObject LoadPrefab(string path)
        {
            if (s_Cache.TryGetValue((path, typeof(GameObject)), out var cached) && Object.IsAlive(cached)) return (GameObject)cached;
            var file = Full(path) + ".prefab.json";
            if (!File.Exists(file)) return null;
            var json = JObject.Parse(File.ReadAllText(file));
            var ctx = new PrefabContext { Source = file };
            EngineCore.CreatingAssets++;
            try
            {
                ctx.Root = BuildNode(json, null, ctx);
                if (string.IsNullOrEmpty((string)json["name"])) ctx.Root.name = LastSegment(path);
                s_Cache[(path, typeof(GameObject))] = ctx.Root; // early, so a prefab may refer to itself
                foreach (var (target, fields) in ctx.Pending) Fill(target, fields, ctx);
            }
            finally { EngineCore.CreatingAssets--; }
            return ctx.Root;
        }

        static GameObject BuildNode(JObject n, Transform parent, PrefabContext ctx)
        {
            var go = new GameObject((string)n["name"] ?? "GameObject");
            go.m_ActiveSelf = (bool?)n["active"] ?? true;
            go.tag = (string)n["tag"] ?? "Untagged";
            go.layer = (int?)n["layer"] ?? 0;
            if ((bool?)n["rect"] == true) EngineCore.ReplaceWithRectTransform(go);
            if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
            if (n["components"] is JArray comps)
                foreach (var ct in comps)
                {
                    if (!(ct is JObject c)) continue;
                    var typeName = (string)c["type"];
                    var type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        Debug.LogError("Resources: prefab '" + ctx.Source + "' names unknown component type '" + typeName + "'");
                        continue;
                    }
                    var comp = go.AddComponent(type);
                    if (comp == null) continue;
                    if (comp is Behaviour b && c["enabled"] != null) b.m_Enabled = (bool)c["enabled"];
                    if (c["fields"] is JObject fields) ctx.Pending.Add((comp, fields));
                }
            if (n["children"] is JArray children)
                foreach (var ch in children) if (ch is JObject cj) BuildNode(cj, go.transform, ctx);
            return go;
        }

        // Sets fields (any access, through base classes) or else settable properties from JSON.
        static void Fill(object target, JObject fields, PrefabContext ctx)
        {
            var type = target.GetType();
            foreach (var prop in fields.Properties())
            {
                try
                {
                    var f = FindField(type, prop.Name);
                    if (f != null) { f.SetValue(target, Convert(prop.Value, f.FieldType, ctx)); continue; }
                    var p = FindProperty(type, prop.Name);
                    if (p != null) { p.SetValue(target, Convert(prop.Value, p.PropertyType, ctx)); continue; }
                    Debug.LogWarning("Resources: '" + ctx.Source + "': " + type.FullName + " has no field or property '" + prop.Name + "'");
                }
                catch (Exception e)
                {
                    Debug.LogError("Resources: '" + ctx.Source + "': cannot set " + type.FullName + "." + prop.Name + ": " + e.Message);
                }
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f;
            }
            return null;
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }

        static object Convert(JToken token, Type type, PrefabContext ctx)
        {
            if (token == null || token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (token is JObject o)
            {
                if (o.ContainsKey("ref")) return ResolveRef(o, type, ctx);
                if (o.ContainsKey("asset"))
                {
                    var t = o["type"] != null ? FindType((string)o["type"]) : null;
                    return Load((string)o["asset"], t ?? (typeof(Object).IsAssignableFrom(type) ? type : typeof(Object)));
                }
                if (typeof(IDictionary).IsAssignableFrom(type) || type == typeof(object) || type == typeof(JObject) || type == typeof(JToken))
                    return o.ToObject(type);
                object inst = type.IsValueType ? Activator.CreateInstance(type) : CreateData(type);
                Fill(inst, o, ctx);
                return inst;
            }
            if (token is JArray a)
            {
                if (typeof(UnityEventBase).IsAssignableFrom(type)) return PersistentCalls(a, type, ctx);
                if (type.IsArray)
                {
                    var et = type.GetElementType();
                    var arr = Array.CreateInstance(et, a.Count);
                    for (int i = 0; i < a.Count; i++) arr.SetValue(Convert(a[i], et, ctx), i);
                    return arr;
                }
                if (type.IsGenericType)
                {
                    var args = type.GetGenericArguments();
                    var def = type.GetGenericTypeDefinition();
                    if (args.Length == 1 && (def == typeof(List<>) || def == typeof(IList<>) || def == typeof(IEnumerable<>) || def == typeof(ICollection<>) || def == typeof(IReadOnlyList<>)))
                    {
                        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args[0]));
                        foreach (var e in a) list.Add(Convert(e, args[0], ctx));
                        return list;
                    }
                }
                return a.ToObject(type);
            }
            return token.ToObject(type);
        }

        static UnityEventBase PersistentCalls(JArray calls, Type type, PrefabContext ctx)
        {
            var ev = (UnityEventBase)Activator.CreateInstance(type, true);
            foreach (var t in calls)
            {
                if (!(t is JObject c)) continue;
                var call = new PersistentCall { m_Target = Convert(c["target"], typeof(Object), ctx) as Object, m_MethodName = (string)c["method"], m_HasArgument = c["argument"] != null };
                var m = PersistentCall.Find(call.m_Target, call.m_MethodName, call.m_HasArgument);
                if (m == null) { Debug.LogError("Resources: '" + ctx.Source + "': no method '" + call.m_MethodName + "' on " + call.m_Target); continue; }
                if (call.m_HasArgument) call.m_Argument = Convert(c["argument"], m.GetParameters()[0].ParameterType, ctx);
                ev.m_PersistentCalls.Add(call);
            }
            return ev;
        }

        static object CreateData(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        static object ResolveRef(JObject o, Type fieldType, PrefabContext ctx)
        {
            if (ctx.Root == null) { Debug.LogError("Resources: '" + ctx.Source + "': a ref only works inside a prefab"); return null; }
            var path = (string)o["ref"] ?? "";
            var t = path.Length == 0 ? ctx.Root.transform : ctx.Root.transform.Find(path);
            if (t == null) { Debug.LogError("Resources: '" + ctx.Source + "': ref '" + path + "' not found"); return null; }
            var go = t.gameObject;
            Type want = o["component"] != null ? FindType((string)o["component"]) : null;
            if (want == null)
            {
                if (fieldType == typeof(GameObject) || fieldType == typeof(Object) || fieldType == typeof(object)) return go;
                want = fieldType;
            }
            if (typeof(Transform).IsAssignableFrom(want)) return want.IsInstanceOfType(go.transform) ? go.transform : null;
            if (want == typeof(GameObject)) return go;
            var c = go.GetComponentOfType(want);
            if (c == null) Debug.LogError("Resources: '" + ctx.Source + "': ref '" + path + "' has no " + want.FullName);
            return c;
        }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        // Full type name looked up across all loaded assemblies (game assembly included).
        internal static Type FindType(string fullName)
        {
            if (string.IsNullOrEmpty(fullName)) return null;
            lock (s_Types)
            {
                if (s_Types.TryGetValue(fullName, out var t) && t != null) return t;
                t = Type.GetType(fullName, false);
                if (t == null)
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        t = asm.GetType(fullName, false);
                        if (t == null && fullName.Contains(".")) t = asm.GetType(ReplaceLastDotWithPlus(fullName), false);
                        if (t != null) break;
                    }
                if (t != null) s_Types[fullName] = t;
                return t;
            }
        }
        static string ReplaceLastDotWithPlus(string s) { int i = s.LastIndexOf('.'); return s.Substring(0, i) + "+" + s.Substring(i + 1); }
    }
}
