/*
 * Picks a figure's texture from a character index. The owning peer reads its saved choice from
 * mainmenu and sends it in a buffered RPC to all peers, including itself and anyone joining later.
 * Every copy takes the six textures from mainmenu, and Update applies the one that matches
 * CharacterID each frame.
 */
using UnityEngine;

public class Playerchar : MonoBehaviour {

	
	public Texture Character1;
	public Texture Character2;
	public Texture Character3;
	public Texture Character4;
	public Texture Character5;
	public Texture Character6;

	
	public int CharacterID;
	private bool playerCharUpdated = false;

		
	public GUIStyle style1;
	
	void Start () {			
		if (networkView.isMine){
			int tempChar = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerSaveChar;
    		GetComponent<Playerchar>().CharacterID = tempChar;			
			// AllBuffered runs UpdateChar here too and replays it for peers that connect later.
			networkView.RPC("UpdateChar",RPCMode.AllBuffered,tempChar);
		}
		
		// Read on every peer, not only the owner, since remote copies must draw the same texture.
		Character1 = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PublicCharacter1;
		Character2 = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PublicCharacter2;
		Character3 = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PublicCharacter3;
		Character4 = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PublicCharacter4;
		Character5 = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PublicCharacter5;
		Character6 = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PublicCharacter6;

	}
	
	// Update is called once per frame
	void Update () {
		
		
		// IDs outside 0–5 match no branch and leave the current texture in place.
		if (playerCharUpdated == false){
			if (CharacterID == 0)
				GetComponent<Renderer>().material.mainTexture = Character1;
			if (CharacterID == 1)
				GetComponent<Renderer>().material.mainTexture = Character2;
			if (CharacterID == 2)
				GetComponent<Renderer>().material.mainTexture = Character3;
			if (CharacterID == 3)
				GetComponent<Renderer>().material.mainTexture = Character4;
			if (CharacterID == 4)
				GetComponent<Renderer>().material.mainTexture = Character5;
			if (CharacterID == 5)
				GetComponent<Renderer>().material.mainTexture = Character6;			
		}
	}

	[RPC]
	void UpdateChar(int characterID)
 	{ 
		GetComponent<Playerchar>().CharacterID = characterID;      
  	} 
	


}
