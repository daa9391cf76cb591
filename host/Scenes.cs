// The host's scene table: each scene's name, build index, the game scripts it holds (on named
// objects) and what the scene wired that the code relies on. Engine scenes are not written: a
// scene here holds only what the game's code finds or needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public sealed partial class GameHost
	{
		sealed class SceneEntry
		{
			public string name;
			public KeyValuePair<string, Type[]>[] objects;
			public Action<SceneBuild> wire;
		}

		/// <summary>What a scene build made: the first instance of each game script.</summary>
		sealed class SceneBuild
		{
			public readonly Dictionary<Type, Component> scripts = new Dictionary<Type, Component>();
			public T Get<T>() where T : Component { return (T)scripts[typeof(T)]; }
		}

		static KeyValuePair<string, Type[]> On(string objectPath, params Type[] components) { return new KeyValuePair<string, Type[]>(objectPath, components); }
		static SceneEntry Scene(string name, Action<SceneBuild> wire, params KeyValuePair<string, Type[]>[] objects) { return new SceneEntry { name = name, objects = objects, wire = wire }; }

		/// <summary>A dropdown whose caption is the given Text and whose changes call handler.</summary>
		static void Lista(Dropdown lista, Text legenda, Action handler)
		{
			lista.captionText = legenda;
			if (handler != null) lista.onValueChanged.AddListener(_ => handler());
		}
		static void Ao(Toggle toggle, Action handler) { toggle.onValueChanged.AddListener(_ => handler()); }

		/// <summary>Build index = position in this table; scene 0 is the start menu.</summary>
		static readonly List<SceneEntry> scenes = MenuScenes().Concat(OptionScenes()).Concat(ChoiceScenes()).Concat(StoreScenes()).Concat(MapScenes()).ToList();

		void RegisterScenes()
		{
			for (int i = 0; i < scenes.Count; i++)
			{
				var entry = scenes[i];
				EngineHost.RegisterScene(entry.name, i, () => Build(entry));
			}
		}

		static void Build(SceneEntry entry)
		{
			var build = new SceneBuild();
			var camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener)) { tag = "MainCamera" };
			foreach (var obj in entry.objects)
			{
				var go = obj.Key == "Main Camera" ? camera : Path(obj.Key);
				foreach (var type in obj.Value)
				{
					var c = go.AddComponent(type);
					if (type.Assembly == game && !build.scripts.ContainsKey(type)) build.scripts[type] = c;
				}
			}
			foreach (var script in build.scripts.Values.ToList()) Fill(script, build);
			entry.wire?.Invoke(build);
		}

		/// <summary>The object at a/b/c, made where missing.</summary>
		static GameObject Path(string path)
		{
			Transform parent = null;
			foreach (var part in path.Split('/'))
			{
				var found = parent == null
					? EngineHost.LiveObjects().FirstOrDefault(g => g.transform.parent == null && g.name == part && g.scene == UnityEngine.SceneManagement.SceneManager.GetActiveScene())?.transform
					: parent.Find(part);
				if (found == null)
				{
					found = new GameObject(part).transform;
					found.SetParent(parent, false);
				}
				parent = found;
			}
			return parent.gameObject;
		}

		/// <summary>
		/// Gives each serialized field that is still empty what a scene would: the scene's instance of
		/// a game script, a blank child object named after the field for an object or component, an
		/// empty array, list or string, a new serializable class. Art stays empty.
		/// </summary>
		static void Fill(Component script, SceneBuild scene)
		{
			for (var t = script.GetType(); t != null && t.Assembly == game; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.FieldType.IsValueType) continue;
					if (f.GetValue(script) == null) f.SetValue(script, SceneValue(f.FieldType, f.Name, script, scene));
				}
		}

		static object SceneValue(Type type, string name, Component owner, SceneBuild scene)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type) : null;
			if (type.Assembly == game && typeof(Component).IsAssignableFrom(type)) return scene.scripts.Values.FirstOrDefault(type.IsInstanceOfType);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				var child = new GameObject(name, type == typeof(RectTransform) ? typeof(RectTransform) : typeof(Transform));
				child.transform.SetParent(owner.transform, false);
				if (type == typeof(GameObject)) return child;
				return typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type);
			}
			if (type.Assembly == game && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)) return Activator.CreateInstance(type);
			return null;
		}
	}
}
