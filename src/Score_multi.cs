/*
 * Judges quiz answers like Score, but every copy of the figure counts a correct contact locally.
 * Only the owner writes the answer record and the total score and broadcasts the text to all
 * peers. When mainmenu's gameReset is set, each copy zeroes its score, and the text is held at "0"
 * for as long as the score stays 0.
 */
using UnityEngine;

public class Score_multi : MonoBehaviour {
	private Font font;
	
	public int score = 0;
	public string Scoretext;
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
			// No ownership check here, so a remote copy's score also rises when it touches the
			// answer collider.
			if (other.gameObject.name == Answer){
	       	score = score + 1;	
				if (networkView.isMine){
					GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerAnswerRecord[Currentquestion] = 1;
				}
				AnswerCheck = 1;
				Scoretext = "score:" + score.ToString ();
			 	GetComponent<TextMesh>().text = Scoretext;
			
				if (networkView.isMine){
				 	networkView.RPC("UpdateName1",RPCMode.AllBuffered,Scoretext);
					GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerTotalScore = score;
				}
				
			}
			else{
				AnswerCheck = 1;
			}
		}
		
   }
	
	void Update () {		
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().Gamestate == "showQuestion"){
			AnswerCheck = GameObject.Find("NetworkManager").GetComponent<mainmenu>().AnswerCheck;
		}
		
		//reset score
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().gameReset){
			score = 0;
			Scoretext = score.ToString ();
			GetComponent<TextMesh>().text = score.ToString ();
			Debug.Log (GetComponent<TextMesh>().text);
			if (networkView.isMine){
				networkView.RPC("UpdateName1",RPCMode.AllBuffered,Scoretext);
				GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerTotalScore = score;
			}
			networkView.RPC("UpdateName1",RPCMode.AllBuffered,Scoretext);
			GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerTotalScore = score;
		}
		// Each frame while score is 0, this overrides any received text with "0".
		if (score == 0){
			GetComponent<TextMesh>().text = score.ToString ();
		}
	}
	
	

	[RPC]
	void UpdateName1(string scoreText)
 	{ 

		// Unlike Score, the received text goes straight to the TextMesh instead of being stored in
		// Scoretext.
		GetComponent<TextMesh>().text = scoreText; 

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
