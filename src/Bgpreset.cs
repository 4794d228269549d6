/*
 * Each frame, reads the CurrentQuizGroup string from the mainmenu component on the object named
 * NetworkManager. It then sets this object's GUITexture image and pixel inset to the pair assigned
 * to that group. The group checks are separate ifs rather than an else chain, but their strings
 * are distinct and compared case-sensitively, so at most one matches; "Hazard" and "Hazards"
 * select different images. A group that matches no check leaves the last texture and inset in
 * place.
 */
using UnityEngine;

public class Bgpreset : MonoBehaviour {

	public Texture bg1;
	public Texture bg2;
	public Texture bg3;
	public Texture bg4;
	public Texture soundbg;
	public Texture bgWeek4;
	public Texture algae;
	public Texture ShakeoutRockOn;
	public Texture ShakeoutQuakeCatcher;
	public Texture ShakeoutPreparedness;
	public Texture ShakeoutSeismology101;
	public Texture ShakeoutHazards;
	
	/// <summary>
	/// Zero-sized defaults; as public serialized fields these are normally given their real insets
	/// in the Inspector.
	/// </summary>
	public Rect bg1preset = new Rect(0,0,0,0);
	public Rect bg2preset = new Rect(0,0,0,0);
	public Rect bg3preset = new Rect(0,0,0,0);
	public Rect bg4preset = new Rect(0,0,0,0);
	public Rect soundbgpreset = new Rect(0,0,0,0);
	public Rect bgweek4preset = new Rect(0,0,0,0);
	public Rect algaepreset = new Rect(0,0,0,0);
	/// <summary>
	/// Shared by the five groups Seismology101, RockOn, Preparedness, QuakeCatcher and Hazards: x 0
	/// and y -120 relative to the object's position, 60 pixels wide and 195.79 high.
	/// </summary>
	public Rect Shakeout = new Rect(0,-120,60,195.79f);


	// Use this for initialization
	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {
		// Seismology and Hazard share bg1, and Intro and Week3 both use bg4 with bg4preset below.
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Seismology" || GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Hazard")
		{
			guiTexture.texture = bg1;
			guiTexture.pixelInset = bg1preset;
		}

		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Intro")
		{
			guiTexture.texture = bg4;
			guiTexture.pixelInset = bg4preset;
		}

		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="IceCores")
		{
			guiTexture.texture = bg3;
			guiTexture.pixelInset = bg3preset;
		}
		
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Week3")
		{
			guiTexture.texture = bg4;
			guiTexture.pixelInset = bg4preset;
		}

		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Week4")
		{
			guiTexture.texture = bgWeek4;
			guiTexture.pixelInset = bgweek4preset;
		}


		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="sound")
		{
			guiTexture.texture = soundbg;
			guiTexture.pixelInset = soundbgpreset;
		}

		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="GRE")
		{
			guiTexture.texture = algae;
			guiTexture.pixelInset = algaepreset;
		}
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Seismology101")
		{
			guiTexture.texture = ShakeoutSeismology101;
			guiTexture.pixelInset = Shakeout;
		}

		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="RockOn")
		{
			guiTexture.texture = ShakeoutRockOn;
			guiTexture.pixelInset = Shakeout;
		}
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Preparedness")
		{
			guiTexture.texture = ShakeoutPreparedness;
			guiTexture.pixelInset = Shakeout;
		}
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="QuakeCatcher")
		{
			guiTexture.texture = ShakeoutQuakeCatcher;
			guiTexture.pixelInset = Shakeout;
		}
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup=="Hazards")
		{
			guiTexture.texture = ShakeoutHazards;
			guiTexture.pixelInset = Shakeout;
		}
	}
	
}
