/*
 * Stand-in for the engine's run-time, not the engine: scenes built by code, Awake/Start/Update,
 * Instantiate and Destroy, a plain 2D physics step (gravity, one-way landing, triggers), scene loads
 * at frame end, and the clicks and drags the event system hands to UI objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        public const float gravity = 9.81f;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static int sceneIndex = -1;
        internal static int pendingScene = -1;
        private static bool building;
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Adds a scene to the build list; its index is its place in the list.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        public static string SceneName => scenes[sceneIndex].name;

        public static void LoadScene(string name) => LoadScene(SceneIndex(name));

        /// <summary>
        /// Unlike Unity's SceneManager.LoadScene, which takes effect later, this tears down the old
        /// scene and builds the new one at once; Awake runs only after the whole build, since Wake
        /// returns early while building is set.
        /// </summary>
        private static void LoadScene(int index)
        {
            roots.ForEach(MarkDestroyed);
            pendingDestroy.Clear();
            roots = new List<GameObject>();
            pendingScene = -1;
            sceneIndex = index;
            building = true;
            scenes[index].build();
            building = false;
            roots.ToList().ForEach(Wake);
        }

        /// <summary>Takes an object out of the scene, as an asset that runs nothing.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            roots.Remove(prefab);
            return prefab;
        }

        public static IEnumerable<GameObject> ActiveObjects() => roots.ToList().SelectMany(Active);

        private static IEnumerable<GameObject> Active(GameObject go) =>
            go.active ? new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Active(c.gameObject))) : Enumerable.Empty<GameObject>();

        private static bool InScene(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return roots.Contains(go);
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy || !InScene(go)) return;
            foreach (MonoBehaviour b in Active(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (b.awoken) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        public static void Frame()
        {
            // Objects made by a Start get theirs in the same frame.
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => !b.started && Runs(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Physics();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Runs(b)) Call(b, "Update");
            }
            Input.EndFrame();
            Time.time += Time.deltaTime;
            foreach (Object obj in pendingDestroy.ToList()) Remove(obj);
            pendingDestroy.Clear();
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        private static List<MonoBehaviour> Behaviours() => ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        private static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        private static void Call(MonoBehaviour b, string method, object arg = null)
        {
            if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
            {
                m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(b.GetType(), method)] = m;
            }
            if (m != null) Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        /// <summary>Like the engine, an exception in a script is logged and the frame goes on.</summary>
        private static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine("Exception: " + (e is TargetInvocationException t ? t.InnerException : e)); }
        }

        private static void Send(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, method, arg);
        }

        public static void Click(GameObject go)
        {
            // Only the clicked object's own enabled handlers run; Unity's event system instead
            // passes a click up the parents to the first object that has a handler.
            if (!go || !go.activeInHierarchy) return;
            foreach (IPointerClickHandler handler in go.components.OfType<IPointerClickHandler>().ToList())
            {
                if ((handler as Behaviour).enabled) Guard(() => handler.OnPointerClick(new PointerEventData()));
            }
        }

        /// <summary>
        /// Unlike Click and unlike Unity's event system, this does not check that the object is
        /// active or the handler enabled.
        /// </summary>
        public static void Drag(GameObject go, float deltaX)
        {
            foreach (IDragHandler handler in go.components.OfType<IDragHandler>().ToList())
            {
                Guard(() => handler.OnDrag(new PointerEventData { delta = new Vector2(deltaX, 0) }));
            }
        }

        internal static void Destroy(Object obj) => pendingDestroy.Add(obj);

        private static void Remove(Object obj)
        {
            if (obj is GameObject go && go)
            {
                go.transform.SetParent(null);
                roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c && c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
        }

        /// <summary>Copies the object with its children and components; references inside the copy
        /// point into the copy. Public fields are copied, the others start as the class sets them.</summary>
        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original as GameObject ?? (original as Component).gameObject, null, map);
            if (position.HasValue) copy.transform.position = position.Value;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Unity's Instantiate also copies private fields marked SerializeField, which this
                // loop leaves out.
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            Wake(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(copied.GetValue(i), map), i);
                return copied;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copied.Add(Remap(item, map));
                return copied;
            }
            return value;
        }

        private static void Physics()
        {
            List<GameObject> objects = ActiveObjects().ToList();
            List<BoxCollider2D> colliders = objects.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            foreach (Rigidbody2D body in objects.SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                Transform t = body.transform;
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                float oldBottom = t.position.y - box.size.y / 2;
                if (!body.isKinematic)
                {
                    body.velocity.y -= gravity * body.gravityScale * Time.deltaTime;
                    t.position = t.position + body.velocity * Time.deltaTime;
                }
                foreach (BoxCollider2D other in colliders.Where(c => c != box))
                {
                    Vector3 p = t.position, q = other.transform.position;
                    bool overlapX = Math.Abs(p.x - q.x) < (box.size.x + other.size.x) / 2;
                    if (other.isTrigger)
                    {
                        if (!overlapX || Math.Abs(p.y - q.y) >= (box.size.y + other.size.y) / 2) body.triggers.Remove(other);
                        else if (body.triggers.Add(other))
                        {
                            Send(body.gameObject, "OnTriggerEnter2D", other);
                            Send(other.gameObject, "OnTriggerEnter2D", box);
                        }
                        continue;
                    }
                    float top = q.y + other.size.y / 2;
                    // Landing is the only solid contact: a body stops only when it falls onto a
                    // collider's top edge from above, so it passes through sides and undersides,
                    // where Unity's 2D physics would block it unless a one-way effector is used.
                    if (!body.isKinematic && overlapX && body.velocity.y <= 0 && oldBottom >= top - 0.01f && p.y - box.size.y / 2 <= top)
                    {
                        t.position = new Vector3(p.x, top + box.size.y / 2, p.z);
                        body.velocity.y = 0;
                        if (body.contacts.Add(other)) Contact(body, other, "OnCollisionEnter2D");
                    }
                    else if (body.contacts.Remove(other)) Contact(body, other, "OnCollisionExit2D");
                }
                foreach (Collider2D gone in body.contacts.Where(c => !colliders.Contains(c)).ToList())
                {
                    body.contacts.Remove(gone);
                    Contact(body, gone, "OnCollisionExit2D");
                }
            }
        }

        private static void Contact(Rigidbody2D body, Collider2D other, string message)
        {
            Send(body.gameObject, message, new Collision2D { gameObject = other.gameObject });
            Send(other.gameObject, message, new Collision2D { gameObject = body.gameObject });
        }
    }
}
