/*
 * Moves a networked rigidbody figure. The owning peer drives it from keys, or also from tilt when
 * an accelerometer is present. Other peers interpolate it from the position and velocity the owner
 * streams. OnSerializeNetworkView writes position then velocity and reads them in the same order,
 * predicting where the figure will be one sync interval later; SyncedMovement lerps toward that
 * point. Update also caps upward speed and repositions the own figure on flags held by the
 * mainmenu component on "NetworkManager", clearing each flag after use.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	   
	public Transform myRotation;
	
	public float speed = 10f;
	
	
	private Vector3 syncStartPosition = Vector3.zero;
	private Vector3 syncEndPosition = Vector3.zero;
	
	/// <summary>
	/// Time of the last received packet; syncDelay is the gap between the last two packets, and
	/// syncTime is the time elapsed since the last one.
	/// </summary>
	private float lastSynchronizationTime = 0f;
	private float syncDelay = 0f;
	private float syncTime = 0f;
	
	private bool isMobile = true;
	private bool isGround = true;
	/// <summary>
	/// Latched by Space and held until the figure rises above y=7, so one press gives a full jump.
	/// </summary>
	private bool isJumping = false;

	private float damp = 0.01f;

	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		Vector3 syncPosition = Vector3.zero;
		Vector3 syncVelocity = Vector3.zero;
		
		// Read order below must match this write order, position then velocity.
		if (stream.isWriting)
		{
			syncPosition = rigidbody.position;
			stream.Serialize(ref syncPosition);
		
			syncVelocity = rigidbody.velocity;
			stream.Serialize(ref syncVelocity);
		}
		else
		{
			stream.Serialize(ref syncPosition);
			stream.Serialize(ref syncVelocity);
			
			syncTime = 0f;
			syncDelay = Time.time - lastSynchronizationTime;
			lastSynchronizationTime = Time.time;
			
			// Extrapolates one interval ahead: position (0,0,0), velocity (2,0,0) and a delay of
			// 0.1 s give an end point of (0.2,0,0).
			syncEndPosition = syncPosition + syncVelocity * syncDelay;
			// Starting from the current position keeps the remote figure from jumping back when a
			// packet arrives.
			syncStartPosition = rigidbody.position;
		}
	}
	
	void OnCollisionEnter(Collision collision){
	}
	
	void Awake(){
	    // Seeds the timer so the first syncDelay is measured from when the object woke.
	    lastSynchronizationTime = Time.time;
	    isMobile = SystemInfo.supportsAccelerometer;
	}
	
	void Update()
	{
		
				
		if(networkView.isMine){
			InputMovement ();
			InputColorChange();
		}	 
		else
			SyncedMovement();
		
		// Resets the rotation of myRotation to none every frame.
		myRotation.rotation = Quaternion.identity;
		
		//limit force feedback falling
		Vector3 velocity  = rigidbody.velocity;
		// Only upward speed is capped, at 2: a y of 5 becomes 2, while x, z and falling speed are
		// left alone.
		if (velocity.y > 2){
		 	velocity.y = 2;
			rigidbody.velocity = velocity;	
		}
		
		//reset player position if a question is wrong and question is true/false
		if (networkView.isMine && GameObject.Find ("NetworkManager").GetComponent<mainmenu>().NewTrueFalsePlayerReset && GameObject.Find ("NetworkManager").GetComponent<mainmenu>().Gamestate == "showQuestion"){
			// The move needs both a height below 3 and the "Week7" group; it places the figure at
			// a random x and z in [-5,5] at y=7.
			if (rigidbody.position.y < 3 && GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup == "Week7")
				rigidbody.MovePosition (new Vector3(Random.Range(-5f,5f), 7, Random.Range(-5f,5f)));
			// Only the own figure handles it, then clears it.
			GameObject.Find ("NetworkManager").GetComponent<mainmenu>().NewTrueFalsePlayerReset = false;
		}
	}

	void OnGUI(){
		// A reset comes from this button or from the playerReset flag that Score sets on touching
		// "reset_plane".
		if (networkView.isMine && (GUI.Button (new Rect(10,20,100,30), "Player Reset") || GameObject.Find ("NetworkManager").GetComponent<mainmenu>().playerReset)){
			// Only the own figure is reset, and it clears the shared flag.
			GameObject.Find ("NetworkManager").GetComponent<mainmenu>().playerReset = false;
			rigidbody.MovePosition (new Vector3(Random.Range(-3f,3f), 3, Random.Range(-3f,3f)));			
		}
	}
	
	void InputMovement()
	{
		if (isMobile){
			// With tilt, forward fires below .07 and backward above .48, so a tilt between the two
			// moves neither way.
			if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || -Input.acceleration.y < .07f)
				rigidbody.MovePosition(rigidbody.position + Vector3.forward * speed * Time.deltaTime);
			
			if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) || -Input.acceleration.y > .48f)
				rigidbody.MovePosition(rigidbody.position - Vector3.forward * speed * Time.deltaTime);
			
			if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) ||  Input.acceleration.x > .18f)
				rigidbody.MovePosition(rigidbody.position + Vector3.right * speed * Time.deltaTime);
			
			if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || Input.acceleration.x < -.18f)
				rigidbody.MovePosition(rigidbody.position - Vector3.right * speed * Time.deltaTime);
		}
		else{
			if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
				rigidbody.MovePosition(rigidbody.position + Vector3.forward * speed * Time.deltaTime);
			
			if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
				rigidbody.MovePosition(rigidbody.position - Vector3.forward * speed * Time.deltaTime);
			
			if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
				rigidbody.MovePosition(rigidbody.position + Vector3.right * speed * Time.deltaTime);
			
			if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
				rigidbody.MovePosition(rigidbody.position - Vector3.right * speed * Time.deltaTime);			
		}
		
		// Jumping is off in the "Week7" group; otherwise it rises at 1.5 times speed, e.g. 10 ×
		// 0.02 s × 1.5 = 0.3 units per frame.
		if (GameObject.Find ("NetworkManager").GetComponent<mainmenu>().CurrentQuizGroup != "Week7"){
			//Pressing Space Bar to jump, 
			if (Input.GetKey (KeyCode.Space) || isJumping){
				isJumping = true;
				rigidbody.MovePosition (rigidbody.position + Vector3.up*speed*Time.deltaTime*1.5f);
				if (rigidbody.position.y > 7)
					isJumping = false;
			}
		}
	
	}
	
	void SyncedMovement()
	{
		syncTime += Time.deltaTime;
		// Vector3.Lerp clamps t to [0,1], so if the next packet is late the figure waits at the
		// predicted end point.
		rigidbody.position = Vector3.Lerp(syncStartPosition, syncEndPosition, syncTime / syncDelay);
	}
	
	void InputColorChange()
	{
	}

	[RPC]
	void ChangeColorTo(Vector3 color)
	{
		renderer.material.color = new Color(color.x, color.y, color.z, 1);
		
		// Only the owner re-sends, buffered, so later joiners also get the colour and remote
		// copies don't echo it back.
		if (networkView.isMine)
			networkView.RPC("ChangeColorTo", RPCMode.OthersBuffered, color);		
	}		
}
