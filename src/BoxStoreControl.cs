/*
 * Drives the coin store box. It slides down from above the view, sends each of four store buttons
 * to a Soomla purchase of a fixed coin pack, and its back button returns to whichever box opened
 * it. typeBoxPrevious is set by the opener, copied to child store controls in Start, and read by
 * ButtonBackProcesssing.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class BoxStoreControl : MonoBehaviour {
	//variable for moving 
	private float screenHeight;
	private float speed;
	private float anchorY;
	
	public int typeBoxPrevious;
	
	/// <summary>
	/// Starts one box height above screenHeight / 2 at the camera's x and rests half a height below
	/// that line; Update moves it down 0.3 units per frame until it reaches anchorY.
	/// </summary>
	void OnEnable(){
		screenHeight = 2f * Camera.main.orthographicSize;
		Vector3 pos = Vector3.zero;
		var size = GetComponent<Renderer>().bounds.size;
		pos.x = Camera.main.transform.position.x;
		pos.y  = screenHeight / 2f  + size.y;
		transform.position = pos;
		transform.rotation = transform.rotation;
		
		//set up move
		speed = 30f;
		anchorY = screenHeight / 2f - size.y /2f;
	}
	
	void Start () {
		//set value boxPrevious for child of this box
		Transform[] trans = gameObject.transform.GetComponentsInChildren<Transform>();
	
		for(int i = 0; i < trans.Length; ++i){
			BoxStoreControl childObj = trans[i].GetComponent<BoxStoreControl>();
			if(childObj != null){
				childObj.typeBoxPrevious = this.typeBoxPrevious;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Move box
		Vector3 pos = transform.position;
		
		if(pos.y > anchorY){
			transform.Translate(Vector3.down * speed * 0.01f);
		}else if(pos.y < anchorY){
			pos.y = anchorY;
			transform.position = pos;
		}
	}

	public void ButtonStore0Processing(){
		VirtualCurrencyPack coinPack = InAppItem.ITEM_1;
		// Any exception from the purchase call is only logged, so a failed purchase leaves the
		// store box open and unchanged.
		try{
			StoreInventory.BuyItem(coinPack.ItemId);
		}catch(System.Exception e){
			Debug.Log("SOOMLA DEBUG:" + e.ToString());
		}
	}

	public void ButtonStore1Processing(){
		VirtualCurrencyPack coinPack = InAppItem.ITEM_2;
		try{
			StoreInventory.BuyItem(coinPack.ItemId);
		}catch(System.Exception e){
			Debug.Log("SOOMLA DEBUG:" + e.ToString());
		}
	}

	public void ButtonStore2Processing(){
		VirtualCurrencyPack coinPack = InAppItem.ITEM_3;
		try{
			StoreInventory.BuyItem(coinPack.ItemId);
		}catch(System.Exception e){
			Debug.Log("SOOMLA DEBUG:" + e.ToString());
		}
	}

	public void ButtonStore3Processing(){
		VirtualCurrencyPack coinPack = InAppItem.ITEM_4;
		try{
			StoreInventory.BuyItem(coinPack.ItemId);
		}catch(System.Exception e){
			Debug.Log("SOOMLA DEBUG:" + e.ToString());
		}
	}

	public void ButtonBackProcesssing(){
		// If the save-me box opened the store, that box is reopened. If the power-up panel opened
		// it, the panel is reopened and marked as having no previous box. Any other value just
		// hides the store.
		if(typeBoxPrevious == GameConstant.preIsBoxSaveMe){
			Camera.main.GetComponent<BoxController>().getBoxSaveMe();
		}else if(typeBoxPrevious == GameConstant.preIsBoxPowerUp){
			GameObject boxPower = Camera.main.GetComponent<BoxController>().getBoxPowerUp();
			boxPower.GetComponent<BoxPowerUpControl>().typeBoxPrevious = 
				GameConstant.notPreviousBox;
		}
		BoxController.DisableBoxObject(gameObject);
	}
}
