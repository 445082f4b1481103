/*
 * Runs an endless side-scrolling level with only a bottom background strip. Start sizes the view
 * from the orthographic camera, lays two ground tiles, and creates hidden pools of items, traps,
 * enemies and coin groups, one instance per prefab. Each pool's spawner runs on an InvokeRepeating
 * timer and activates a randomly chosen inactive entry ahead of the camera. Update moves the main
 * camera right each frame and moves a ground tile to after the other tile once it has scrolled off
 * the left edge.
 */
using UnityEngine;

public class SkyMapControl : MonoBehaviour
{
	
	#region variables
	public GameObject prefabBgDown;
	public GameObject[] prefabItems;
	public GameObject[] prefabTraps;
	public GameObject[] prefabEnemy;
	public GameObject[] prefabCoinGroups;

	/// <summary>
	/// Built in Start: listDown always holds 2 tiles, and the pools match their prefab arrays in
	/// length.
	/// </summary>
	private GameObject[] listDown, listItems, listTraps, listEnemy, listCoinGroup;

	/// <summary>
	/// Read once in Start, so later changes to the camera or to GameConstant.speed are not picked
	/// up.
	/// </summary>
	private float screenWidth, screenHeight, speed;

	private Vector3 topSize, downSize, beduocSize;

	private int generateBeduoc;

	#endregion

	#region initialize

	// Use this for initialization
	void Start ()
	{
		// Width is the view height times aspect: orthographic size 5 at aspect 16/9 gives height
		// 10 and width about 17.8.
		screenWidth = 2f * Camera.main.orthographicSize * Camera.main.aspect;
		screenHeight = 2f * Camera.main.orthographicSize;
		speed = GameConstant.speed;
		// Sets downSize, which GenerateItems and GenerateEnemy use to place objects on top of the
		// ground strip.
		InitBackGround ();
		InitItems ();
		InitTraps ();
		InitEnemy ();
		InitCoinGroups ();
		if (GameManager.playMusic)
			Camera.main.GetComponent<AudioSource> ().Play ();
		else
			Camera.main.GetComponent<AudioSource> ().Stop ();
	}

	private void InitBackGround ()
	{
		listDown = new GameObject[2];
		downSize = prefabBgDown.GetComponent<Renderer> ().bounds.size;
		for (int i = 0; i < listDown.Length; i++) {
			Vector3 newPos = Vector3.zero;
			// Tile i is centred (2i+1) half-widths from the left edge: with screenWidth 20 and
			// tile width 10, the centres are -5 and 5.
			newPos.x = -screenWidth / 2f + (2 * i + 1) * downSize.x / 2f;
			newPos.y = -screenHeight / 2f + downSize.y / 2f;
			listDown [i] = Instantiate (prefabBgDown, newPos, transform.rotation) as GameObject;
		}
	}


	void InitItems ()
	{
		listItems = new GameObject[prefabItems.Length];
		for (int i = 0; i < listItems.Length; i++) {
			listItems [i] = Instantiate (prefabItems [i], Vector3.zero, transform.rotation) as GameObject;
			listItems [i].SetActive (false);
		}
		InvokeRepeating ("GenerateItems", 1, 5f);
	}

	void GenerateItems ()
	{
		//Lay so object chua dc su dung
		int itemFreeCount = 0;
		for (int i = 0; i < listItems.Length; i++)
			if (!listItems [i].activeInHierarchy)
				itemFreeCount++;

		// Draws 0 to free-1. With no free entries it returns 0, the loop finds no inactive entry,
		// and nothing spawns.
		int itemToGenerate = Random.Range (0, itemFreeCount);

		for (int i = 0; i < listItems.Length; i++) {
			if (!listItems [i].activeInHierarchy) {
				// Each free entry decrements the draw, so a draw of k picks the (k+1)th free
				// entry.
				if (--itemToGenerate < 0) {
					Vector3 newPos = Vector3.zero;
					Vector3 size = listItems [i].GetComponent<Renderer> ().bounds.size;
					newPos.x = Camera.main.transform.position.x + screenWidth  / 2f + size.x / 2f;
					// Bottom edge, plus the strip height, plus half the item's height, so the item
					// rests on the ground.
					newPos.y = -screenHeight / 2f + downSize.y + size.y / 2f;
					listItems [i].transform.position = newPos;
					listItems [i].SetActive (true);
					break;
				}
			}
		}
	}

	void InitTraps ()
	{
		listTraps = new GameObject[prefabTraps.Length];
		for (int i = 0; i < listTraps.Length; i++) {
			listTraps [i] = Instantiate (prefabTraps [i], Vector3.zero, Quaternion.identity) as GameObject;
			listTraps [i].SetActive (false);
		}
		InvokeRepeating ("GenerateTrap", 1f, 6f);
	}

	void GenerateTrap ()
	{
		//Lay so object chua dc su dung
		int itemFreeCount = 0;
		for (int i = 0; i < listTraps.Length; i++)
			if (!listTraps [i].activeInHierarchy)
				itemFreeCount++;

		int itemToGenerate = Random.Range (0, itemFreeCount);

		for (int i = 0; i < listTraps.Length; i++) {
			if (!listTraps [i].activeInHierarchy) {
				if (--itemToGenerate < 0) {
					Vector3 newPos = Vector3.zero;
					// Every trap goes a full screen width ahead of the camera centre, at the top
					// edge of the view.
					newPos.x = Camera.main.transform.position.x + screenWidth;
					newPos.y = screenHeight / 2f;
					listTraps [i].transform.position = newPos;
					listTraps [i].SetActive (true);
					break;
				}
			}
		}
	}

	void InitEnemy ()
	{
		listEnemy = new GameObject[prefabEnemy.Length];
		for (int i = 0; i < listEnemy.Length; i++) {
			listEnemy [i] = Instantiate (prefabEnemy [i], Vector3.zero, Quaternion.identity) as GameObject;
			listEnemy [i].SetActive (false);
		}
		InvokeRepeating ("GenerateEnemy", 1f, 8f);
	}

	void GenerateEnemy ()
	{

		//Lay so object chua dc su dung
		int itemFreeCount = 0;
		for (int i = 0; i < listEnemy.Length; i++)
			if (!listEnemy [i].activeInHierarchy)
				itemFreeCount++;

		int itemToGenerate = Random.Range (0, itemFreeCount);

		for (int i = 0; i < listEnemy.Length; i++) {
			if (!listEnemy [i].activeInHierarchy) {
				if (--itemToGenerate < 0) {
					Vector3 newPos = Vector3.zero;
					newPos.x = Camera.main.transform.position.x + screenWidth / 2f + 2f;
					// Enemy 2 is the exception: it appears at the camera's current x, mid-screen,
					// not past the right edge.
					if (i == 2) {
						newPos.x = Camera.main.transform.position.x;
					}
					newPos.y = -screenHeight / 2f + downSize.y;
					listEnemy [i].transform.position = newPos;
					listEnemy [i].SetActive (true);
					break;
				}
			}
		}
	}

	void InitCoinGroups ()
	{
		listCoinGroup = new GameObject[prefabCoinGroups.Length];
		for (int i = 0; i < listCoinGroup.Length; i++) {
			listCoinGroup [i] = Instantiate (prefabCoinGroups [i], Vector3.zero, Quaternion.identity) as GameObject;
			listCoinGroup [i].SetActive (false);
		}
		InvokeRepeating ("GenerateCoinGroup", 1f, 6f);
	}

	void GenerateCoinGroup ()
	{

		//Lay so object chua dc su dung
		int itemFreeCount = 0;
		for (int i = 0; i < listCoinGroup.Length; i++)
			if (!listCoinGroup [i].activeInHierarchy)
				itemFreeCount++;

		int itemToGenerate = Random.Range (0, itemFreeCount);

		for (int i = 0; i < listCoinGroup.Length; i++) {
			if (!listCoinGroup [i].activeInHierarchy) {
				if (--itemToGenerate < 0) {
					Vector3 newPos = Vector3.zero;
					newPos.x = Camera.main.transform.position.x + screenWidth;
					listCoinGroup [i].transform.position = newPos;
					listCoinGroup [i].SetActive (true);
					break;
				}
			}
		}
	}
	#endregion

	#region loops

	void Update ()
	{
		// Camera motion is the only scrolling. Scaling by deltaTime keeps the speed per second.
		Camera.main.transform.Translate (Vector3.right * speed * Time.deltaTime);
		ProcessingGrounds ();
	}

	void ProcessingGrounds ()
	{
		for (int i = 0; i < listDown.Length; i++) {
			// The tile is off screen once its right edge reaches the view's left edge.
			if (listDown [i].transform.position.x + downSize.x / 2f <= Camera.main.transform.position.x - screenWidth / 2f) {
				listDown [i].SetActive (false);
				// The other tile is the one still in view, so the tile that left is placed after
				// it.
				int idGetPos = (i + 1) % 2;
				Vector3 newPos = new Vector3 (0f, 0f);
				// One tile width past that tile's centre, minus GameConstant.bgDelta, so the two
				// tiles overlap by bgDelta.
				newPos.x = listDown [idGetPos].transform.position.x + downSize.x / 2f + downSize.x / 2f - GameConstant.bgDelta;
				newPos.y = -screenHeight / 2f + downSize.y / 2f;
				listDown [i].transform.position = newPos;
				listDown [i].transform.rotation = transform.rotation;
				listDown [i].SetActive (true);
			}
		}
	}


	#endregion
}
