/*
 * Keeps a player's quiz score and shows it on this object's TextMesh. While the figure sits in a
 * trigger in menu state 4, the first contact for a question is judged. Touching the collider named
 * as the answer scores a point for the owner, records it in mainmenu and sends the text to the
 * other peers; any other contact just locks the question. Update takes the lock back from mainmenu
 * during "showQuestion" and zeroes the score on mainmenu's gameReset.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	private Font font;
	
	public int score = 0;
	public string Scoretext = "0";
	public int Playertype = 0;

	public string Gamestate;	
	
	public int Currentquestion = 0;	 
	
	private string Answer = string.Empty;
	
	private string displayQuestion = string.Empty;
	private string displayTimer = string.Empty;

	private float timer = 10F;
	private float timerSetting1 = 10F;
	
	private float CheckAnswerTimer = 5F;
	private float timerSetting2 = 5F;
	
	public GUIStyle styleTimebar;
	
	int TotalQuestions = 0;	
	private int fontSize = 30;
	
	/// <summary>
	/// 0 means the current question is still open for this figure, 1 means it has been judged.
	/// </summary>
	public int AnswerCheck = 0;
	
 	void Start () {
		Gamestate = "init";
		TotalQuestions = GameObject.Find ("NetworkManager").GetComponent<Loadxml>().quizs.Count;
		
		styleTimebar.fontSize = 16;	
		styleTimebar.normal.textColor = Color.green;
		
		
	}

	
	void OnTriggerStay (Collider other) {
		
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().MenuState == 4 && AnswerCheck == 0){
			Currentquestion = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuiz;
			Answer = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().Answer;	
			// A correct contact is a collider whose object name equals the answer string;
			// non-owner copies always fall to the else branch.
			if (other.gameObject.name == Answer && networkView.isMine){
	       	score = score + 1;	
				// Marks question Currentquestion as answered correctly in mainmenu's record.
				GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerAnswerRecord[Currentquestion] = 1;
				AnswerCheck = 1;
				Scoretext = "score:" + score.ToString ();
			 	GetComponent<TextMesh>().text = Scoretext;
			
			 	// Buffered so peers joining later see the latest score text.
			 	networkView.RPC("UpdateName1",RPCMode.OthersBuffered,Scoretext);
				GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerTotalScore = score;
				
			}
			else{
				AnswerCheck = 1;
			}
		}
		
		//Player reset
		if (other.gameObject.name == "reset_plane" && networkView.isMine){
			GameObject.Find ("NetworkManager").GetComponent<mainmenu>().playerReset = true;
		}
		
		
   }
	
	void Update () {
		
		// Redrawn every frame so text received through UpdateName1 shows up.
		GetComponent<TextMesh>().text = Scoretext;

		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().Gamestate == "showQuestion"){
			AnswerCheck = GameObject.Find("NetworkManager").GetComponent<mainmenu>().AnswerCheck;
		}
		
		//reset score
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().gameReset && networkView.isMine){
			score = 0;
			Scoretext = score.ToString ();
		 	
			// AllBuffered also runs on this peer and replaces earlier buffered score texts for
			// late joiners.
			networkView.RPC("UpdateName1",RPCMode.AllBuffered,Scoretext);
			GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerTotalScore = score;
			GameObject.Find ("NetworkManager").GetComponent<mainmenu>().gameReset = false;
		}
		
	}
	
	

	[RPC]
	void UpdateName1(string scoreText)
 	{ 

		Scoretext = scoreText; 

  	} 
	
	[RPC]
	void UpdateName3(int playertype)
 	{ 
		GetComponent<Score>().Playertype = playertype;      
  	} 
	
	

	[RPC]
	void UpdateQuizState(string gamestate)
 	{ 
		Gamestate = gamestate;      
  	} 
	



}
