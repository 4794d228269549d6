/*
 * Runs the start-up menu for hosting or joining a game over Unity's legacy networking, then a
 * screen for picking a name and one of two character textures. menuState drives the flow: 0 shows
 * the host and join buttons, 1 is the host's pick screen and 2 is the joining client's. Host lists
 * are requested from the master server, and the result is taken either by polling in Update or in
 * OnMasterServerEvent. Once the server starts or the client connects, Unity callbacks spawn a
 * networked player prefab. The chosen name and character are set locally and sent to the other
 * peers through the two RPC methods.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour {
	
	/// <summary>
	/// Game type used both to register a host and to request the host list, so clients only see
	/// hosts registered under the same value.
	/// </summary>
	private const string typeName = "RevelleGameName";
    private const string gameName = "Obdaria";
	
	private bool isRefreshingHostList = false;
	private HostData[] hostList;
	
	public GameObject playerPrefab;

	
	public string Username1;
	
	public GUIStyle style1;
	
	public Texture Character1;
	public Texture Character1select;
	public Texture Character2;
	public Texture Character2select;
	
	/// <summary>
	/// Textures currently drawn on the two character buttons; a click swaps in the select texture
	/// for the picked one and the plain one for the other.
	/// </summary>
	private Texture Char1;
	private Texture Char2;	
	public int CharacterID;
			
	private int hostID;
	
	/// <summary>
	/// 0 = start-up menu, 1 = hosting, 2 = joined.
	/// </summary>
	private int menuState = 0;
	
	void Start()
	{
		style1.fontSize = 20;
		style1.normal.textColor = Color.black;
		
		Char1 = Character1;
		Char2= Character2;
	}

	
	void OnGUI()
	{
		//Start up menu: create game or join game
		if (menuState == 0 && Network.isClient == false && Network.isServer == false){
		
			if (GUI.Button (new Rect (100, 100, 250, 100), "Start Server")){
				menuState = 1;
				StartServer();
			}
			 
			if (GUI.Button (new Rect (100, 250, 250, 100), "Refresh Hosts")){
				RefreshHostList();
			}
	
			if (hostList != null){
				for (int i = 0; i < hostList.Length; i++) {
					// Host buttons stack 110 pixels apart: host 0 at y=100, host 2 at y=320.
					if (GUI.Button (new Rect (400, 100 + (110 * i), 300,100), hostList[i].gameName)){
						JoinServer(hostList[i]);
						hostID = i;
						menuState = 2;
						
					}
				}
			}
		}
		
		

		// Character selection for each player
		if (menuState == 1 || menuState == 2){		
			
			// Player name
			GUI.Label(new Rect(250,20,100,150),"Your Name",style1);
			Username1 = GUI.TextField(new Rect(250,40,110,25),Username1,25); 
			
			GUI.Label(new Rect(250,70,70,150),"Your Character",style1);			
			if (GUI.Button (new Rect (250, 100, 80,100), Char1)){
				Char1 = Character1select;
				Char2 = Character2;
				CharacterID = 0;
			}
			if (GUI.Button (new Rect (350, 100, 80,100), Char2)){
				Char1 = Character1;
				Char2 = Character2select;
				CharacterID = 1;
			}
			
       		// Select character then click start game
			if (menuState == 1){				
				if (GUI.Button (new Rect (250, 220, 100,25),"Start Game")){
					// The name is set on this peer's "label" first, then sent to the others,
					// because RPCMode.Others skips the sender.
					GameObject.Find ("label").GetComponent<TextMesh> ().text = Username1;
					networkView.RPC("UpdatePlayerName",RPCMode.Others,Username1);
					GameObject.Find ("Plane").GetComponent<Playerchar> ().CharacterID = CharacterID;
					networkView.RPC("UpdatePlayerChar",RPCMode.Others,CharacterID);					
				}		
			}
			
			// Select character then click ready
			// Second player can not start the game, first player starts when second player is ready
			if (menuState == 2){
				if (GUI.Button (new Rect (250, 220, 100,25), "Ready")){
					GameObject.Find ("label").GetComponent<TextMesh> ().text = Username1;
					networkView.RPC("UpdatePlayerName",RPCMode.Others,Username1);
					GameObject.Find ("Plane").GetComponent<Playerchar> ().CharacterID = CharacterID;
					networkView.RPC("UpdatePlayerChar",RPCMode.Others,CharacterID);

				}
			}
		}

	}
	
	private void StartServer()
    {
        // Accepts up to 5 connections on port 25000, using NAT punch-through when the machine has
        // no public address.
        Network.InitializeServer(5, 25000, !Network.HavePublicAddress());
        MasterServer.RegisterHost(typeName, gameName);
    }

    /// <summary>
    /// Unity calls this on the host once InitializeServer succeeds.
    /// </summary>
    void OnServerInitialized()
    {
        SpawnPlayer();
    }
	
	// Update is called once per frame
	void Update () {
		// Takes the list once at least one host comes back; an empty answer ends the refresh in
		// OnMasterServerEvent, so Refresh Hosts can ask again.
		if (isRefreshingHostList && MasterServer.PollHostList().Length > 0){
			isRefreshingHostList = false;
            hostList = MasterServer.PollHostList();

		}
	}
	
	void OnMasterServerEvent(MasterServerEvent msEvent)
	{
		if (msEvent == MasterServerEvent.HostListReceived){
			isRefreshingHostList = false;
			hostList = MasterServer.PollHostList();
		}
	}
	
	private void RefreshHostList()
    {
        // Keeps a second request from being sent while one is still pending.
        if (!isRefreshingHostList)
        {
            isRefreshingHostList = true;
            MasterServer.RequestHostList(typeName);
        }
    }
	
	private void JoinServer(HostData hostData)
    {
        Network.Connect(hostData);
    }
	
	
	/// <summary>
	/// Unity calls this on the client once Connect succeeds.
	/// </summary>
	void OnConnectedToServer()
    {
        SpawnPlayer();
    }
	
	 private void SpawnPlayer()
    {
        // Network.Instantiate creates the prefab on every connected peer in group 0, owned by the
        // caller.
        Network.Instantiate(playerPrefab, new Vector3(0f, 0.46f, 0f), Quaternion.identity, 0);
    }
	

	
	[RPC]
	void UpdatePlayerName(string playerName)
 	{ 
		GameObject.Find ("label").GetComponent<TextMesh> ().text = playerName;
  	} 
	
	[RPC]
	void UpdatePlayerChar(int characterID)
 	{ 
		GameObject.Find ("Plane").GetComponent<Playerchar> ().CharacterID = characterID;
  	} 
	
}
