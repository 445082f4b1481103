/*
 * Builds an endless side-scrolling level. Start measures the orthographic camera view in world
 * units, lays background tiles along the top and bottom edges, and creates a hidden pool of
 * objects per kind, one instance per prefab. Each pool gets its own spawner on an InvokeRepeating
 * timer, which activates an inactive entry just beyond the right edge of the view. Update moves
 * the main camera right each frame and moves background tiles that have scrolled off the left edge
 * to the end of their row. No objects are created after Start; spawned entries become reusable
 * only once something deactivates them.
 */
using UnityEngine;

public class MapControl : MonoBehaviour
{
	
	#region variables
	// 0 - Bgtop
	// 1 - Bg down
	// 2 - be  0
	// 3 - item
	// 4 - traps
	// 5 - enemy
	// 6 - tien
	public GameObject prefabBgTop;
	public GameObject prefabBgDown;
	/// <summary>
	/// Each array yields one pooled instance per prefab, so its length is that pool's size;
	/// prefabBeDuoc needs at least one entry because InitBeDuoc reads element 0.
	/// </summary>
	public GameObject[] prefabBeDuoc;
	public GameObject[] prefabItems;
	public GameObject[] prefabTraps;
	public GameObject[] prefabEnemy;
	public GameObject[] prefabCoinGroups;

	/// <summary>
	/// Filled in Start: listTop always holds 4 tiles and listDown 2, and the other pools match
	/// their prefab arrays in length.
	/// </summary>
	private GameObject[] listTop, listDown, listBeDuoc, listItems, listTraps, listEnemy, listCoinGroup;

	/// <summary>
	/// Camera view size in world units and scroll speed per second, all read once in Start, so
	/// later changes to the camera or to GameConstant.speed are not picked up.
	/// </summary>
	private float screenWidth, screenHeight, speed;

	private Vector3 topSize, downSize, beduocSize;

	/// <summary>
	/// Counter behind the round-robin choice in GenerateBeDuoc; it grows on every call, whether or
	/// not anything spawns.
	/// </summary>
	private int generateBeduoc;

	#endregion

	#region initialize

	// Use this for initialization
	void Start ()
	{
		// Orthographic size is half the view height and width is height times aspect: size 5 at
		// aspect 16/9 gives height 10 and width about 17.8.
		screenWidth = 2f * Camera.main.orthographicSize * Camera.main.aspect;
		screenHeight = 2f * Camera.main.orthographicSize;
		speed = GameConstant.speed;
		// InitBackGround must run first because it sets downSize, which the item and enemy
		// spawners use to place objects on top of the bottom strip.
		InitBackGround ();
		InitBeDuoc ();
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
		listTop = new GameObject[4];
		listDown = new GameObject[2];
		topSize = prefabBgTop.GetComponent<Renderer> ().bounds.size;
		downSize = prefabBgDown.GetComponent<Renderer> ().bounds.size;
		for (int i = 0; i < listTop.Length; i++) {
			Vector3 newPos = Vector3.zero;
			// Tiles sit edge to edge from the left edge, with tile i centred (2i+1) half-widths
			// in: with screenWidth 20 and tile width 10, the four centres are -5, 5, 15 and 25.
			newPos.x = -screenWidth / 2f + (2 * i + 1) * topSize.x / 2f;
			// Aligns the tile's top with the top of the view.
			newPos.y = screenHeight / 2f - topSize.y / 2f;
			listTop [i] = Instantiate (prefabBgTop, newPos, transform.rotation) as GameObject;
		}
		for (int i = 0; i < listDown.Length; i++) {
			Vector3 newPos = Vector3.zero;
			newPos.x = -screenWidth / 2f + (2 * i + 1) * downSize.x / 2f;
			// Aligns the tile's bottom with the bottom of the view.
			newPos.y = -screenHeight / 2f + downSize.y / 2f;
			listDown [i] = Instantiate (prefabBgDown, newPos, transform.rotation) as GameObject;
		}
	}

	//Execute only one time
	private void InitBeDuoc ()
	{
		listBeDuoc = new GameObject[prefabBeDuoc.Length];
		for (int i = 0; i < listBeDuoc.Length; i++) {
			listBeDuoc [i] = Instantiate (prefabBeDuoc [i], Vector3.zero, transform.rotation) as GameObject;
			listBeDuoc [i].SetActive (false);
		}
		// The first instance's size is used to place every entry of this pool.
		beduocSize = listBeDuoc [0].GetComponent<Renderer> ().bounds.size;
		// Tao be duoc
		InvokeRepeating ("GenerateBeDuoc", 1f, 3f);
	}

	void GenerateBeDuoc ()
	{
		// Steps through the pool in order: with 3 entries, calls 0, 1, 2 and 3 pick entries 0, 1,
		// 2 and 0. If the picked entry is still active, this call spawns nothing.
		int idItem = generateBeduoc % listBeDuoc.Length;
		// Nếu đang hoạt động -> tạo be khác
		if (!listBeDuoc [idItem].activeInHierarchy) {
			Vector3 newPos = Vector3.zero;
			// Half its width past the right edge of the view, so it enters from off screen as the
			// camera advances.
			newPos.x = Camera.main.transform.position.x + screenWidth / 2f + beduocSize.x / 2f;
			newPos.y = beduocSize.y;
			listBeDuoc [idItem].transform.position = newPos;
			listBeDuoc [idItem].SetActive (true);
		}
		generateBeduoc++;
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
		// Counts the free entries so that one can be drawn at random.
		for (int i = 0; i < listItems.Length; i++)
			if (!listItems [i].activeInHierarchy)
				itemFreeCount++;

		// The integer Random.Range excludes its maximum and gives 0 to free-1. With no free
		// entries it returns 0, the loop below finds no inactive entry, and nothing spawns.
		int itemToGenerate = Random.Range (0, itemFreeCount);

		for (int i = 0; i < listItems.Length; i++) {
			if (!listItems [i].activeInHierarchy) {
				// Each free entry decrements the draw, so a draw of k selects the (k+1)th free
				// entry: k=1 skips the first free entry and takes the second.
				if (--itemToGenerate < 0) {
					Vector3 newPos = Vector3.zero;
					Vector3 size = listItems [i].GetComponent<Renderer> ().bounds.size;
					newPos.x = Camera.main.transform.position.x + screenWidth  / 2f + size.x / 2f;
					// Rests on the bottom strip: the view's bottom edge, plus the strip height,
					// plus half the item's height.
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
					// Trap 0 goes a full screen width ahead of the camera centre at y 0 with a
					// random z rotation of 0 to 359 degrees. Every other trap goes at the right
					// edge, at the top of the view.
					if (i != 0) {
						newPos.x = Camera.main.transform.position.x + screenWidth / 2f;
						newPos.y = screenHeight / 2f;
					} else {
						newPos.x = Camera.main.transform.position.x + screenWidth;
						Vector3 rotation = Vector3.zero;
						rotation.z = Random.Range (0, 360);
						listTraps [i].transform.localEulerAngles = rotation;
					}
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
					// Two units past the right edge, with the enemy's pivot on the top of the
					// bottom strip and no half-height offset.
					newPos.x = Camera.main.transform.position.x + screenWidth / 2f + 2f;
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
					// A full screen width ahead of the camera centre, at y 0.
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
		// Only the camera moves, so scrolling comes from it passing the static world. Scaling by
		// deltaTime makes the speed per second, not per frame.
		Camera.main.transform.Translate (Vector3.right * speed * Time.deltaTime);
		ProcessingGrounds ();
	}

	void ProcessingGrounds ()
	{
		for (int i = 0; i < listTop.Length; i++) {
			// A tile has fully left the view once its right edge is at or left of the view's left
			// edge.
			if (listTop [i].transform.position.x + topSize.x / 2f <= Camera.main.transform.position.x - screenWidth / 2f) {
				listTop [i].SetActive (false);
				// (i+3)%4 is the previous index in the cycle. Tiles start in index order from left
				// to right and leave in that order, so the previous tile is the rightmost one:
				// tile 0 follows tile 3, and tile 1 then follows tile 0.
				int idGetPos = (i + 3) % 4;
				Vector3 newPos = new Vector3 (0f, 0f);
				// One tile width after that tile's centre, minus GameConstant.bgDelta, so
				// neighbouring tiles overlap by bgDelta.
				newPos.x = listTop [idGetPos].transform.position.x + topSize.x / 2f + topSize.x / 2f - GameConstant.bgDelta;
				newPos.y = screenHeight / 2f - topSize.y / 2f;
				listTop [i].transform.position = newPos;
				listTop [i].transform.rotation = transform.rotation;
				listTop [i].SetActive (true);
			}
		}
		for (int i = 0; i < listDown.Length; i++) {
			if (listDown [i].transform.position.x + downSize.x / 2f <= Camera.main.transform.position.x - screenWidth / 2f) {
				listDown [i].SetActive (false);
				// With two tiles, the other one is always the tile to attach after.
				int idGetPos = (i + 1) % 2;
				Vector3 newPos = new Vector3 (0f, 0f);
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
