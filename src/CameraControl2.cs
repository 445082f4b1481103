/*
 * Drives the endless run: this object moves right at GameConstant.speed while pooled grounds and
 * coin groups are reused ahead of the view. Start builds both pools inactive, lays the first five
 * grounds edge to edge, and starts a coin spawner that runs every five seconds. Each Update then
 * replaces at most one ground that has fallen behind the view. Start also plays or stops the main
 * camera's music according to GameManager.playMusic.
 */
using UnityEngine;

public class CameraControl2 : MonoBehaviour {
	private float screenWidth;
	private float screenHeight;
	private float speed;
	
	public GameObject[] prefabGrounds;
	/// <summary>
	/// One instance per ground prefab; an instance counts as free while inactive.
	/// </summary>
	private GameObject[] listGrounds;
	/// <summary>
	/// Ring of the five grounds in play; the slot before i is (i+4)%5, so slot 0 follows slot 4.
	/// </summary>
	public GameObject[] queueGrounds;
	
	public GameObject[] prefabCoinGroups;
	private GameObject[] listCoinGroups;
	
	// Use this for initialization
	void Start () {
		screenWidth = 2 * Camera.main.orthographicSize * Camera.main.aspect;
		screenHeight = 2 * Camera.main.orthographicSize;
		
		speed = GameConstant.speed;
		
		InitGround ();
		InitCoinGroups ();

		if (GameManager.playMusic) {
			Camera.main.GetComponent<AudioSource>().Play();
		}
		else{
			Camera.main.GetComponent<AudioSource>().Stop();
		}

	}

	void InitGround(){
		listGrounds = new GameObject[prefabGrounds.Length];
		
		Vector3 initPos = Vector3.zero;
		// Spawned instances wait at twice the screen width until they are placed.
		initPos.x = 2 * screenWidth;
		
		for (int i=0; i<prefabGrounds.Length; i++) {
			listGrounds [i] = (GameObject)Instantiate (prefabGrounds [i], initPos, Quaternion.identity);
			listGrounds [i].SetActive (false);
		}
		
		Debug.Log ("Init Ground: " + prefabGrounds.Length);
		
		queueGrounds = new GameObject[5];
		
		float deltaPreWidth = 0;
		float posPreX = -screenWidth / 2;
		
		// Uses the first five pool entries as they are, so at least five ground prefabs are
		// needed.
		for (int i=0; i<5; i++) {
			GameObject newGround = listGrounds[i];
			Vector3 groundPos = new Vector3(0,0);
			
			Vector3 groundSize = newGround.GetComponent<Renderer>().bounds.size;
			
			// The first piece has deltaPreWidth 0, so its left edge sits at -screenWidth/2. Each
			// later centre is the previous centre plus both half widths, so pieces touch, and the
			// next line aligns their bottoms with the screen bottom.
			groundPos.x = posPreX + deltaPreWidth/2 + groundSize.x/2;
			groundPos.y = -screenHeight/2 + groundSize.y/2;
			
			
			newGround.transform.position = groundPos;
			newGround.transform.rotation = transform.rotation;
			
			queueGrounds[i] = newGround;
			
			queueGrounds [i].SetActive (true);
			
			deltaPreWidth = groundSize.x;
			posPreX = groundPos.x;
		}
		
	}

	void InitCoinGroups(){
		listCoinGroups = new GameObject[prefabCoinGroups.Length];
		
		for (int i=0; i<listCoinGroups.Length; i++) {
			listCoinGroups[i] = (GameObject)Instantiate (prefabCoinGroups [i], Vector3.zero, Quaternion.identity);
			listCoinGroups [i].SetActive (false);
		}
		
		InvokeRepeating ("GeneratorCoinGroup", 1, 5);
	}
	
	void GeneratorCoinGroup(){
		int numOfEnableObj = 0;
		
		int n = listCoinGroups.Length;
		
		for (int i=0; i<n; i++) {
			if (!listCoinGroups[i].activeInHierarchy){
				numOfEnableObj++;
			}
		}

		// If every group is active, numOfEnableObj is 0, Random.Range returns 0, idx never drops
		// below 0 and nothing spawns.
		int idx = Random.Range(0, numOfEnableObj);

		// Counts down over inactive groups only; the group where idx turns negative is the
		// (idx+1)-th inactive one, so idx 1 picks the second.
		for (int i=0; i<n; i++) {
			if (!listCoinGroups[i].activeInHierarchy)
				idx--;

			if(idx < 0){
				Vector3 newCoinPos = Vector3.zero;
				// Spawns 3 units past the right screen edge at y 0.
				newCoinPos.x = Camera.main.transform.position.x + screenWidth/2 + 3;
				listCoinGroups[i].transform.position = newCoinPos;
				listCoinGroups[i].SetActive(true);
				break;
			}
		}
	}
	
	void Update () {
		// Move Forwards 
		transform.Translate (Vector3.right * speed * Time.deltaTime);
		
		//Processing Grounds
		ProcessingGrounds ();
	}
	
	GameObject createNewGround(){
		// Gives 0 to 5; the loop returns the (idx+1)-th inactive ground, or null when fewer than
		// idx+1 are inactive.
		int idx = Random.Range(0, 6);
		
		for (int i=0;i<listGrounds.Length; i++) {
			if(!listGrounds[i].activeInHierarchy)
				idx--;
			
			if(idx<0){
				return listGrounds[i];
			}
		}
		
		return null;
	}

	void ProcessingGrounds(){
		for (int i=0; i<5; i++) {
			Vector3 myGroundSize = queueGrounds[i].GetComponent<Renderer>().bounds.size;
			float myGroundWidth = myGroundSize.x;
			
			// A ground is replaced once its right edge is at or behind the left screen edge.
			if(queueGrounds[i].transform.position.x + myGroundWidth/2 <= Camera.main.transform.position.x - screenWidth/2){
				queueGrounds[i].SetActive(false);
				
				int indexPre = (i+4)%5;
				Vector3 preGroundSize = queueGrounds[indexPre].GetComponent<Renderer>().bounds.size;
				float preGroundWidth = preGroundSize.x;
				float preGroundPos = queueGrounds[indexPre].transform.position.x;
				
				//create ground
				GameObject newGround = createNewGround();
				
				queueGrounds[i] = newGround;
				
				Vector3 groundSize = newGround.GetComponent<Renderer>().bounds.size;
				
				Vector3 groundPos = new Vector3(0,0);
				// Integer Random.Range excludes its maximum, so the gap after the previous ground
				// is 3 or 4 units.
				groundPos.x = preGroundPos + preGroundWidth/2 + groundSize.x/2 + Random.Range(3, 5);
				groundPos.y = -screenHeight/2 + groundSize.y/2;
				
				newGround.transform.position = groundPos;
				newGround.transform.rotation = transform.rotation;
				
				newGround.SetActive(true);
				
				// Only one ground is replaced per frame.
				break;
			}
		}
	}

}
