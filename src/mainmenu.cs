using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's name and avatar, and the quiz every script reads: a group button on the host starts
/// the group's quiz on all players, each question is shown for 10 s and its answer for 5 s, then the
/// results.
/// </summary>
public class mainmenu : MonoBehaviour {

	public string PlayerSaveName;
	public int PlayerSaveChar;

	public Texture PublicCharacter1;
	public Texture PublicCharacter2;
	public Texture PublicCharacter3;
	public Texture PublicCharacter4;
	public Texture PublicCharacter5;
	public Texture PublicCharacter6;

	/// <summary>
	/// 0 is the menu, 3 shows a question, 4 its answer (when Score counts), 5 the results.
	/// </summary>
	public int MenuState = 0;
	public string Gamestate;
	public string CurrentQuizGroup;
	public int CurrentQuiz;

	public string Answer;
	public string currentYellowChoice;
	public string currentRedChoice;
	public string currentGreenChoice;

	public int AnswerCheck;
	public int[] PlayerAnswerRecord;
	public int PlayerTotalScore;

	public bool gameReset;
	public bool playerReset;
	public bool NewTrueFalsePlayerReset;

	public GUIStyle style1;

	// One group for each of Loadxml's lists, in the order of Lists().
	private string[] groups = {"Seismology", "Intro", "IceCores", "GRE", "Hazard", "Week3", "Week4", "Week5", "Week6",
		"Week7", "Week8", "Week9", "sound", "Hazards", "Preparedness", "QuakeCatcher", "RockOn", "Seismology101"};

	private List<Dictionary<string, string>> quiz;
	private float timer;
	private bool resetSeen;

	void Start () {
		style1.fontSize = 20;
		style1.normal.textColor = Color.black;
	}

	// Every player runs the quiz's timers itself.
	void Update () {
		// A reset stays up for one frame, so that every figure sees it.
		gameReset = gameReset && !resetSeen;
		resetSeen = gameReset;
		if (MenuState == 3 || MenuState == 4){
			timer -= Time.deltaTime;
			if (timer <= 0 && MenuState == 3){
				Gamestate = "showAnswer";
				MenuState = 4;
				timer = 5F;
			}
			else if (timer <= 0 && CurrentQuiz + 1 < quiz.Count){
				ShowQuestion (CurrentQuiz + 1);
			}
			else if (timer <= 0){
				MenuState = 5;
			}
		}
	}

	void OnGUI () {
		if (MenuState == 0){
			// Picked before Start Server or joining: a figure reads both when it spawns.
			GUI.Label(new Rect(20,130,100,25),"Your Name",style1);
			PlayerSaveName = GUI.TextField(new Rect(20,155,150,25),PlayerSaveName,25);

			Texture[] avatars = {PublicCharacter1, PublicCharacter2, PublicCharacter3, PublicCharacter4, PublicCharacter5, PublicCharacter6};
			for (int i = 0; i < avatars.Length; i++){
				if (GUI.Button (new Rect (20 + 70 * i, 190, 60, 80), avatars[i]))
					PlayerSaveChar = i;
			}

			if (Network.isServer){
				for (int i = 0; i < groups.Length; i++){
					if (GUI.Button (new Rect (20 + 110 * (i % 6), 290 + 35 * (i / 6), 100, 30), groups[i]))
						networkView.RPC("StartQuiz", RPCMode.All, groups[i]);
				}
			}
		}

		if (MenuState == 3){
			GUI.Label(new Rect(200,20,600,100),quiz[CurrentQuiz]["question"],style1);
			GUI.Label(new Rect(200,120,100,25),System.Math.Ceiling(timer) + " s",style1);
		}

		if (MenuState == 4){
			GUI.Label(new Rect(200,20,600,100),quiz[CurrentQuiz]["detailedanswer"],style1);
		}

		if (MenuState == 5){
			GUI.Label(new Rect(200,20,300,25),"Your score: " + PlayerTotalScore,style1);
			for (int i = 0; i < PlayerAnswerRecord.Length; i++){
				GUI.Label(new Rect(200,50 + 25 * i,300,25),"Question " + (i + 1) + ": " + (PlayerAnswerRecord[i] == 1 ? "right" : "wrong"),style1);
			}
			if (GUI.Button (new Rect (200, 60 + 25 * PlayerAnswerRecord.Length, 150, 30), "Back to Menu"))
				MenuState = 0;
		}
	}

	[RPC]
	void StartQuiz(string group)
	{
		CurrentQuizGroup = group;
		quiz = Lists()[System.Array.IndexOf(groups, group)];
		PlayerAnswerRecord = new int[quiz.Count];
		// The figures' Score clears itself; Update clears this flag after a frame.
		gameReset = true;
		ShowQuestion (0);
	}

	List<Dictionary<string, string>>[] Lists()
	{
		Loadxml xml = GetComponent<Loadxml>();
		return new List<Dictionary<string, string>>[] {xml.quizs, xml.quizs2, xml.quizsWeek2, xml.quizsGRE, xml.quizsHazard,
			xml.quizsWeek3, xml.quizsWeek4, xml.quizsWeek5, xml.quizsWeek6, xml.quizsWeek7, xml.quizsWeek8, xml.quizsWeek9,
			xml.quizsSound, xml.quizsHazards, xml.quizsPreparedness, xml.quizsQuakeCatcher, xml.quizsRockOn, xml.quizsSeismology101};
	}

	void ShowQuestion(int n)
	{
		CurrentQuiz = n;
		Answer = quiz[n]["answer"];
		currentYellowChoice = Choice(n, "yellowchoice");
		currentRedChoice = Choice(n, "redchoice");
		currentGreenChoice = Choice(n, "greenchoice");
		AnswerCheck = 0;
		NewTrueFalsePlayerReset = true;
		Gamestate = "showQuestion";
		MenuState = 3;
		timer = 10F;
	}

	// Empty where the set keeps no colour choices.
	string Choice(int n, string colour)
	{
		return quiz[n].ContainsKey(colour) ? quiz[n][colour] : string.Empty;
	}
}
