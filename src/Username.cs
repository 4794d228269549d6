/*
 * The owner shows its saved name from mainmenu and sends it in a buffered RPC, so every copy,
 * including those on later joiners, shows the same name.
 */
using UnityEngine;

public class Username : MonoBehaviour {
	
	public string Username1;
	
	// Use this for initialization
	void Start () {			
		if (networkView.isMine){
			string tempName = GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerSaveName;
    		GetComponent<TextMesh>().text = tempName;			
			networkView.RPC("UpdateName1",RPCMode.AllBuffered,tempName);
		}
	}
	

	void OnGUI(){

	}

	[RPC]
	void UpdateName1(string playerName)
 	{ 
		GetComponent<TextMesh>().text = playerName;      
  	} 
	


}
