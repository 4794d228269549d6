/*
 * Drives a scripted two-player game session from xUnit tests and checks what each player's copy of
 * the scene ends up showing. Play feeds a script to a Session one line at a time, and a session
 * can be passed back in so that later scripts continue from the state and clock that earlier ones
 * left. Player, Get and the small readers built on Get find a player's objects by name and read a
 * component, text, texture or position from them. Join is the common opening most tests build on:
 * it leaves player 1 hosting and player 2 connected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each job run through the example's scene and commands, as the program joins the game's classes.</summary>
public class GameTests
{
	/// <summary>
	/// Player 1 types a name, picks an avatar and hosts; player 2 does the same with another
	/// avatar, refreshes the host list and joins the game listed as Obdaria. The waits give the
	/// host list and connection time to arrive, and the script ends on player 1, so commands that
	/// follow act on the host.
	/// </summary>
	const string Join = @"type 1 Alice
click PublicCharacter3
click Start Server
player 2
type 1 Bob
click PublicCharacter5
click Refresh Hosts
wait 0.1
click Obdaria
wait 0.1
player 1";

	/// <summary>
	/// Passing an existing session continues it, so a test can assert between script steps; without
	/// one a new Session is made with its output sent to TextWriter.Null. The multi flag only
	/// matters when a new session is created here.
	/// </summary>
	static Session Play(string script, bool multi = false, Session session = null)
	{
		session ??= new Session(multi, TextWriter.Null);
		// Splitting on '\n' gives one Run call per line, in order; an empty script still makes one
		// Run call with an empty string.
		foreach (var line in script.Split('\n')) session.Run(line);
		return session;
	}

	/// <summary>
	/// Scripts and tests number players from 1, so player 1 is index 0.
	/// </summary>
	static Machine Player(Session s, int player) => s.World.Players[player - 1];

	/// <summary>The component on the n-th object of that name; figures come in the order they spawned.</summary>
	static T Get<T>(Session s, int player, string name, int n = 0) where T : Component =>
		Player(s, player).Objects.Where(o => o.name == name).ElementAt(n).GetComponent<T>();

	static string Text(Session s, int player, string name, int n = 0) => Get<TextMesh>(s, player, name, n).text;
	/// <summary>
	/// Returns the name of the main texture on the object's material, which the tests compare with
	/// avatar and character names.
	/// </summary>
	static string Texture(Session s, int player, string name, int n = 0) => Get<Renderer>(s, player, name, n).material.mainTexture.name;
	/// <summary>
	/// In each player's scene figure index 0 is the host's figure and index 1 the joining player's,
	/// as the Join test checks.
	/// </summary>
	static Vector3 Position(Session s, int player, int figure = 0) => Get<Rigidbody>(s, player, "figure", figure).position;

	[Fact]
	public void LoadxmlLoadsEverySetAndKeepsColourChoicesOnlyInChoiceSets()
	{
		var xml = Get<Loadxml>(Play("wait 0.02"), 1, "NetworkManager");
		// Every public field of type List<Dictionary<string,string>> counts as a quiz set, so
		// adding such a field changes the count checked below.
		var sets = typeof(Loadxml).GetFields().Where(f => f.FieldType == typeof(List<Dictionary<string, string>>))
			.Select(f => (List<Dictionary<string, string>>)f.GetValue(xml)).ToList();
		Assert.Equal(18, sets.Count);
		Assert.All(sets, set => Assert.Equal(2, set.Count(q => q.ContainsKey("question") && q.ContainsKey("answer") && q.ContainsKey("detailedanswer"))));
		// Each answer names an area of the board.
		Assert.All(sets.SelectMany(set => set), q => Assert.Contains(q["answer"], new[] { "true", "false", "yellowchoice", "redchoice", "greenchoice" }));
		Assert.Equal("Basalt", xml.quizsWeek3[0]["redchoice"]);
		Assert.Equal("Ground motion", xml.quizsQuakeCatcher[0]["yellowchoice"]);

		// One quiz whose answer is redchoice and which carries a redchoice tag is read both ways:
		// the true/false reader drops the colour tag and the choice reader keeps it.
		var choices = new TextAsset("<quizzes><quiz><question>Q</question><answer>redchoice</answer><redchoice>R</redchoice></quiz></quizzes>");
		xml.GetQuizTrueFalse(choices, out var dropped);
		Assert.False(dropped[0].ContainsKey("redchoice"));
		xml.GetQuizChoice(choices, out var kept);
		Assert.Equal("R", kept[0]["redchoice"]);
	}

	[Fact]
	public void LoadxmlStopsAtATagRepeatedInOneQuizAndKeepsTheQuizzesBeforeIt()
	{
		var xml = Get<Loadxml>(Play("wait 0.02"), 1, "NetworkManager");
		var repeated = new TextAsset("<q><quiz><question>A</question></quiz><quiz><question>B</question><question>C</question></quiz></q>");
		// The out argument is the component's own field, so the check after the throw sees what
		// the reader stored before failing, which is only quiz A.
		Assert.Throws<ArgumentException>(() => xml.GetQuizChoice(repeated, out xml.quizsQuakeCatcher));
		Assert.Equal("A", xml.quizsQuakeCatcher.Single()["question"]);
	}

	[Fact]
	public void StartServerHostsListsTheGameAndSpawnsTheFigureWithTheMenusNameAndAvatar()
	{
		var s = Play("type 1 Alice\nclick PublicCharacter3\nclick Start Server\nwait 0.1");
		Player(s, 1).Run(() => Assert.True(Network.isServer));
		Player(s, 2).Run(() =>
		{
			// Player 2 queries the master server under the game type name and must find exactly
			// one host, named Obdaria.
			MasterServer.RequestHostList("RevelleGameName");
			Assert.Equal("Obdaria", MasterServer.PollHostList().Single().gameName);
		});
		Assert.Equal("Alice", Text(s, 1, "name"));
		Assert.Equal("PublicCharacter3", Texture(s, 1, "figure"));
	}

	[Fact]
	public void JoiningShowsBothFiguresWithTheirNamesAndAvatarsOnBothPlayers()
	{
		var s = Play(Join);
		Player(s, 2).Run(() => Assert.True(Network.isClient));
		foreach (int player in new[] { 1, 2 })
		{
			// Both players must list the figures in spawn order, host first, each with the name
			// and avatar chosen before hosting or joining.
			Assert.Equal(new[] { "Alice", "Bob" }, new[] { Text(s, player, "name", 0), Text(s, player, "name", 1) });
			Assert.Equal(new[] { "PublicCharacter3", "PublicCharacter5" }, new[] { Texture(s, player, "figure", 0), Texture(s, player, "figure", 1) });
		}
	}

	[Fact]
	public void RefreshHostsBeforeAnyHostCanBePressedAgainOnceOneStarts()
	{
		// A refresh with no host must not show the game, and a later refresh must still work once
		// player 1 starts the server.
		var s = Play("player 2\nclick Refresh Hosts\nwait 0.5");
		Assert.DoesNotContain("button: Obdaria", Player(s, 2).Drawn);
		Play("player 1\nclick Start Server\nplayer 2\nclick Refresh Hosts\nwait 0.1", session: s);
		Assert.Contains("button: Obdaria", Player(s, 2).Drawn);
	}

	[Fact]
	public void LobbyNameAndCharacterPickReachLabelAndPlaneOnBothPlayers()
	{
		// The typed name is longer than 25 characters, and both players' labels show only its
		// first 25, "A name that is longer tha".
		var s = Play(Join + "\ntype 1 A name that is longer than twenty-five\nclick Character2\nclick Start Game\nwait 0.02");
		Assert.Contains("button: Character2select", Player(s, 1).Drawn);
		Assert.Equal("Character2", Texture(s, 1, "Playername"));
		foreach (int player in new[] { 1, 2 })
		{
			Assert.Equal("A name that is longer tha", Text(s, player, "label"));
			Assert.Equal("PublicCharacter2", Texture(s, player, "Plane"));
		}

		// Player 2's later pick replaces the label and plane on both players.
		Play("player 2\ntype 1 Bob\nclick Character1\nclick Ready\nwait 0.02", session: s);
		Assert.Equal("Character1", Texture(s, 2, "Playername"));
		foreach (int player in new[] { 1, 2 })
		{
			Assert.Equal("Bob", Text(s, player, "label"));
			Assert.Equal("PublicCharacter1", Texture(s, player, "Plane"));
		}
	}

	[Fact]
	public void KeysAndTiltMoveTheOwnFigureAndTheOtherPlayersCopyFollows()
	{
		var s = Play(Join);
		// Each step gives a command and the x and z the host's figure must reach. Holding a key
		// for 0.5 s moves 5 units, about 10 units a second; two arrows held together for 0.2 s
		// move 2 units on each axis.
		var moves = new (string command, float x, float z)[]
		{
			("hold W 0.5", 0, 5), ("hold S 0.5", 0, 0), ("hold D 0.5", 5, 0), ("hold A 0.5", 0, 0),
			("hold UpArrow+RightArrow 0.2", 2, 2), ("hold DownArrow+LeftArrow 0.2", 0, 0),
			("tilt -0.3 -0.3\nwait 0.2\ntilt 0 -0.6\nwait 0.2\ntilt 0 -0.3", -2, -2),
		};
		foreach (var (command, x, z) in moves)
		{
			Play(command + "\nwait 0.1", session: s);
			Assert.Equal(x, Position(s, 1).x, 2);
			Assert.Equal(z, Position(s, 1).z, 2);
			// After every move the height stays at 0.46, the resting height on the board.
			Assert.Equal(0.46f, Position(s, 1).y, 2);
		}
		// Player 2's copy of the host's figure matches to one decimal place, and player 2's own
		// figure has not moved in x.
		Assert.Equal(Position(s, 1).x, Position(s, 2).x, 1);
		Assert.Equal(Position(s, 1).z, Position(s, 2).z, 1);
		Assert.Equal(0f, Position(s, 2, 1).x, 2);

		// With no accelerometer only the keys move the figure.
		var desktop = new Session(false, TextWriter.Null);
		// Clearing the accelerometer before the Join leaves the keys as the only input, so the
		// figure stays at z 0 until W is held.
		Player(desktop, 1).Accelerometer = false;
		Player(desktop, 1).Acceleration = Vector3.zero;
		Play(Join + "\nwait 0.5", session: desktop);
		Assert.Equal(0f, Position(desktop, 1).z, 2);
		Play("hold W 0.5\nwait 0.1", session: desktop);
		Assert.Equal(5f, Position(desktop, 1).z, 2);
	}

	[Fact]
	public void SpaceJumpsAndFallsBackButNotInWeek7()
	{
		// A 0.02 s Space press lifts the figure above 3 within half a second; 3 seconds later it
		// rests at 0.46 again.
		var s = Play(Join + "\nhold Space 0.02\nwait 0.5");
		Assert.True(Position(s, 1).y > 3);
		Play("wait 3", session: s);
		Assert.Equal(0.46f, Position(s, 1).y, 2);

		// A Week7 question drops the figure in from height 7; there it does not jump.
		Play("click Week7\nwait 0.02", session: s);
		// The host's figure on player 1 and the joiner's figure on player 2 both start between 6.9
		// and 7 just after the click.
		Assert.InRange(Position(s, 1).y, 6.9f, 7f);
		Assert.InRange(Position(s, 2, 1).y, 6.9f, 7f);
		Play("wait 3\nhold Space 0.5", session: s);
		Assert.Equal(0.46f, Position(s, 1).y, 2);
	}

	[Fact]
	public void PlayerResetAndTheResetPlanePutTheFigureBackOnTheBoard()
	{
		// Each player presses Player Reset for its own figure, which puts it at height 3 with x
		// between -3 and 3.
		var s = Play(Join + "\nclick Player Reset\nplayer 2\nclick Player Reset");
		Assert.Equal(3f, Position(s, 1).y, 2);
		Assert.InRange(Position(s, 1).x, -3f, 3f);
		Assert.Equal(3f, Position(s, 2, 1).y, 2);

		// Player 2 walks off the board; only its own figure is put back.
		Play("wait 2\nhold A 2", session: s);
		// At about 10 units a second, holding A for 2 s moves the figure about 20 units left, off
		// the board, so it falls below 0.
		Assert.True(Position(s, 2, 1).y < 0);
		var host = Position(s, 1);
		// Within 4 s the reset plane returns player 2's figure to resting height on the board,
		// while the host's figure keeps exactly the position it had.
		Play("wait 4", session: s);
		Assert.Equal(0.46f, Position(s, 2, 1).y, 2);
		Assert.InRange(Position(s, 2, 1).x, -3f, 3f);
		Assert.Equal(host, Position(s, 1));
	}

	[Fact]
	public void ColourSetByTheOwnerReachesAPlayerWhoJoinsLater()
	{
		var s = Play("click Start Server\nwait 0.1");
		// The host turns its figure red through the ChangeColorTo RPC before player 2 joins; the
		// joiner must still see red, so the change has to reach players who come later.
		Player(s, 1).Run(() => Get<NetworkView>(s, 1, "figure").RPC("ChangeColorTo", RPCMode.All, new Vector3(1, 0, 0)));
		Play("player 2\nclick Refresh Hosts\nwait 0.1\nclick Obdaria\nwait 0.1", session: s);
		var colour = Get<Renderer>(s, 2, "figure").material.color;
		Assert.Equal((1f, 0f, 0f), (colour.r, colour.g, colour.b));
	}

	[Fact]
	public void AGroupButtonRunsTheQuizOnBothPlayersWithItsChoicesAndBackground()
	{
		// Week3's first question, its choices in yellow, red, green order and background bg4 must
		// show on both players.
		var s = Play(Join + "\nclick Week3\nwait 0.02");
		foreach (int player in new[] { 1, 2 })
		{
			Assert.Contains("label: Which rock forms from cooled lava?", Player(s, player).Drawn);
			Assert.Equal(new[] { "Sandstone", "Basalt", "Marble" }, new[] { Text(s, player, "yellow label"), Text(s, player, "red label"), Text(s, player, "green label") });
			Assert.Equal("bg4", Get<GUITexture>(s, player, "background").texture.name);
		}
		// After 10.1 s the detailed answer shows; 5 s later the second question appears, and 15 s
		// after that the result line reports question 2 as wrong.
		Play("wait 10.1", session: s);
		Assert.All(new[] { 1, 2 }, p => Assert.Contains("label: Basalt is an igneous rock formed from lava.", Player(s, p).Drawn));
		Play("wait 5", session: s);
		Assert.All(new[] { 1, 2 }, p => Assert.Contains("label: Which mineral is the hardest?", Player(s, p).Drawn));
		Assert.Equal("Diamond", Text(s, 2, "yellow label"));
		Play("wait 15", session: s);
		Assert.All(new[] { 1, 2 }, p => Assert.Contains("label: Question 2: wrong", Player(s, p).Drawn));

		// Week5 has no background of its own: the last one stays.
		Play("click Back to Menu\nclick Week5\nwait 0.1", session: s);
		Assert.Contains("label: Which ocean is the largest?", Player(s, 2).Drawn);
		Assert.Equal("bg4", Get<GUITexture>(s, 2, "background").texture.name);
	}

	/// <summary>
	/// Play uses multi only when it creates the session, so both runs play the same script in the
	/// two modes.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AFigureOnTheAnswersAreaScoresOncePerQuestionAndANewQuizResetsIt(bool multi)
	{
		// Week3: the first answer is red, the second yellow.
		var s = Play(Join + "\nclick Week3\nhold W 0.5\nplayer 2\nhold A 0.5\nhold W 0.5\nwait 10", multi);
		// The host's figure walks 5 units forward onto red and scores for question 1, while player
		// 2's figure on yellow still shows 0.
		foreach (int player in new[] { 1, 2 })
			Assert.Equal(new[] { "score:1", "0" }, new[] { Text(s, player, "score", 0), Text(s, player, "score", 1) });
		Play("wait 19", session: s);
		Assert.Equal("score:1", Text(s, 1, "score", 0));
		Assert.Equal("score:1", Text(s, 1, "score", 1));
		var host = Get<mainmenu>(s, 1, "NetworkManager");
		var client = Get<mainmenu>(s, 2, "NetworkManager");
		// Each record holds one entry per question, 1 for a point, followed by the total: the host
		// scored question 1 and the client question 2.
		Assert.Equal(new[] { 1, 0, 1 }, host.PlayerAnswerRecord.Append(host.PlayerTotalScore));
		Assert.Equal(new[] { 0, 1, 1 }, client.PlayerAnswerRecord.Append(client.PlayerTotalScore));
		Assert.Contains("label: Question 1: right", Player(s, 1).Drawn);

		// Restarting Week3 sets every score label and the host's total back to 0; 29 s later each
		// figure has scored once more.
		Play("player 1\nclick Back to Menu\nclick Week3\nwait 0.1", session: s);
		Assert.All(new[] { 1, 2 }, p => Assert.Equal("0", Text(s, p, "score", 0)));
		Assert.Equal(0, host.PlayerTotalScore);
		// Every figure counts from 0 again.
		Play("wait 29", session: s);
		Assert.All(new[] { 1, 2 }, p => Assert.Equal(new[] { "score:1", "score:1" }, new[] { Text(s, p, "score", 0), Text(s, p, "score", 1) }));
		Assert.Equal(1, client.PlayerTotalScore);
	}

	[Fact]
	public void ChatMessagesReachBothPlayersAndTheEighthPushesOutTheFirst()
	{
		// Each message shows as sender name, colon and text, and ends with a newline.
		var s = Play(Join + "\ntype 3 hello\nclick Send\nplayer 2\ntype 3 hi\nclick Send\nwait 0.1");
		foreach (int player in new[] { 1, 2 })
			Assert.EndsWith("\nAlice: hello\nBob: hi\n", Get<Chat>(s, player, "NetworkManager").chatdisplay);
		// Six more lines make eight messages in all; the display keeps seven, so the first message
		// drops out and the second one now leads.
		for (int i = 3; i <= 8; i++) Play("type 3 line " + i + "\nclick Send\nwait 0.1", session: s);
		var chat = Get<Chat>(s, 1, "NetworkManager").chatdisplay;
		Assert.Equal("Bob: hi\nBob: line 3\nBob: line 4\nBob: line 5\nBob: line 6\nBob: line 7\nBob: line 8\n", chat);
		Assert.Equal(chat, Get<Chat>(s, 2, "NetworkManager").chatdisplay);
	}

	[Fact]
	public void GrouprotateHangsItsObjectOnTheCurvedWall()
	{
		var s = Play("wait 0.02");
		// The object named wall piece must end up as a child of the curved_wall object.
		Assert.Equal("curved_wall", Get<Transform>(s, 1, "wall piece").parent.gameObject.name);
	}
}
