// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Object.Instantiate: deep-clones a GameObject tree; references into the tree are re-pointed to the clones.
    internal static partial class Cloning
    {
        internal sealed class Context
        {
            /// <summary>
            /// Keyed by reference, so two fields sharing one [Serializable] data object share one
            /// copy in the clone, and cycles are kept; Unity serializes such objects by value,
            /// giving each field its own copy and stopping at a depth of 10.
            /// </summary>
            public readonly Dictionary<object, object> Map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        }

        const BindingFlags InstanceFields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = CloneLoose(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var ctx = new Context();
            var pairs = new List<(Component src, Component dst)>();
            var clones = new List<GameObject>();
            GameObject root;
            EngineCore.CreatingAssets++; // build quietly: no registration, no messages
            try
            {
                root = CloneTree(srcGo, ctx, pairs, clones);
                foreach (var (src, dst) in pairs) CopyFields(src, dst, ctx);
                foreach (var (src, dst) in pairs) dst.OnClonedFrom(src, ctx);
                root.m_Name = srcGo.name + "(Clone)";
                var rt = root.m_Transform;
                if (parent != null)
                {
                    rt.m_Parent = parent;
                    parent.m_Children.Add(rt);
                }
                if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation ?? Quaternion.identity; }
                else if (parent == null || worldPositionStays)
                {
                    rt.position = srcGo.transform.position;
                    rt.rotation = srcGo.transform.rotation;
                }
            }
            finally { EngineCore.CreatingAssets--; }

            bool asset = parent != null && parent.gameObject.m_IsAsset;
            foreach (var go in clones)
            {
                go.m_IsAsset = asset;
                if (asset) continue;
                EngineCore.Objects.Add(go);
                foreach (var c in go.m_Components) if (!(c is Transform)) EngineCore.Components.Add(c);
            }
            EngineCore.RefreshActivation(root);
            return original is Component ? (Object)ctx.Map[original] : root;
        }

        static GameObject CloneTree(GameObject src, Context ctx, List<(Component, Component)> pairs, List<GameObject> clones)
        {
            var go = new GameObject(src.m_Name) { layer = src.layer, tag = src.tag, hideFlags = src.hideFlags };
            go.m_ActiveSelf = src.m_ActiveSelf;
            clones.Add(go);
            ctx.Map[src] = go;
            if (src.m_Transform is RectTransform) EngineCore.ReplaceWithRectTransform(go);
            var compPairs = new List<(Component, Component)>();
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var cc = EngineCore.CreateComponent(go, c.GetType());
                if (cc == null) continue;
                go.m_Components.Add(cc);
                ctx.Map[c] = cc;
                compPairs.Add((c, cc));
            }
            ctx.Map[src.m_Transform] = go.m_Transform; // after the components: a UI component may have swapped in a RectTransform
            pairs.Add((src.m_Transform, go.m_Transform));
            pairs.AddRange(compPairs);
            foreach (var child in src.m_Transform.m_Children)
            {
                if (child.m_Destroyed) continue;
                var cg = CloneTree(child.gameObject, ctx, pairs, clones);
                cg.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cg.m_Transform);
            }
            return go;
        }

        // Engine bookkeeping fields in the stand-in base classes are not copied.
        static bool IsBookkeeping(FieldInfo f)
        {
            var d = f.DeclaringType;
            if (d == typeof(Object) || d == typeof(Component) || d == typeof(MonoBehaviour)) return true;
            if (d == typeof(Transform)) return f.Name == nameof(Transform.m_Parent) || f.Name == nameof(Transform.m_Children);
            return false;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] AllFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var fs)) return fs;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(InstanceFields)) if (!IsBookkeeping(f)) list.Add(f);
                return s_Fields[type] = list.ToArray();
            }
        }

        // Only what Unity serializes is copied; every other field keeps what the clone's constructor gave it.
        static void CopyFields(object src, object dst, Context ctx)
        {
            foreach (var f in AllFields(src.GetType()))
                if (IsSerialized(f)) f.SetValue(dst, CloneValue(f.GetValue(src), ctx));
        }

        // Unity serializes fields that are public or [SerializeField], not [NonSerialized] or readonly, of a serializable
        // type. The stand-in's own engine classes keep all their other fields: that is the engine's native state.
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (IsEngine(f.DeclaringType)) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType, true);
        }

        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly && (t.Namespace ?? "").StartsWith("UnityEngine");

        // Plain values, engine objects and values, [Serializable] classes and structs, and arrays or lists of them.
        static bool IsSerializable(Type t, bool container)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngine(t)) return true;
            if (t.IsArray) return container && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return container && IsSerializable(t.GetGenericArguments()[0], false);
#pragma warning disable SYSLIB0050
            return !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System");
#pragma warning restore SYSLIB0050
        }

        static Object CloneLoose(Object original)
        {
            var copy = (Object)s_MemberwiseClone.Invoke(original, null);
            copy.m_Destroyed = false; copy.m_Destroying = false;
            var ctx = new Context();
            ctx.Map[original] = copy;
            CopyFields(original, copy, ctx);
            return copy;
        }
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static readonly Dictionary<Type, bool> s_Plain = new Dictionary<Type, bool>();
        static bool IsPlain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t.IsPointer) return true;
            if (!t.IsValueType) return false;
            lock (s_Plain)
            {
                if (s_Plain.TryGetValue(t, out var p)) return p;
                s_Plain[t] = true; // guards recursion
                bool plain = true;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!IsPlain(f.FieldType)) { plain = false; break; }
                return s_Plain[t] = plain;
            }
        }

        // Objects inside the cloned tree map to their clones; lists/arrays get new containers; [Serializable] data objects are
        // copied by the same rule as components.
        internal static object CloneValue(object v, Context ctx)
        {
            // A null field of a [Serializable] class type stays null in the clone; Unity's
            // serializer fills such a field with a new instance.
            if (v == null) return null;
            if (v is Object uo) return ctx.Map.TryGetValue(uo, out var m) ? m : uo;
            var type = v.GetType();
            if (IsPlain(type)) return v;
            if (ctx.Map.TryGetValue(v, out var done)) return done;
            if (type.IsValueType)
            {
                if (type.Assembly == typeof(object).Assembly) return v;
                object boxed = Activator.CreateInstance(type);
                CopyFields(v, boxed, ctx);
                return boxed;
            }
            if (v is Array arr)
            {
                if (arr.Rank != 1) return arr.Clone();
                var na = Array.CreateInstance(type.GetElementType(), arr.Length);
                ctx.Map[v] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), ctx), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                ctx.Map[v] = nl;
                foreach (var e in (IList)v) nl.Add(CloneValue(e, ctx));
                return nl;
            }
            if (IsSerializable(type, false))
            {
                object no;
                try { no = Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { no = RuntimeHelpers.GetUninitializedObject(type); }
                ctx.Map[v] = no;
                CopyFields(v, no, ctx);
                return no;
            }
            return v;
        }
    }
}
