using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's part: loads scene 0, runs frames of 1/60 s and plays a finger, the back key and the keyboard from
// commands read on standard input, one a line.
static class Program
{
	static bool quit;

	static void Main(string[] args)
	{
		int s = Array.IndexOf(args, "--seed");
		if (s >= 0 && s + 1 < args.Length) UnityEngine.Random.InitState(int.Parse(args[s + 1]));
		Engine.RegisterScene(0, Scene.Build);
		SceneManager.LoadScene(0);
		Frame(1);
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			try
			{
				Run(cmd, arg);
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + e);
			}
		}
	}

	static void Frame(int n)
	{
		for (int i = 0; i < n && !quit; i++)
		{
			Engine.Frame();
			quit = Engine.QuitRequested;
		}
	}

	static void Run(string cmd, string arg)
	{
		switch (cmd)
		{
			case "tap":
				GameObject b = Engine.Objects.FirstOrDefault(g => g.name == arg && g.activeInHierarchy && g.GetComponent<tk2dUIItem>() != null);
				if (b == null)
				{
					Console.WriteLine(Engine.Objects.Any(g => g.name == arg && g.GetComponent<tk2dUIItem>() != null)
						? "tap: button " + arg + " is not active" : "tap: no button named " + arg);
					return;
				}
				if (Math.Abs(b.transform.position.x) > 4.5f)
				{
					Console.WriteLine("tap: button " + arg + " is off screen");
					return;
				}
				Drag(b, Vector3.zero);
				break;
			case "drag":
				string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				float dx = 0, dy = 0;
				GameObject d = a.Length == 3 && Number(a[1], out dx) && Number(a[2], out dy)
					? Engine.Objects.FirstOrDefault(g => g.name == a[0] && g.activeInHierarchy) : null;
				if (d == null)
				{
					Console.WriteLine(a.Length == 3 ? "drag: no active object named " + a[0] : "drag: NAME DX DY expected");
					return;
				}
				Drag(d, new Vector3(dx, dy, 0));
				break;
			case "back":
				Engine.PressKey(KeyCode.Escape);
				Frame(1);
				break;
			case "swipe":
				string[] w = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				float dist = 3;
				if (w.Length == 0 || (w[0] != "left" && w[0] != "right") || (w.Length > 1 && !Number(w[1], out dist)))
				{
					Console.WriteLine("swipe: left or right, and a distance in world units (3 if none)");
					return;
				}
				// from the screen's centre; "left" moves the finger left
				Drag(null, new Vector3(w[0] == "left" ? -dist : dist, 0, 0));
				break;
			case "wait":
				float t;
				if (!Number(arg, out t))
				{
					Console.WriteLine("wait: seconds expected");
					return;
				}
				Frame((int)Math.Round(t / Engine.FrameTime));
				break;
			case "show":
				Show(arg);
				break;
			case "pause":
				Engine.Pause(true);
				break;
			case "resume":
				Engine.Pause(false);
				Frame(1);
				break;
			case "type":
				if (!Engine.Type(arg)) Console.WriteLine("type: no on-screen keyboard is open");
				Frame(1);
				break;
			case "activate":
				GameObject o = Engine.Objects.FirstOrDefault(g => g.name == arg);
				if (o == null)
				{
					Console.WriteLine("activate: no object named " + arg);
					return;
				}
				o.SetActive(true);
				Frame(1);
				break;
			case "quit":
				quit = true;
				break;
			default:
				Console.WriteLine("unknown command " + cmd + " (tap, drag, back, swipe, wait, show, pause, resume, type, activate, quit)");
				break;
		}
	}

	static bool Number(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	// A finger pressed on the object (or the screen's centre), moved by the given world units over 6 frames and
	// released: a button's OnDown comes at the press and its OnUp at the release, with its click when it did not move.
	static void Drag(GameObject o, Vector3 by)
	{
		Vector3 p = o == null ? new Vector3(360, 640, 0) : Camera.main.WorldToScreenPoint(o.transform.position);
		tk2dUIItem b = o == null ? null : o.GetComponent<tk2dUIItem>();
		Engine.PressMouse(p);
		if (b != null) b.Press();
		Frame(1);
		for (int i = 1; i <= 6 && by != Vector3.zero; i++)
		{
			Engine.MoveMouse(p + by * (100f * i / 6));
			Frame(1);
		}
		Engine.ReleaseMouse();
		if (b != null && b.gameObject.activeInHierarchy) b.Release(by == Vector3.zero);
		Frame(1);
	}

	// Every active object under NAME (or every root) that shows something: its text or sprite and colour; buttons
	// are marked. Objects beside the screen (pages parked left or right, the dot pools) are left out.
	static void Show(string name)
	{
		var roots = Engine.Objects.Where(g => g.activeInHierarchy && (name.Length == 0 ? g.transform.parent == null : g.name == name)).ToList();
		if (roots.Count == 0)
		{
			Console.WriteLine("show: no active object named " + name);
			return;
		}
		bool leaf;
		var lines = roots.Take(name.Length == 0 ? roots.Count : 1).SelectMany(g => Lines(g, out leaf)).ToList();
		if (name.Length == 0) lines.AddRange(GUI.Labels.Select(l => "GUI: " + l));
		Console.WriteLine(lines.Count == 0 ? "(nothing shown)" : string.Join(Environment.NewLine, lines));
	}

	// An object's line (if it shows something, is a button, or is one of the game's parts with something to show
	// under it), then its children's lines indented under it; up to five childless children go on its line.
	static List<string> Lines(GameObject g, out bool leaf)
	{
		var sub = new List<string>();
		bool fold = true;
		leaf = true;
		if (!g.activeInHierarchy) return sub;
		foreach (Transform c in g.transform)
		{
			bool l;
			List<string> cl = Lines(c.gameObject, out l);
			fold &= l && cl.Count <= 1;
			sub.AddRange(cl);
		}
		leaf = sub.Count == 0;
		TextMeshPro t = g.GetComponent<TextMeshPro>();
		tk2dBaseSprite s = g.GetComponent<tk2dBaseSprite>();
		bool on = Math.Abs(g.transform.position.x) <= 4.5f;
		string v = null;
		if (!on) { }
		else if (t != null && !string.IsNullOrEmpty(t.text) && t.color.a > 0.01f) v = " \"" + t.text.Replace("\n", " | ") + "\" " + Hex(t.color);
		else if (s != null && s.color.a > 0.01f) v = " [" + s.spriteName + "] " + Hex(s.color);
		bool button = on && g.GetComponent<tk2dUIItem>() != null;
		bool part = sub.Count > 0 && g.GetComponents<MonoBehaviour>().Any(m => m.GetType().Assembly == typeof(Screen).Assembly
			&& !(m is AnimatedItem || m is ButtonAnim || m is ButtonScaler || m is SmartLocalization.Editor.LocalizedTextPro3D));
		if (v == null && !button && !part) return sub;
		string head = g.name + (button ? " (button)" : "") + (v ?? (button ? "" : ":"));
		if (sub.Count > 0 && sub.Count <= 5 && fold) return new List<string> { head + (v != null ? ", " : button ? ": " : " ") + string.Join(", ", sub) };
		return new[] { head }.Concat(sub.Select(l => "  " + l)).ToList();
	}

	static string Hex(Color c)
	{
		Func<float, string> h = f => ((int)Math.Round(Mathf.Clamp01(f) * 255)).ToString("X2");
		return "#" + h(c.r) + h(c.g) + h(c.b) + (c.a < 0.995f ? h(c.a) : "");
	}
}
