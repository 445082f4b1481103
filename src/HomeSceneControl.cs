/*
 * Sets up the home menu and routes its buttons. Start undoes a zero time scale left from a run,
 * applies the music setting to the camera's audio and resets the open box count. Record, shop and
 * option buttons open a box through BoxController and set clickedButton to block further clicks,
 * which CheckNumberOfBox clears once no boxes remain open. Play loads the level scene and credits
 * opens a store page.
 */
using UnityEngine;

public class HomeSceneControl : MonoBehaviour {
	public bool clickedButton;
	void Start () {
		if(Time.timeScale == 0){
			Time.timeScale = 1;
			GamePlayManager.GamePause = false;
		}
		
		if(GameManager.playMusic){
			Camera.main.GetComponent<AudioSource>().Play();
		}
		else
		{
			Camera.main.GetComponent<AudioSource>().Stop();
		}
		
		BoxController.numberOfMessageBox = 0;
	}
	
	public void ButtonPlayClicked(){
		CheckNumberOfBox();
		if(clickedButton){
			return;
		}
		Application.LoadLevel("LevelScene");
	}
	
	public void ButtonRecordClicked(){
		CheckNumberOfBox();
		if(clickedButton){
			return;
		}
		Camera.main.GetComponent<BoxController>().getBoxRecord(); 
		clickedButton = true;
	}
	
	public void ButtonShopClicked(){
		CheckNumberOfBox();
		if(clickedButton){
			return;
		}
		GameObject inst = Camera.main.GetComponent<BoxController>().getBoxPowerUp();
		inst.GetComponent<BoxPowerUpControl>().typeBoxPrevious = GameConstant.notPreviousBox;
		clickedButton = true;
	}
	
	public void ButtonOptionClicked(){
		CheckNumberOfBox();
		if(clickedButton){
			return;
		}
		GameObject inst = Camera.main.GetComponent<BoxController>().getBoxOption(); 
		inst.GetComponent<BoxOptionControl>().typeBoxPrevious = GameConstant.notPreviousBox;
		clickedButton = true;
	}
	
	public void ButtonCreditsClicked(){
		CheckNumberOfBox();
		if(clickedButton){
			return;
		}
		Application.OpenURL("market://details?id="+GameConstant.android_AppID);
	}

	private void CheckNumberOfBox(){
		if(!clickedButton){
			return;
		}
		if(BoxController.numberOfMessageBox <= 0){
			clickedButton = false;
		}
	}
}
