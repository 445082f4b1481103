/*
 * Drives a power-up upgrade panel that slides down from above the view. It shows each of six hero
 * upgrades with its next level and coin price, and spends the hero's coins to raise a level. The
 * same script also sits on the panel's store and back buttons; boxId picks the role, and only the
 * panel role runs the placement, price setup and purchase code. Start builds the price table and
 * fills the labels first, because the purchase handlers read canvas, costLevel and the cached
 * costs. Each purchase writes the new coin total and level straight back into the hero component,
 * and running short of coins swaps this panel for the not-enough-coins box.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxPowerUpControl : MonoBehaviour {
	/// <summary>
	/// Role of the object carrying this script: the sliding panel itself, or one of its store and
	/// back buttons, which are handled through mouse events.
	/// </summary>
	public enum BoxItem{
		boxPowerUp,
		buttonStore,
		buttonBack
	}
	
	//variable for moving 
	private float screenHeight;
	private float speed;
	/// <summary>
	/// World y where the sliding panel stops; set in OnEnable and used by Update.
	/// </summary>
	private float anchorY;

	//variable for set up information
	private int[]   costLevel;
	/// <summary>
	/// Coin balance cached from the hero by FillTotalCoins; purchases check and subtract against
	/// this copy, then write it back to the hero.
	/// </summary>
	private int 	totalCoins;
	/// <summary>
	/// Price of the next health level, taken from costLevel; it becomes 1000000 once the upgrade is
	/// maxed, and the other five cost fields follow the same rule.
	/// </summary>
	private int		healthCost;
	private int 	bulletCost;
	private int 	magnetCost;
	private int 	shieldCost;
	private int 	killTimeCost;
	private int 	hugeCost;
	//Child item of Box
	private HeroControl heroScript;
	/// <summary>
	/// Child named Canvas that holds the labels and buttons; found once in FillHeroInformation and
	/// reused by every purchase handler.
	/// </summary>
	private Transform	canvas;
	private Text 		txtTotalCoins;

	public BoxItem  boxId;
	/// <summary>
	/// Which box opened this one, as a GameConstant value; the panel copies it into its button
	/// children in Start, and the back button overwrites its own copy on release.
	/// </summary>
	public int typeBoxPrevious;

	// Use this for initialization
	void OnEnable(){
		// Only the panel role is repositioned; button children keep their place under the parent.
		if(boxId == BoxItem.boxPowerUp){
			screenHeight = 2f * Camera.main.orthographicSize;
			Vector3 pos = Vector3.zero;
			var size = GetComponent<Renderer>().bounds.size;
			pos.x = Camera.main.transform.position.x;
			// Starts the panel one full box height above screenHeight / 2, so it begins out of
			// view and slides down. Example: orthographicSize 5 gives screenHeight 10, and a box 4
			// high starts at y = 9.
			pos.y  = screenHeight / 2f  + size.y;
			transform.position = pos;
			transform.rotation = transform.rotation;
			
			//set up move
			speed = 30f;
			// Resting y is half a box height under that same line: in the example above anchorY =
			// 5 - 2 = 3, a 6-unit drop.
			anchorY = screenHeight / 2f - size.y /2f;
		}
	}

	void Start () {
		if(boxId == BoxItem.boxPowerUp){
			// Price table indexed by the level being bought, 1 to 5; index 0 stays 0 and is not
			// read while hero levels are 0 or more.
			costLevel = new int[6];
			costLevel[1] = 500;
			costLevel[2] = 1500;
			costLevel[3] = 3000;
			costLevel[4] = 6000;
			costLevel[5] = 10000;

			// GetComponentsInChildren includes this object itself, so the panel also assigns its
			// own value back; button children receive the panel's value.
			Transform[] trans = gameObject.transform.GetComponentsInChildren<Transform>();
			//set value boxPrevious for child of this box
			for(int i = 0; i < trans.Length; ++i){
				BoxPowerUpControl childObj = trans[i].GetComponent<BoxPowerUpControl>();
				if(childObj != null){
					childObj.typeBoxPrevious = this.typeBoxPrevious;
				}
			}
			// Must run after costLevel is filled, since it indexes that table.
			FillHeroInformation();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(boxId == BoxItem.boxPowerUp){
			//Move box
			Vector3 pos = transform.position;
			
			// Moves 30 * 0.01 = 0.3 units down each frame, a fixed step per frame rather than per
			// second; from y = 9 to anchorY = 3 that takes about 20 frames. When a step lands
			// below anchorY, the next frame snaps it back to exactly anchorY.
			if(pos.y > anchorY){
				transform.Translate(Vector3.down * speed * 0.01f);
			}else if(pos.y < anchorY){
				pos.y = anchorY;
				transform.position = pos;
			}
		}
	}
	
	private void FillHeroInformation(){
		// Reads the hero's levels and coins through the static heroInstall object; the six blocks
		// below repeat the same steps for each upgrade.
		heroScript = HeroControl.heroInstall.GetComponent<HeroControl>();
		canvas = gameObject.transform.FindChild("Canvas");

		int level;


		/*FILL INFOR FOR HEALTH*/
		level = heroScript.healthLevel + 1;
		Text txtlevel = FindChild("txtHealthLevel",canvas);
		Text txtcost  = FindChild("txtHealthCost",canvas);
		// Once maxed, the cost becomes 1000000 and the Button component is disabled so it stops
		// responding to clicks.
		if(level >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			healthCost = 1000000;
			Button btn = FindButtonChild("btnHealth",canvas);
			btn.enabled = false;
		}else{
			// Texts are built by string concatenation, e.g. level 3 gives "3/5" and a cost of
			// "3000".
			txtlevel.text = string.Empty + level + "/5";
			txtcost.text = string.Empty + costLevel[level];
			healthCost = costLevel[level];
		}

		/*FILL INFOR FOR BULLET*/
		level = heroScript.bulletLevel + 1;
		txtlevel = FindChild("txtBulletLevel",canvas);
		txtcost  = FindChild("txtBulletCost",canvas);

		if(level >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			bulletCost = 1000000;
			Button bt = FindButtonChild("btnBullet",canvas);
			bt.enabled = false;
		}else{
			txtlevel.text = string.Empty + level + "/5";
			txtcost.text = string.Empty + costLevel[level];
			bulletCost = costLevel[level];
		}

		/*FILL INFOR FOR MAGNET*/
		level = heroScript.magnetLevel + 1;
		txtlevel = FindChild("txtMagnetLevel",canvas);
		txtcost  = FindChild("txtMagnetCost",canvas);
		if(level >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			magnetCost = 1000000;
			Button bt = FindButtonChild("btnMagnet",canvas);
			bt.enabled = false;
		}else{
			txtlevel.text = string.Empty + level + "/5";
			txtcost.text = string.Empty + costLevel[level];
			magnetCost = costLevel[level];
		}

		/*FILL INFOR FOR SHIELD*/
		level = heroScript.shieldLevel + 1;
		txtlevel = FindChild("txtShieldLevel",canvas);
		txtcost  = FindChild("txtShieldCost",canvas);
		if(level >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			shieldCost = 1000000;
			Button bt = FindButtonChild("btnShield",canvas);
			bt.enabled = false;
		}else{
			txtlevel.text = string.Empty + level + "/5";
			txtcost.text = string.Empty + costLevel[level];
			shieldCost = costLevel[level];
		}

		/*FILL INFOR FOR KILLTIME*/
		level = heroScript.killTimeLevel + 1;
		txtlevel = FindChild("txtKillTimeLevel",canvas);
		txtcost = FindChild("txtKillTimeCost",canvas);
		if(level >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			killTimeCost = 1000000;
			Button bt = FindButtonChild("btnKillTime",canvas);
			bt.enabled = false;
		}else{
			txtlevel.text = string.Empty + level + "/5";
			txtcost.text = string.Empty + costLevel[level];
			killTimeCost = costLevel[level];
		}

		/*FILL INFOR FOR HUGE*/
		level = heroScript.hugeLevel + 1;
		txtlevel = FindChild("txtHugeLevel",canvas);
		txtcost = FindChild("txtHugeCost",canvas);
		if(level >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			hugeCost = 1000000;
			Button bt = FindButtonChild("btnHuge",canvas);
			bt.enabled = false;
		}else{
			txtlevel.text = string.Empty + level + "/5";
			txtcost.text = string.Empty + costLevel[level];
			hugeCost = costLevel[level];
		}

		//total coins
		txtTotalCoins = FindChild("txtTotalCoins",canvas);
		// Loads the coin label and balance last, after all prices are set.
		FillTotalCoins();
	}

	/// <summary>
	/// Returns the first Text under canvas whose object name matches exactly, or null when none
	/// does; this GetComponentsInChildren overload skips inactive children.
	/// </summary>
	private Text FindChild(string childName, Transform canvas){
		Text[] txts = canvas.GetComponentsInChildren<Text>();
		for(int i = 0; i < txts.Length; ++i){
			if(childName.Equals(txts[i].name)){
				return txts[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Same name lookup as FindChild, for Button components; callers use the result without a null
	/// check, so the named button must exist.
	/// </summary>
	private Button FindButtonChild(string childName, Transform canvas){
		Button[] buttons = canvas.GetComponentsInChildren<Button>();
		for(int i = 0; i < buttons.Length; ++i){
			if(childName.Equals(buttons[i].name)){
				return buttons[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Refreshes both the coin label and the cached totalCoins from the hero, so the shown and
	/// cached balances are equal after each purchase.
	/// </summary>
	private void FillTotalCoins(){
		txtTotalCoins.text = string.Empty + heroScript.totalCoins;
		this.totalCoins = heroScript.totalCoins;
	}

	/// <summary>
	/// Buys the next health level. It relies on canvas, costLevel and healthCost filled in Start,
	/// so it only works on the panel role.
	/// </summary>
	public void ButtonHealthClick(){
		//check if total coins large than health cost
		if(totalCoins < healthCost){
			//call notEnough box
			GameObject boxNotEnoguh = Camera.main.GetComponent<BoxController>().getBoxNotEnoughCoin();
			// Tells the not-enough-coins box it was opened from this panel; this panel is then
			// disabled through BoxController and destroyed, and the handler returns without
			// touching coins or levels.
			boxNotEnoguh.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious = GameConstant.preIsBoxPowerUp;
			//not enough money, return
			BoxController.DisableBoxObject(gameObject);
			Destroy(gameObject);
			return;
		}

		// Equal coins pass the check: with 3000 coins and healthCost 3000 the balance drops to 0.
		// The new balance goes to the hero before the level changes.
		totalCoins -= healthCost;
		heroScript.totalCoins = totalCoins;

		// After the hero's level is raised, healthLevel holds the next level to offer. Buying
		// level 3 from level 2 leaves the hero at 3 and offers level 4 for costLevel[4] = 6000.
		heroScript.healthLevel += 1;
		int healthLevel = heroScript.healthLevel + 1;

		Text txtlevel = FindChild("txtHealthLevel",canvas);
		Text txtcost  = FindChild("txtHealthCost",canvas);
		// Buying level 5 makes this 6, which shows MAX and disables the button, matching
		// FillHeroInformation.
		if(healthLevel >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			healthCost = 1000000;
			Button btn = FindButtonChild("btnHealth",canvas);
			btn.enabled = false;
		}else{
			txtlevel.text = string.Empty + healthLevel + "/5";
			txtcost.text = string.Empty + costLevel[healthLevel];
			healthCost = costLevel[healthLevel];
		}
		// Re-reads the balance the hero now holds to update the label.
		FillTotalCoins();
	}

	/// <summary>
	/// Same steps as ButtonHealthClick, applied to bulletLevel and bulletCost.
	/// </summary>
	public void ButtonBulletClick(){
		//check if total coins large than bullet cost
		if(totalCoins < bulletCost){
			//call notEnough box
			GameObject boxNotEnoguh = Camera.main.GetComponent<BoxController>().getBoxNotEnoughCoin();
			boxNotEnoguh.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious = GameConstant.preIsBoxPowerUp;
			//not enough money, return
			BoxController.DisableBoxObject(gameObject);
			Destroy(gameObject);
			return;
		}
		
		totalCoins -= bulletCost;
		heroScript.totalCoins = totalCoins;
		
		heroScript.bulletLevel += 1;
		int bulletLevel = heroScript.bulletLevel + 1;
		
		Text txtlevel = FindChild("txtBulletLevel",canvas);
		Text txtcost  = FindChild("txtBulletCost",canvas);
		if(bulletLevel >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			bulletCost = 1000000;
			Button btn = FindButtonChild("btnBullet",canvas);
			btn.enabled = false;
		}else{
			txtlevel.text = string.Empty + bulletLevel + "/5";
			txtcost.text = string.Empty + costLevel[bulletLevel];
			bulletCost = costLevel[bulletLevel];
		}
		FillTotalCoins();
	}

	/// <summary>
	/// Same steps as ButtonHealthClick, applied to magnetLevel and magnetCost.
	/// </summary>
	public void ButtonMagnetClick(){
		//check if total coins large than magnet cost
		if(totalCoins < magnetCost){
			//call notEnough box
			GameObject boxNotEnoguh = Camera.main.GetComponent<BoxController>().getBoxNotEnoughCoin();
			boxNotEnoguh.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious = GameConstant.preIsBoxPowerUp;
			//not enough money, return
			BoxController.DisableBoxObject(gameObject);
			Destroy(gameObject);
			return;
		}
		
		totalCoins -= magnetCost;
		heroScript.totalCoins = totalCoins;
		
		heroScript.magnetLevel += 1;
		int magnetLevel = heroScript.magnetLevel + 1;
		
		Text txtlevel = FindChild("txtMagnetLevel",canvas);
		Text txtcost  = FindChild("txtMagnetCost",canvas);
		if(magnetLevel >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			magnetCost = 1000000;
			Button btn = FindButtonChild("btnMagnet",canvas);
			btn.enabled = false;
		}else{
			txtlevel.text = string.Empty + magnetLevel + "/5";
			txtcost.text = string.Empty + costLevel[magnetLevel];
			magnetCost = costLevel[magnetLevel];
		}
		FillTotalCoins();
	}

	/// <summary>
	/// Same steps as ButtonHealthClick, applied to shieldLevel and shieldCost.
	/// </summary>
	public void ButtonShieldClick(){
		//check if total coins large than shield cost
		if(totalCoins < shieldCost){
			//call notEnough box
			GameObject boxNotEnoguh = Camera.main.GetComponent<BoxController>().getBoxNotEnoughCoin();
			boxNotEnoguh.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious = GameConstant.preIsBoxPowerUp;
			//not enough money, return
			BoxController.DisableBoxObject(gameObject);
			Destroy(gameObject);
			return;
		}
		
		totalCoins -= shieldCost;
		heroScript.totalCoins = totalCoins;
		
		heroScript.shieldLevel += 1;
		int shieldLevel = heroScript.shieldLevel + 1;
		
		Text txtlevel = FindChild("txtShieldLevel",canvas);
		Text txtcost  = FindChild("txtShieldCost",canvas);
		if(shieldLevel >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			shieldCost = 1000000;
			Button btn = FindButtonChild("btnShield",canvas);
			btn.enabled = false;
		}else{
			txtlevel.text = string.Empty + shieldLevel + "/5";
			txtcost.text = string.Empty + costLevel[shieldLevel];
			shieldCost = costLevel[shieldLevel];
		}
		FillTotalCoins();
	}

	/// <summary>
	/// Same steps as ButtonHealthClick, applied to killTimeLevel and killTimeCost.
	/// </summary>
	public void ButtonKillTimeClick(){
		//check if total coins large than kill time cost
		if(totalCoins < killTimeCost){
			//call notEnough box
			GameObject boxNotEnoguh = Camera.main.GetComponent<BoxController>().getBoxNotEnoughCoin();
			boxNotEnoguh.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious = GameConstant.preIsBoxPowerUp;
			//not enough money, return
			BoxController.DisableBoxObject(gameObject);
			Destroy(gameObject);
			return;
		}
		
		totalCoins -= killTimeCost;
		heroScript.totalCoins = totalCoins;
		
		heroScript.killTimeLevel += 1;
		int killTimeLevel = heroScript.killTimeLevel + 1;
		
		Text txtlevel = FindChild("txtKillTimeLevel",canvas);
		Text txtcost  = FindChild("txtKillTimeCost",canvas);
		if(killTimeLevel >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			killTimeCost = 1000000;
			Button btn = FindButtonChild("btnKillTime",canvas);
			btn.enabled = false;
		}else{
			txtlevel.text = string.Empty + killTimeLevel + "/5";
			txtcost.text = string.Empty + costLevel[killTimeLevel];
			killTimeCost = costLevel[killTimeLevel];
		}
		FillTotalCoins();
	}

	/// <summary>
	/// Same steps as ButtonHealthClick, applied to hugeLevel and hugeCost.
	/// </summary>
	public void ButtonHugeClick(){
		//check if total coins large than huge cost
		if(totalCoins < hugeCost){
			//call notEnough box
			GameObject boxNotEnoguh = Camera.main.GetComponent<BoxController>().getBoxNotEnoughCoin();
			boxNotEnoguh.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious = GameConstant.preIsBoxPowerUp;
			//not enough money, return
			BoxController.DisableBoxObject(gameObject);
			Destroy(gameObject);
			return;
		}
		
		totalCoins -= hugeCost;
		heroScript.totalCoins = totalCoins;
		
		heroScript.hugeLevel += 1;
		int hugeLevel = heroScript.hugeLevel + 1;
		
		Text txtlevel = FindChild("txtHugeLevel",canvas);
		Text txtcost  = FindChild("txtHugeCost",canvas);
		if(hugeLevel >= 6){
			txtlevel.text = "MAX";
			txtcost.text = "MAX";
			hugeCost = 1000000;
			Button btn = FindButtonChild("btnHuge",canvas);
			btn.enabled = false;
		}else{
			txtlevel.text = string.Empty + hugeLevel + "/5";
			txtcost.text = string.Empty + costLevel[hugeLevel];
			hugeCost = costLevel[hugeLevel];
		}
		FillTotalCoins();
	}

	/// <summary>
	/// Shrinks the pressed object by 0.1 in x and y; OnMouseUp adds the same amount back, so a
	/// press and release leave the scale unchanged.
	/// </summary>
	void OnMouseDown(){
		Vector3 tempScale = transform.localScale;
		tempScale.x -= 0.1f;
		tempScale.y -= 0.1f;
		transform.localScale = tempScale;
	}

	void OnMouseUp(){
		Vector3 tempScale = transform.localScale;
		tempScale.x += 0.1f;
		tempScale.y += 0.1f;
		transform.localScale = tempScale;
		// Button roles act on transform.parent, which must be the panel; the panel role does
		// nothing here.
		switch(boxId){
		case BoxItem.buttonStore:
			//create Box StoreWithBack
			GameObject storeBoxWithBack = Camera.main.GetComponent<BoxController>().getBoxStore();
			// The store box is told it came from the power-up panel, so its back button reopens
			// this panel.
			storeBoxWithBack.GetComponent<BoxStoreControl>().typeBoxPrevious = 
				GameConstant.preIsBoxPowerUp;
			//disable own
			BoxController.DisableBoxObject(transform.parent.gameObject);
			break;
		case BoxItem.buttonBack:
			//back to play game or back to YouDieBox
			//check if in home scene
			//	if yes: disable ownBox
			//	else : back to youdie box
			if(GameObject.FindObjectOfType<HomeSceneControl>() != null){
				typeBoxPrevious = GameConstant.notPreviousBox;
			}else{
				typeBoxPrevious = GameConstant.preIsBoxYouDie;
			}
			
			// The value copied from the panel in Start is replaced above. A HomeSceneControl in
			// the scene means there is no previous box, so the panel is only hidden; otherwise the
			// you-die box is requested before the panel is hidden.
			if (typeBoxPrevious == GameConstant.notPreviousBox) {
				//disable ownBox
				BoxController.DisableBoxObject(transform.parent.gameObject);
			} else {
				//create box YouDie
				Camera.main.GetComponent<BoxController> ().getBoxYouDie ();
				//disable own
				BoxController.DisableBoxObject(transform.parent.gameObject);
			}
			break;
		default:
			break;
		}
	}
}
