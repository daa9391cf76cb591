// The host: does the engine player's part for the game in src/ and no more. It registers the
// scenes, loads scene 0, runs frames and carries out typed commands (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public sealed partial class GameHost
	{
		static readonly Assembly game = typeof(CYVEVIACanvasStart).Assembly;
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;
		readonly TextWriter output;

		public GameHost(TextWriter output) { this.output = output; }

		/// <summary>Points the data folder at dataPath, registers the scenes and resources, and loads scene 0.</summary>
		public void Start(string dataPath)
		{
			Directory.CreateDirectory(dataPath);
			ResetGameStatics();
			XenStudio.UI.EasyMessageBox.openBoxes.Clear();
			EngineHost.Reset(dataPath);
			RegisterScenes();
			RegisterResources();
			EngineHost.LoadNow(scenes[0].name);
			EngineHost.Frame();
		}

		/// <summary>A new start of the program: the game's static fields get their first values again.</summary>
		static void ResetGameStatics()
		{
			foreach (var t in game.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
				if (t.TypeInitializer == null) continue;
				// ConstructorInfo.Invoke runs a type initializer only once per process: a small method calls it again.
				var rerun = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
				var il = rerun.GetILGenerator();
				il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
				il.Emit(System.Reflection.Emit.OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}

		/// <summary>Reads commands until quit, the end of input or Application.Quit; the prefs are written on the way out, as the player does.</summary>
		public void Run(TextReader input)
		{
			string line;
			while (!EngineHost.quitRequested && (line = input.ReadLine()) != null) Execute(line);
			Quit();
		}

		/// <summary>As the player ends: every object is destroyed (OnDisable, OnDestroy), then the prefs are written.</summary>
		void Quit()
		{
			foreach (var root in EngineHost.LiveObjects().Where(g => g.transform.parent == null)) UnityEngine.Object.DestroyImmediate(root);
			PlayerPrefs.Save();
			EngineHost.quitRequested = true;
		}

		/// <summary>Carries out one command; after it, one frame runs.</summary>
		public void Execute(string line)
		{
			var words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0])
				{
					case "": return;
					case "screen": Screen(); break;
					case "call": Call(arg); break;
					case "set": Set(arg); break;
					case "print": output.WriteLine(Format(Resolve(arg))); break;
					case "key": Input.Tap(arg); break;
					case "axis": Input.SetAxis(First(arg), float.Parse(Last(arg), inv)); break;
					case "hold":
						Input.Press(First(arg));
						for (int i = 0; i < int.Parse(Last(arg), inv); i++) EngineHost.Frame();
						Input.Release(First(arg));
						break;
					case "frames":
						for (int i = 0; i < int.Parse(arg, inv); i++) EngineHost.Frame();
						return;
					case "box": output.WriteLine(XenStudio.UI.EasyMessageBox.PressButton(int.Parse(arg, inv)) ? "pressed" : "no box"); break;
					case "quit": Quit(); return;
					default: output.WriteLine("unknown command: " + words[0]); return;
				}
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				output.WriteLine(e.GetType().Name + ": " + e.Message);
			}
			EngineHost.Frame();
		}

		static string First(string arg) { return arg.Substring(0, arg.LastIndexOf(' ')).Trim(); }
		static string Last(string arg) { return arg.Substring(arg.LastIndexOf(' ') + 1); }

		/// <summary>What a player sets beside the controls: the input values.</summary>
		static readonly Type[] inputs = { typeof(Input), typeof(Joystick), typeof(SteeringWheel), typeof(Accelerator), typeof(Brake), typeof(Buzina), typeof(OpenGalleryPlugin) };

		static Type FindType(string name)
		{
			return game.GetTypes().FirstOrDefault(t => t.Name == name)
				?? typeof(UnityEngine.Object).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.IsPublic)
				?? throw new ArgumentException("no type " + name);
		}

		/// <summary>The live instance of a script: an active one first, else any that is still alive.</summary>
		static object Instance(Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type)) return null;
			var all = EngineHost.LiveObjects().SelectMany(g => g.GetComponents(type)).ToList();
			return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
		}

		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>Type.member.member...: the value, starting from the live instance of Type (or the type's statics).</summary>
		static object Resolve(string path)
		{
			var parts = path.Split('.');
			var type = FindType(parts[0]);
			object target = Instance(type);
			for (int i = 1; i < parts.Length; i++)
			{
				var t = target?.GetType() ?? type;
				var f = t.GetField(parts[i], Members);
				var p = f == null ? t.GetProperty(parts[i], Members) : null;
				if (f == null && p == null) throw new ArgumentException("no member " + parts[i] + " on " + t.Name);
				target = f != null ? f.GetValue(f.IsStatic ? null : target) : p.GetValue(p.GetMethod.IsStatic ? null : target);
				type = f != null ? f.FieldType : p.PropertyType;
			}
			return target;
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(string)) return text;
			if (type == typeof(bool)) return text == "on" || text == "true" || text == "1";
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type == typeof(Vector3) || type == typeof(Vector2))
			{
				var v = text.Split(',').Select(x => float.Parse(x, inv)).Concat(new[] { 0f, 0f }).ToArray();
				return type == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : new Vector2(v[0], v[1]);
			}
			return System.Convert.ChangeType(text, type, inv);
		}

		static bool Converts(string text, Type type)
		{
			try { Convert(text, type); return true; }
			catch (Exception) { return false; }
		}

		void Call(string arg)
		{
			string target = arg.Split(' ')[0], value = arg.Length > target.Length ? arg.Substring(target.Length).Trim() : null;
			int dot = target.LastIndexOf('.');
			// Only a game script: a component of the game's own, whose public methods a button can call.
			var type = FindType(target.Substring(0, dot));
			if (type.Assembly != game || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("no game script " + type.Name);
			// Of overloads, one taking a number is tried before one taking a string.
			var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == (value == null ? 0 : 1))
				.OrderBy(m => value != null && m.GetParameters()[0].ParameterType == typeof(string))
				.FirstOrDefault(m => value == null || Converts(value, m.GetParameters()[0].ParameterType))
				?? throw new ArgumentException("no method " + target);
			object instance = method.IsStatic ? null : Instance(type) ?? throw new ArgumentException("no live " + type.Name);
			var result = method.Invoke(instance, value == null ? null : new[] { Convert(value, method.GetParameters()[0].ParameterType) });
			if (result is IEnumerator routine && instance is MonoBehaviour mb) mb.StartCoroutine(routine);
		}

		/// <summary>A control is changed as a user would (its events fire); else an input value; nothing else.</summary>
		void Set(string arg)
		{
			string path = arg.Split(' ')[0], value = arg.Substring(path.Length).Trim();
			int dot = path.LastIndexOf('.');
			var current = Resolve(path);
			if (current is Selectable control && (!control.interactable || !control.gameObject.activeInHierarchy))
			{
				output.WriteLine(path + " is not interactable");
				return;
			}
			switch (current)
			{
				case Toggle t: t.isOn = (bool)Convert(value, typeof(bool)); return;
				case Slider s: s.value = float.Parse(value, inv); return;
				case Dropdown d: d.value = int.Parse(value, inv); return;
				case InputField f: f.text = value; return;
			}
			object owner = dot > path.IndexOf('.') ? Resolve(path.Substring(0, dot)) : Instance(FindType(path.Substring(0, dot)));
			var ownerType = owner?.GetType() ?? FindType(path.Substring(0, dot));
			string name = path.Substring(dot + 1);
			if (!inputs.Contains(ownerType))
			{
				output.WriteLine(path + " is not a control or an input");
				return;
			}
			var field = ownerType.GetField(name, Members);
			if (field != null) field.SetValue(field.IsStatic ? null : owner, Convert(value, field.FieldType));
			else { var p = ownerType.GetProperty(name, Members); p.SetValue(p.GetMethod.IsStatic ? null : owner, Convert(value, p.PropertyType)); }
		}

		static string Format(object value)
		{
			switch (value)
			{
				case null: return "null";
				case UnityEngine.Object o when !o: return "null";
				case string s: return s;
				case IFormattable f: return f.ToString(null, inv);
				case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
				default: return value.ToString();
			}
		}

		static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		/// <summary>The active scene and every live UI control: its path, kind and state.</summary>
		void Screen()
		{
			output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
			foreach (var go in EngineHost.LiveObjects().Where(g => g.activeInHierarchy))
				foreach (var c in go.GetComponents<MonoBehaviour>())
				{
					string state;
					switch (c)
					{
						case Text t: state = "\"" + t.text + "\""; break;
						case Button b: state = b.interactable ? "" : "(not interactable)"; break;
						case Toggle t: state = t.isOn ? "on" : "off"; break;
						case Slider s: state = Format(s.value) + " (" + Format(s.minValue) + ".." + Format(s.maxValue) + ")"; break;
						case Dropdown d: state = d.value + " of " + d.options.Count + (d.options.Count > 0 && d.value < d.options.Count ? " \"" + d.options[d.value].text + "\"" : ""); break;
						case InputField f: state = "\"" + f.text + "\""; break;
						default: continue;
					}
					output.WriteLine("  " + PathOf(go.transform) + " [" + c.GetType().Name + "] " + state.Replace("\n", "\\n"));
				}
		}
	}
}
