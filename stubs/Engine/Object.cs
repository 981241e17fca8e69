// Stand-in for the Unity engine: Object, the base of engine objects: Unity's null, Instantiate (deep copy), Destroy and finding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        internal string ownName;

        public string name {
            get { return this is Component c ? c.gameObject.ownName : ownName; }
            set { if (this is Component c) c.gameObject.ownName = value; else ownName = value; }
        }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o) || o == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f) {
            if ((object)obj != null) Host.doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        public static void DontDestroyOnLoad(Object target) {
            var g = target as GameObject ?? ((Component)target).gameObject;
            // A child marks its root, so the whole hierarchy survives; Unity only accepts root
            // objects and warns for a child.
            g.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type) {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindSceneObjectsOfType(Type type) => FindObjectsOfType(type);

        public static Object[] FindObjectsOfType(Type type) {
            var found = new List<Object>();
            foreach (var g in Host.scene) {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (var c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        public static Object Instantiate(Object original) => Clone(original, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        // New GameObjects with the same component types; serialized fields copied, references inside the copy remapped.
        static Object Clone(Object original, Vector3? position, Quaternion rotation) {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = position.HasValue ? rotation : src.transform.rotation;
            foreach (var pair in map) {
                if (!(pair.Key is Component c) || c is Transform) continue;
                if (c is Behaviour b) ((Behaviour)pair.Value).enabledSelf = b.enabledSelf;
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    CopyFields(t, c, pair.Value, map);
            }
            Host.SyncTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components) if (!(c is Transform)) map[c] = g.AddRaw(c.GetType());
            foreach (var child in src.transform.children) CloneTree(child.gameObject, map).transform.Attach(g.transform);
            return g;
        }

        // What Unity serializes: public or [SerializeField] fields of serializable types.
        static void CopyFields(Type t, object src, object dst, Dictionary<Object, Object> map) {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        // Unity's serializer leaves no serialized string, array, list or serializable class of a script null.
        internal static void Defaults(MonoBehaviour m) {
            for (var t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    // Unlike CopyFields, this does not skip [NonSerialized] fields, so a public
                    // [NonSerialized] string, array, list or class field is filled here, where
                    // Unity leaves it null.
                    if (f.IsInitOnly || f.GetValue(m) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType)) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(m, "");
                    else if (ft.IsArray) f.SetValue(m, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (!typeof(Object).IsAssignableFrom(ft) && !ft.IsValueType) f.SetValue(m, Activator.CreateInstance(ft, true));
                }
        }

        static bool Serializable(Type t) {
            // Jagged arrays and lists of lists or arrays pass here and are copied by Instantiate,
            // though Unity's serializer does not serialize such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.IsValueType && t.Assembly == typeof(Object).Assembly || UserSerializable(t);
        }

        static bool UserSerializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType
            && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

        static object CopyValue(object v, Dictionary<Object, Object> map) {
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v is Array a && a.Rank == 1) {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            var t = v?.GetType();
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var x in l) r.Add(CopyValue(x, map));
                return r;
            }
            if (t != null && t.IsClass && UserSerializable(t)) {
                var r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                for (var b = t; b != null; b = b.BaseType) CopyFields(b, v, r, map);
                return r;
            }
            return v;
        }
    }
}
