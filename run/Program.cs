// The start: does the Unity player's part and no more. Sets the stand-ins' folders, starts the game
// server stand-in, registers the scenes, loads the first one and runs frames; then reads commands
// (tap, type, press, wait, screen, quit) from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	public static GameServer.Server Server;
	static CountingWriter s_out;

	// Sets the folders, starts the server stand-in and registers the scenes: what a test does too.
	public static void Boot(string prefsFolder, string serverSave)
	{
		string root = FindRoot();
		EngineHost.Reset();
		EngineHost.ResourcesPath = Path.Combine(root, "Assets", "Resources");
		EngineHost.WebRoot = Path.Combine(root, "Assets", "cdn");
		EngineHost.PersistentDataPath = prefsFolder;
		Directory.CreateDirectory(prefsFolder);
		if (Server == null)
		{
			Server = new GameServer.Server(Path.Combine(root, "Assets"), serverSave);
			GameServer.Server.Now = () => CGameTime.Instance.GetNow();
			Server.Start();
		}
		Scenes.Register();
	}

	public static int Main(string[] args)
	{
		string scene = args.Length > 0 && !args[0].StartsWith("-") ? args[0] : "scLogo";
		int p = Array.IndexOf(args, "--prefs"), m = Array.IndexOf(args, "--market");
		if (m >= 0 && m + 1 < args.Length) Scenes.Market = args[m + 1];
		string prefs = p >= 0 && p + 1 < args.Length ? args[p + 1]
			: Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(FindRoot(), "run", "prefs");
		Boot(prefs, Path.Combine(prefs, "server.json"));
		EngineHost.LoadScene(scene);
		Settle();

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try
			{
				switch (w[0])
				{
					case "tap": Tap(w[1], w[2], w.Length > 3 ? w[3] : null); break;
					case "type": Type(w[1], w[2], w.Length > 3 ? w[3] : ""); break;
					case "press": EngineHost.PressMouseButton(); break;
					case "drop": Drop(); break;
					case "wait": EngineHost.RunSeconds(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
					case "screen": Screen(); break;
					case "quit": Application.Quit(); break;
					default: Console.WriteLine("? tap <Component> <method> [argument] | type <Component> <field> <text> | press | drop | wait <seconds> | screen | quit"); break;
				}
			}
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
			Settle();
		}
		Server.Stop();
		return 0;
	}

	// Runs frames until the game waits for the player: no log line for two seconds of game time.
	static void Settle()
	{
		if (s_out == null) Console.SetOut(s_out = new CountingWriter(Console.Out));
		float quietSince = Time.time, start = Time.time;
		long seen = s_out.Lines;
		while (!EngineHost.QuitRequested && Time.time - start < 120f && Time.time - quietSince < 2f)
		{
			EngineHost.Frame();
			if (s_out.Lines != seen) { seen = s_out.Lines; quietSince = Time.time; }
		}
	}

	// What a button wired to that method does: SendMessage to the first active object holding the component.
	public static void Tap(string component, string method, string argument)
	{
		Component c = Find(component);
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.First(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
		if (argument == null) c.SendMessage(method);
		else if (m.GetParameters()[0].ParameterType == typeof(GameObject)) c.SendMessage(method, GameObject.Find(argument)); // a button passing an object, by name
		else if (typeof(Component).IsAssignableFrom(m.GetParameters()[0].ParameterType)) // a button passing its component, by its object's name under the tapped one
			c.SendMessage(method, c.gameObject.GetComponentsInChildren(m.GetParameters()[0].ParameterType).First(x => x.name == argument));
		else c.SendMessage(method, Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture));
	}

	// The network drops: the server stand-in stops, disconnecting the client, and listens again with its accounts.
	public static void Drop()
	{
		Server.Stop();
		Server.Start();
	}

	// Types text into the InputField or Text held in that field of the component.
	public static void Type(string component, string field, string text)
	{
		Component c = Find(component);
		object target = c.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
		if (target is InputField input) input.text = text;
		else ((Text)target).text = text;
	}

	static void Screen()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (string rootName in new[] { "Canvas_window", "Reward_root" })
		{
			GameObject r = GameObject.Find(rootName);
			if (r == null) continue;
			foreach (Transform t in r.transform)
				if (t.gameObject.activeSelf) Console.WriteLine("window: " + t.gameObject.name);
		}
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			if (t.name.StartsWith("Alert_")) Console.WriteLine("alert: " + t.name);
		foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)))
			if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("text: " + t.gameObject.name + ": " + t.text.Replace("\n", " / "));
	}

	static Component Find(string component)
	{
		return (Component)UnityEngine.Object.FindObjectOfType(typeof(CGame).Assembly.GetType(component));
	}

	static string FindRoot()
	{
		string d = AppContext.BaseDirectory;
		while (d != null && !Directory.Exists(Path.Combine(d, "Assets"))) d = Path.GetDirectoryName(d);
		return d ?? Directory.GetCurrentDirectory();
	}

	class CountingWriter : TextWriter
	{
		readonly TextWriter inner;
		public long Lines;
		public CountingWriter(TextWriter inner) { this.inner = inner; }
		public override System.Text.Encoding Encoding => inner.Encoding;
		public override void Write(char value) { inner.Write(value); if (value == '\n') Lines++; }
		public override void Write(string value) { inner.Write(value); if (value != null) Lines += value.Count(ch => ch == '\n'); }
		public override void WriteLine(string value) { inner.WriteLine(value); Lines++; }
		public override void Flush() { inner.Flush(); }
	}
}
