/*
 * Keeps a seven-line chat log for a networked session, drawn in OnGUI. Clients send each message
 * to the server through UploadChat. The server shifts it into the log and, on every GUI pass,
 * rebroadcasts the whole log text with UpdateChat, while EnableChat carries the visibility flag to
 * every peer.
 */
using UnityEngine;

public class Chat : MonoBehaviour {

	public bool DisplayChat;
	private string inputtext=string.Empty;
	public string chatdisplay;

	public string[] chattext;
	private int chatdisplayline=7;

	public GUIStyle style1;

	// Use this for initialization
	void Start () {
		style1.fontSize = 16;
		style1.normal.textColor = Color.green;
		chattext = new string[chatdisplayline];
		for (int i=0;i<chattext.Length;++i)
		{
			chattext[i]=string.Empty;
		}
	}

	void OnGUI(){
		if(DisplayChat)
		{
			networkView.RPC("EnableChat", RPCMode.AllBuffered, true);

			if (Network.isServer)
			{
				networkView.RPC("UpdateChat", RPCMode.AllBuffered, chatdisplay);
			}

			inputtext=GUI.TextField(new Rect(750,170,150,25),inputtext, 25);
		
			GUI.Label(new Rect(720,10,240,150),chatdisplay,style1);
		
			if(GUI.Button(new Rect(905,170,50,25),"Send"))
			{
				string theinput=GameObject.Find ("NetworkManager").GetComponent<mainmenu>().PlayerSaveName+": "+inputtext;
			
				if (Network.isClient)
				{
					networkView.RPC("UploadChat", RPCMode.Server, theinput);
				}else
				{
					// Shifts each line one slot toward index 0, dropping the oldest, puts the new
					// message last, and rebuilds chatdisplay in the same pass; with seven slots
					// and one message, chatdisplay is six newlines, then the message and a
					// newline.
					for (int i=0;i<chattext.Length;++i)
					{
						if (i==chattext.Length-1)
						{
							chattext[i]=theinput;
						}else
						{
							chattext[i]=chattext[i+1];
						}
						if (i==0)
						{
							chatdisplay=chattext[i]+"\n";
						}else
						{
							chatdisplay=chatdisplay+chattext[i]+"\n";
						}
					}
				}
	
				// Clears inputtext after sending by assigning the returned empty text.
				inputtext=GUI.TextField(new Rect(810,150,110,25),string.Empty, 25);
			}
		}
	}
	[RPC]
	void UploadChat(string text)
	{
		// Same shift-and-rebuild as the server branch in OnGUI, run on the server when a client's
		// message arrives.
		for (int i=0;i<chattext.Length;++i)
		{
			if (i==chattext.Length-1)
			{
				chattext[i]=text;
			}else
			{
				chattext[i]=chattext[i+1];
			}
			if (i==0)
			{
				chatdisplay=chattext[i]+"\n";
			}else
			{
				chatdisplay=chatdisplay+chattext[i]+"\n";
			}
		}
		Debug.Log (text);
	}

	[RPC]
	void UpdateChat(string text)
	{
		chatdisplay = text;
	}

	[RPC]
	void EnableChat(bool display)
	{
		DisplayChat = display;
	}

	}
