/*
 * Runs the in-game HUD and the game-over check. Start registers this instance as gamePlayInstall
 * and resets time, pause and the box count. Update copies the hero's length, coins, life and
 * shield into the texts when they change. Once the hero leaves the view, it pauses and shows the
 * save-me box. Enemies read GetLength, and ButtonControl calls ButtonPauseClick.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour {

	public static GamePlayManager gamePlayInstall;

	private float screenWidth;
	private float screenHeight;
	
	private Vector3 heroSize;
	
	private int	length;
	private int coins;

	private int life;
	private int shield;
	
	public UnityEngine.UI.Text txtCoins;
	public UnityEngine.UI.Text txtLegth;
	public UnityEngine.UI.Text txtShield;
	public UnityEngine.UI.Text txtLife;

	private HeroControl heroScript;

	public static bool GamePause;
	
	void Start () {
		gamePlayInstall = this;

		screenWidth = 2 * Camera.main.orthographicSize * Camera.main.aspect;
		screenHeight = 2 * Camera.main.orthographicSize;

		if (HeroControl.heroInstall != null) {
			heroSize = HeroControl.heroInstall.GetComponent<Renderer> ().bounds.size;
			
			length = 0;
			
			heroScript = HeroControl.heroInstall.GetComponent<HeroControl> ();
		}
		
		// Pause and game over set timeScale to 0, so a reload from either starts unfrozen here.
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		}
		GamePause = false;
		BoxController.numberOfMessageBox = 0;
	}
	
	void Update () {
		// Covers a hero that was not yet registered when Start ran.
		if(heroScript == null){
			heroSize = HeroControl.heroInstall.GetComponent<Renderer> ().bounds.size;
			length = 0;
			
			heroScript = HeroControl.heroInstall.GetComponent<HeroControl> ();
		}
		
		// Length and coins refresh only when they grow; life is shown as at least 0, and shield as
		// 0 when not positive.
		if (heroScript.length > length) {
			length = heroScript.length;
			txtLegth.text = "" + length + " m";
		}
		
		if (heroScript.coins > coins) {
			coins = heroScript.coins;
			txtCoins.text = "" + coins;
		}
		
		if (heroScript.life != life) {
			life = heroScript.life;
			
			if(life < 0){
				life = 0;
			}
			
			txtLife.text = "" + life;
		}
		
		if (heroScript.shield != shield) {
			shield = heroScript.shield;
			if(shield <= 0){
				txtShield.text = "0";		
			}else{
				txtShield.text = "" + shield;
			}
		}
		
		Vector3 heroPos = HeroControl.heroInstall.transform.position;
		
		// Game over once the hero is more than its own width behind the left edge, or more than
		// its own height below the bottom.
		if (heroPos.x < Camera.main.transform.position.x - screenWidth/2 - heroSize.x
		    || heroPos.y < -screenHeight / 2 - heroSize.y) {
			// GamePause keeps GameOver from repeating while the save-me box is shown.
			if(!GamePause){
				GameOver();
			}
		}
	}
	
	public void ButtonPauseClick(){
		if (GamePause)
			return;

		Debug.Log ("Click Here");

		Time.timeScale = 0;
		Camera.main.GetComponent<BoxController> ().getBoxPause ();
		GamePause = true;
	}
	
	void GameOver(){
		GamePause = true;
		Time.timeScale = 0;
		Camera.main.GetComponent<BoxController> ().getBoxSaveMe ();
	}

	public int GetLength(){
		return length;
	}
}
