// The start: does the engine's part. It builds the game's scene in code for two players, then runs
// the commands typed on standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Passing "multi" as any argument gives each figure a Score_multi child instead of Score.
		// Every line read goes to Run in order, until standard input ends.
		var session = new Session(args.Contains("multi"), Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null) session.Run(line);
	}
}

/// <summary>Two players of the game in one world, and the commands that act on them.</summary>
public class Session
{
	public readonly World World = new World();
	readonly TextWriter output;
	Machine player;

	public Session(bool multi, TextWriter output)
	{
		this.output = output;
		// Both players get the same scene. Commands act on the first player until a "player"
		// command switches to another.
		for (int i = 0; i < 2; i++) Build(World.AddPlayer(), multi);
		player = World.Players[0];
	}

	public void Run(string line)
	{
		line = line.Trim();
		if (line == "" || line.StartsWith("#")) return;
		// With at most three parts, "type 1 Ann Lee" gives {"type", "1", "Ann Lee"}, so typed text
		// keeps its spaces. rest is everything after the command word.
		string[] words = line.Split(' ', 3);
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			// "player 2" picks World.Players[1]. A number outside 1 to 2 throws.
			case "player": player = World.Players[int.Parse(rest) - 1]; break;
			// The caption is consumed by the matching GUI.Button in the one frame run here, on
			// every player.
			case "click": player.Click = rest; World.Frame(); break;
			// Fields are numbered from 1 in the order OnGUI draws them. With no text, the field is
			// typed empty.
			case "type": player.Typed[int.Parse(words[1])] = words.Length > 2 ? words[2] : ""; World.Frame(); break;
			case "hold":
				// "hold W+A 0.5" parses key names as KeyCode members. The keys are released after
				// the wait, including any that were already held.
				var keys = words[1].Split('+').Select(Enum.Parse<KeyCode>).ToList();
				player.Keys.UnionWith(keys);
				Wait(words[2]);
				player.Keys.ExceptWith(keys);
				break;
			// Only x and y change; z keeps the resting value that Build set.
			case "tilt": player.Acceleration = new Vector3(Number(words[1]), Number(words[2]), player.Acceleration.z); break;
			case "wait": Wait(rest); break;
			case "show": Show(); break;
			default: output.WriteLine("unknown command: " + line); break;
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	void Wait(string seconds)
	{
		// With 0.02 s a frame, "0.5" runs 25 frames on every player. Less than half a frame runs
		// none.
		for (int frames = (int)Math.Round(Number(seconds) / Time.deltaTime); frames > 0; frames--) World.Frame();
	}

	void Show()
	{
		// The last frame's drawing comes first, then one line for each object that has at least
		// one of the listed components.
		player.Drawn.ForEach(output.WriteLine);
		foreach (var o in player.Objects)
		{
			var shown = new List<string>();
			if (o.GetComponent<TextMesh>() != null) shown.Add("text \"" + o.GetComponent<TextMesh>().text + "\"");
			if (o.GetComponent<Renderer>() != null) shown.Add("texture " + o.GetComponent<Renderer>().material.mainTexture?.name + ", colour " + o.GetComponent<Renderer>().material.color);
			if (o.GetComponent<GUITexture>() != null) shown.Add("texture " + o.GetComponent<GUITexture>().texture?.name);
			if (o.GetComponent<Rigidbody>() != null) shown.Add("at " + o.GetComponent<Rigidbody>().position);
			if (shown.Count > 0) output.WriteLine(o.name + ": " + string.Join("; ", shown));
		}
	}

	/// <summary>The game's scene, built the same way for each player, as the engine would load it.</summary>
	static void Build(Machine machine, bool multi)
	{
		var manager = new GameObject("NetworkManager");
		manager.AddComponent<NetworkView>();
		var lobby = Art(manager.AddComponent<NetworkManager>());
		lobby.playerPrefab = Figure(multi);
		Art(manager.AddComponent<mainmenu>());
		var xml = manager.AddComponent<Loadxml>();
		// Each public TextAsset field of Loadxml reads quizzes/<field name>.xml next to the
		// executable. A missing file throws.
		foreach (var field in typeof(Loadxml).GetFields().Where(f => f.FieldType == typeof(TextAsset)))
			field.SetValue(xml, new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "quizzes", field.Name + ".xml"))));
		manager.AddComponent<Chat>().DisplayChat = true;
		machine.Add(manager);

		// These objects carry the scripts' scene parts, which are found by name or by component.
		machine.Add(Thing("label", typeof(TextMesh)));
		machine.Add(Thing("Plane", typeof(NetworkView), typeof(Renderer), typeof(Playerchar)));
		machine.Add(Thing("Playername", typeof(Renderer), typeof(Playername)));
		Art(machine.Add(Thing("background", typeof(GUITexture), typeof(Bgpreset))).GetComponent<Bgpreset>());
		foreach (var colour in new[] { "yellow", "red", "green" })
			machine.Add(Thing(colour + " label", typeof(TextMesh), typeof(displaychoice))).GetComponent<displaychoice>().choiceindex = colour + "choice";
		machine.Add(Thing("curved_wall"));
		machine.Add(Thing("wall piece", typeof(grouprotate)));

		// The board is solid, and its top is at y = -0.54 + 0.5 = -0.04, so figures come to rest
		// on it.
		machine.Add(Box("board", new Vector3(0, -0.54f, 0), new Vector3(20, 1, 20), false));
		machine.Add(Box("yellowchoice", new Vector3(-5, 0, 5), new Vector3(3, 1, 3), true));
		machine.Add(Box("redchoice", new Vector3(0, 0, 5), new Vector3(3, 1, 3), true));
		machine.Add(Box("greenchoice", new Vector3(5, 0, 5), new Vector3(3, 1, 3), true));
		machine.Add(Box("true", new Vector3(-5, 0, -5), new Vector3(3, 1, 3), true));
		machine.Add(Box("false", new Vector3(5, 0, -5), new Vector3(3, 1, 3), true));
		// A wide trigger far below the board, for bodies that fall off it.
		machine.Add(Box("reset_plane", new Vector3(0, -10, 0), new Vector3(200, 1, 200), true));
		// The device has an accelerometer and is held at rest for this game.
		machine.Accelerometer = true;
		machine.Acceleration = new Vector3(0, -0.3f, -0.95f);
	}

	/// <summary>NetworkManager.playerPrefab: a body with the name, score and upright children.</summary>
	static GameObject Figure(bool multi)
	{
		// The Rigidbody and BoxCollider let Physics.Step drop the figure onto the board and send
		// it OnTriggerStay.
		var figure = Thing("figure", typeof(Rigidbody), typeof(BoxCollider), typeof(Renderer), typeof(NetworkView), typeof(Player), typeof(Playerchar));
		var upright = Thing("upright");
		// Once upright is parented below, it is in the figure's tree, so Network.Instantiate's
		// copy points myRotation at the copy's own upright.
		figure.GetComponent<Player>().myRotation = upright.transform;
		Thing("name", typeof(NetworkView), typeof(TextMesh), typeof(Username)).transform.parent = figure.transform;
		Thing("score", typeof(NetworkView), typeof(TextMesh), multi ? typeof(Score_multi) : typeof(Score)).transform.parent = figure.transform;
		upright.transform.parent = figure.transform;
		return figure;
	}

	static GameObject Thing(string name, params Type[] components)
	{
		var thing = new GameObject(name);
		foreach (var type in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(thing, null);
		return thing;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool isTrigger)
	{
		var box = Thing(name, typeof(BoxCollider)).GetComponent<BoxCollider>();
		box.transform.position = position;
		box.size = size;
		box.isTrigger = isTrigger;
		return box.gameObject;
	}

	/// <summary>Fills each texture field with a blank placeholder named after it.</summary>
	static T Art<T>(T component)
	{
		// Only public fields of exactly type Texture are filled. The same component is returned,
		// so the call can wrap AddComponent.
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture)))
			field.SetValue(component, new Texture { name = field.Name });
		return component;
	}
}
