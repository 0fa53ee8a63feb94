// Stand-in for the Unity engine: not the engine, only the part of it that the game's scripts call.
// This is the loop that the engine runs and the host drives: frames, messages by name, clones,
// deferred destruction, and the scene data that the editor would have filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal static List<GameObject> objects = new List<GameObject>();
		private static List<Object> destroyQueue = new List<Object>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static GameObject pressed;

		/// <summary>Every object in the scene and every prefab, oldest first.</summary>
		public static IList<GameObject> Objects
		{
			get { return objects.AsReadOnly(); }
		}

		/// <summary>Forgets the whole scene and starts the clock again.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			pressed = null;
			Time.time = 0;
		}

		/// <summary>One frame: Awake and Start once, then Update, then coroutines, then destruction.</summary>
		public static void Frame()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour behaviour = c as MonoBehaviour;
					if (behaviour != null && behaviour.enabled && !IsGoing(behaviour))
					{
						if (!behaviour.started)
						{
							behaviour.started = true;
							Call(behaviour, "Awake", null);
							Call(behaviour, "Start", null);
						}
						live.Add(behaviour);
					}
				}
			}
			foreach (MonoBehaviour behaviour in live)
			{
				if (!IsGoing(behaviour) && behaviour.gameObject.activeInHierarchy)
				{
					Call(behaviour, "Update", null);
				}
			}
			foreach (MonoBehaviour behaviour in live)
			{
				foreach (Coroutine routine in behaviour.coroutines.ToArray())
				{
					if (behaviour.coroutines.Contains(routine) && !IsGoing(behaviour))
					{
						routine.Step();
					}
				}
				behaviour.coroutines.RemoveAll(r => r.done);
			}
			Time.time += FrameTime;
			EndOfFrame();
		}

		/// <summary>Runs frames for the given seconds of game time, at least one.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		private static bool IsGoing(Component c)
		{
			return c.destroyed || c.gameObject.destroyed || destroyQueue.Contains(c) || destroyQueue.Contains(c.gameObject);
		}

		/// <summary>
		/// Calls the most derived method of that name, public or not, with the value when it takes one.
		/// Returns what it returned; an object without the method is passed over.
		/// </summary>
		public static object Call(object target, string methodName, object value)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + methodName;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
						{
							method = m;
							break;
						}
					}
				}
				methods[key] = method;
			}
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !obj.destroyed && !destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		private static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				GameObject go = obj as GameObject;
				if (go != null)
				{
					DestroyObject(go);
				}
				else if (obj is Component && !obj.destroyed)
				{
					Call(obj, "OnDestroy", null);
					obj.destroyed = true;
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
		}

		private static void DestroyObject(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform)
			{
				DestroyObject(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				if (!c.destroyed)
				{
					Call(c, "OnDestroy", null);
				}
			}
			go.transform.SetParent(null, false);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		//---------------------------------------------
		// Pointer: the engine sends mouse messages to the object the pointer pressed.
		//---------------------------------------------
		public static void PointerDown(GameObject go)
		{
			pressed = go;
			go.SendMessage("OnMouseDown");
		}

		public static void PointerUp()
		{
			GameObject go = pressed;
			pressed = null;
			if (go != null)
			{
				go.SendMessage("OnMouseUp");
			}
		}

		//---------------------------------------------
		// Clones
		//---------------------------------------------
		/// <summary>
		/// A deep copy of the object, its components and its children. A field that points inside the
		/// copied object points to the copy; any other keeps its value. A clone of a prefab is in the scene.
		/// </summary>
		internal static Object Clone(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : original as GameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.prefab = false;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			return component != null ? map[component] : clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			map[source] = clone;
			clone.active = source.active;
			clone.prefab = source.prefab;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.localEulerAngles = source.transform.localEulerAngles;
			map[source.transform] = clone.transform;
			clone.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				if (!(c is Transform) && !c.destroyed)
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.gameObject = clone;
					clone.components.Add(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in source.transform)
			{
				CloneTree(child.gameObject, clone.transform, map);
			}
			return clone;
		}

		private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
					{
						f.SetValue(copy, MapValue(f.GetValue(source), map));
					}
				}
			}
		}

		private static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (obj != null && map.ContainsKey(obj))
			{
				return map[obj];
			}
			System.Array array = value as System.Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				System.Array copy = System.Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(MapValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			return value;
		}

		//---------------------------------------------
		// Scene data
		//---------------------------------------------
		/// <summary>
		/// Loads a scene object: every public field that the editor would have set and that is still
		/// null gets a blank placeholder. A field named ..._link or ...Link is a prefab, kept out of the
		/// scene; any other is a child of its owner. Arrays get ten entries.
		/// </summary>
		public static void Load(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Fill(c, new List<Type> { c.GetType() });
				}
			}
		}

		private static void Fill(Component owner, List<Type> filling)
		{
			foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (f.GetValue(owner) != null || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract || filling.Contains(type))
				{
					continue;
				}
				bool prefab = f.Name.EndsWith("_link") || f.Name.EndsWith("Link");
				if (f.FieldType.IsArray)
				{
					System.Array array = System.Array.CreateInstance(type, 10);
					for (int i = 0; i < array.Length; i++)
					{
						array.SetValue(Placeholder(owner, f.Name + i, type, prefab, filling), i);
					}
					f.SetValue(owner, array);
				}
				else
				{
					f.SetValue(owner, Placeholder(owner, f.Name, type, prefab, filling));
				}
			}
		}

		private static Object Placeholder(Component owner, string name, Type type, bool prefab, List<Type> filling)
		{
			if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
			{
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			GameObject go = new GameObject(name);
			go.prefab = prefab;
			if (!prefab)
			{
				go.transform.SetParent(owner.transform, false);
			}
			Component component = type == typeof(GameObject) ? null : go.AddComponent(type);
			if (go.GetComponent<Renderer>() == null)
			{
				go.AddComponent<Renderer>();
			}
			if (go.GetComponent<BoxCollider2D>() == null)
			{
				go.AddComponent<BoxCollider2D>();
			}
			if (component == null)
			{
				return go;
			}
			List<Type> deeper = new List<Type>(filling);
			deeper.Add(type);
			Fill(component, deeper);
			return component;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
