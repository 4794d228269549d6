/*
 * Each frame copies one of mainmenu's three current choice strings into this TextMesh, picked by
 * choiceindex.
 */
using UnityEngine;

public class displaychoice : MonoBehaviour {

   	/// <summary>
   	/// Must be "yellowchoice", "redchoice" or "greenchoice"; any other value leaves the text
   	/// unchanged.
   	/// </summary>
   	public string choiceindex = string.Empty;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (choiceindex == "yellowchoice"){
			GetComponent<TextMesh>().text = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().currentYellowChoice;
		}
		
		if (choiceindex == "redchoice"){
			GetComponent<TextMesh>().text = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().currentRedChoice;
		}
		
		if (choiceindex == "greenchoice"){
			GetComponent<TextMesh>().text = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().currentGreenChoice;
		}
	}
}
