// Stands in for Unity's engine: prefab assets (read from the plain-text placeholder format) and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // The fields a component holds, most derived first, without the engine's own bookkeeping.
        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Inst)) if (!f.IsLiteral) yield return f;
        }

        static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }
        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        internal static GameObject Load(string file, string assetName)
        {
            var stack = new List<GameObject>();
            var sets = new List<Tuple<GameObject, string, string>>();
            GameObject root = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.TrimEnd();
                string body = line.TrimStart();
                if (body.Length == 0 || body.StartsWith("#")) continue;
                int depth = (line.Length - body.Length) / 2;
                if (body.StartsWith("."))
                {
                    int eq = body.IndexOf('=');
                    string key = (eq < 0 ? body.Substring(1) : body.Substring(1, eq - 1)).Trim();
                    string val = eq < 0 ? "" : body.Substring(eq + 1).Trim();
                    sets.Add(Tuple.Create(stack[Math.Min(depth, stack.Count) - 1], key, val));
                    continue;
                }
                int colon = body.IndexOf(':');
                string name = (colon < 0 ? body : body.Substring(0, colon)).Trim();
                GameObject go = new GameObject(name, true);
                if (depth == 0) { root = go; stack.Clear(); }
                else go.transform.SetParent(stack[depth - 1].transform, false);
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                if (colon >= 0)
                    foreach (string comp in body.Substring(colon + 1).Split(',').Select(c => c.Trim()).Where(c => c.Length > 0))
                    {
                        Type t = EngineLoop.FindType(comp);
                        if (t == null) Debug.LogError("Prefab " + file + ": unknown component " + comp);
                        else go.AddComponent(t);
                    }
            }
            if (root == null) return null;
            var explicitlySet = new HashSet<Tuple<Component, string>>();
            foreach (var s in sets) Set(root, s.Item1, s.Item2, s.Item3, explicitlySet, file);
            Fill(root, explicitlySet, 0);
            root.name = assetName;
            root.assetActive = root.activeSelf;
            // The asset's root is left inactive, and its saved state is kept in assetActive for
            // Instantiate, so a loaded prefab reads activeSelf as false here, while Unity reports
            // the prefab's saved active state.
            root.SetSelfActiveRaw(false);
            return root;
        }

        static void Set(GameObject root, GameObject go, string key, string val, HashSet<Tuple<Component, string>> done, string file)
        {
            Transform t = go.transform;
            switch (key)
            {
                case "active": go.SetActive(bool.Parse(val)); return;
                case "tag": go.tag = val; return;
                case "layer": go.layer = int.Parse(val, Inv); return;
                case "localPosition": t.localPosition = (Vector3)Value(typeof(Vector3), val, root, go, key); return;
                case "localScale": t.localScale = (Vector3)Value(typeof(Vector3), val, root, go, key); return;
                case "localEulerAngles": t.localEulerAngles = (Vector3)Value(typeof(Vector3), val, root, go, key); return;
            }
            foreach (Component c in go.components)
            {
                FieldInfo f = Fields(c.GetType()).FirstOrDefault(x => x.Name == key);
                if (f == null) continue;
                f.SetValue(c, Value(f.FieldType, val, root, go, key));
                done.Add(Tuple.Create(c, key));
                return;
            }
            foreach (Component c in go.components)
            {
                PropertyInfo p = c.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (p == null || !p.CanWrite) continue;
                p.SetValue(c, Value(p.PropertyType, val, root, go, key));
                return;
            }
            Debug.LogError("Prefab " + file + ": no field " + key + " on " + go.name);
        }

        static float[] Numbers(string v) { return v.Trim('(', ')', ' ').Split(',').Select(x => float.Parse(x.Trim(), Inv)).ToArray(); }

        static object Value(Type type, string v, GameObject root, GameObject holder, string field)
        {
            if (v == "null" && !type.IsValueType) return null;
            if (type == typeof(string)) return v;
            if (type.IsEnum) return Enum.Parse(type, v, true);
            if (type == typeof(bool)) return bool.Parse(v);
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Rect) || type == typeof(Quaternion))
            {
                float[] n = Numbers(v);
                float Get(int i, float d) => i < n.Length ? n[i] : d;
                if (type == typeof(Vector3)) return new Vector3(Get(0, 0), Get(1, 0), Get(2, 0));
                if (type == typeof(Vector2)) return new Vector2(Get(0, 0), Get(1, 0));
                if (type == typeof(Color)) return new Color(Get(0, 0), Get(1, 0), Get(2, 0), Get(3, 1));
                if (type == typeof(Quaternion)) return Quaternion.Euler(Get(0, 0), Get(1, 0), Get(2, 0));
                return new Rect(Get(0, 0), Get(1, 0), Get(2, 0), Get(3, 0));
            }
            if (type == typeof(AnimationCurve))
                return new AnimationCurve(v.Substring(v.IndexOf('(')).Split(')').Where(p => p.Contains("("))
                    .Select(p => { float[] n = Numbers(p); return new Keyframe(n[0], n[1]); }).ToArray());
            if (v.StartsWith("tex:")) return Resources.Load(v.Substring(4).Trim(), typeof(Texture2D));
            if (IsRef(type)) return Ref(type, v, root);
            Type el = ElementType(type);
            if (el != null && v.StartsWith("["))
            {
                string inner = v.Substring(1, v.Length - 2).Trim();
                int count;
                IList items;
                if (IsRef(el) && int.TryParse(inner, out count)) items = Enumerable.Range(0, count).Select(i => Blank(holder, field + i, el)).ToList();
                else items = (inner.Length == 0 ? new string[0] : SplitTop(inner)).Select(x => Value(el, x.Trim(), root, holder, field)).ToList();
                return Collection(type, el, items);
            }
            return Convert.ChangeType(v, type, Inv);
        }

        static IEnumerable<string> SplitTop(string s)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == ',' && depth == 0) { yield return s.Substring(start, i - start); start = i + 1; }
            }
            yield return s.Substring(start);
        }

        static object Collection(Type type, Type el, IList items)
        {
            if (type.IsArray) { Array a = Array.CreateInstance(el, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object o in items) list.Add(o);
            return list;
        }

        static object Ref(Type type, string v, GameObject root)
        {
            string path = v.TrimStart('@').Trim();
            Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
            if (t == null) { Debug.LogError("Prefab " + root.name + ": no child " + path); return null; }
            return As(t.gameObject, type);
        }

        static object As(GameObject go, Type type)
        {
            if (type == typeof(GameObject)) return go;
            Component c = go.GetComponent(type);
            if (c == null) Debug.LogError("Prefab: " + go.name + " has no " + type.Name);
            return c;
        }

        static object Blank(GameObject holder, string name, Type type)
        {
            GameObject child = new GameObject(name, true) { autoBlank = true };
            child.transform.SetParent(holder.transform, false);
            if (type != typeof(GameObject) && type != typeof(Transform) && !type.IsAbstract) child.AddComponent(type);
            return As(child, type);
        }

        static bool CanFill(Type t) { return t == typeof(GameObject) || t == typeof(Transform) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract); }

        // Unset serialized GameObject / Component references (and lists and arrays of them) get blank children named after the field.
        static void Fill(GameObject go, HashSet<Tuple<Component, string>> done, int blankDepth)
        {
            foreach (Component c in go.components.ToArray())
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    bool serialized = f.IsPublic ? (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsDefined(typeof(HideInInspector), true) : f.IsDefined(typeof(SerializeField), true);
                    if (!serialized || f.IsInitOnly || done.Contains(Tuple.Create(c, f.Name)) || c.GetType().Assembly == typeof(Object).Assembly) continue;
                    Type el = ElementType(f.FieldType);
                    if (CanFill(f.FieldType))
                    {
                        // Unity leaves an unassigned reference field null-equal, so code here that
                        // tests such a field against null finds a live blank child object instead.
                        if (f.GetValue(c) == null) f.SetValue(c, Blank(go, f.Name, f.FieldType));
                    }
                    else if (el != null && CanFill(el) && f.GetValue(c) == null)
                        f.SetValue(c, Collection(f.FieldType, el, new List<object> { Blank(go, f.Name + "0", el) }));
                }
            foreach (Transform t in go.transform.children.ToArray())
            {
                bool blank = t.gameObject.autoBlank;
                if (!blank || blankDepth < 3) Fill(t.gameObject, done, blank ? blankDepth + 1 : 0);
            }
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(src, map);
            copy.name = src.name + "(Clone)";
            if (src.isAsset && src.transform.parent == null) copy.SetSelfActiveRaw(src.assetActive);
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            foreach (var pair in map)
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                Component to = (Component)pair.Value;
                if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
                // Every instance field is copied from the original, private and non-serialized
                // ones too, whereas Unity's Instantiate copies only serialized fields and leaves
                // the rest at what the new component's own initializers give.
                foreach (FieldInfo f in Prefab.Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
            }
            foreach (GameObject g in copy.SelfAndDescendants(true).ToList()) EngineLoop.Register(g);
            foreach (GameObject g in copy.SelfAndDescendants(true).ToList())
                if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (!c.destroyed) EngineLoop.Wake(c);
            return map[original];
        }

        static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, autoBlank = src.autoBlank };
            g.SetSelfActiveRaw(src.activeSelf);
            map[src] = g; map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CopyObject(child.gameObject, map);
                cc.transform.parentInternal = g.transform;
            }
            return g;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : v; }
            Array a = v as Array;
            if (a != null)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
                return n;
            }
            if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in (IList)v) n.Add(Remap(x, map));
                return n;
            }
            // Any other reference, such as an instance of a serializable plain class, is returned
            // as is, so original and clone share it, while Unity copies such serialized values
            // into the clone; arrays and lists are rebuilt only one level deep.
            return v;
        }

        static Object CloneAsset(Object original)
        {
            MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            // MemberwiseClone also copies the readonly instanceId, so the copy returns the
            // original's hash code, whereas Unity gives each instantiated object a new instance
            // ID; reference fields stay shared with the original.
            Object copy = (Object)mc.Invoke(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
