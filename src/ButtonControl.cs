/*
 * Handles taps on menu and HUD buttons. Pressing shrinks the button by 0.1 on x and y, and
 * releasing restores that scale and runs the action chosen by type. Actions either reset
 * Time.timeScale and GamePlayManager.GamePause together, reload a scene, or open another box
 * through the camera's BoxController. When opening a box, they write a GameConstant id into its
 * typeBoxPrevious. Except for Pause and Rating, each action then closes the button's parent
 * object, so the button must sit directly under its box.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {

	public enum ButtonType{
		buttonPause,
		buttonResume,
		buttonOption,
		buttonRating,
		buttonHome,
		buttonRetry,
		buttonShop,
		buttonSaveMe
	};

	/// <summary>
	/// Set in the inspector; selects the branch in OnMouseUp.
	/// </summary>
	public ButtonType type;
	
	void OnMouseDown(){
		Vector3 vec=transform.localScale;
		vec.x-=0.1f;
		vec.y-=0.1f;
		
		transform.localScale=vec;
	}
	/// <summary>
	/// The +0.1 undoes OnMouseDown's -0.1, so a scale of 1.0 goes to 0.9 on press and back to 1.0
	/// on release.
	/// </summary>
	void OnMouseUp(){
		Vector3 vec=transform.localScale;
		vec.x+=0.1f;
		vec.y+=0.1f;
		
		transform.localScale=vec;
		switch(type){
		case ButtonType.buttonHome:
			ButtonHomeProcessing();
			break;
		case ButtonType.buttonOption:
			ButtonOptionProcessing();
			break;
		case ButtonType.buttonPause:
			ButtonPauseProcessing();
			break;
		case ButtonType.buttonRating:
			ButtonRatingProcessing();
			break;
		case ButtonType.buttonResume:
			ButtonResumeProcessing();
			break;
		case ButtonType.buttonRetry:
			ButtonRetryProcessing();
			break;
		case ButtonType.buttonShop:
			ButtonShopProcessing();
			break;
		case ButtonType.buttonSaveMe:
			ButtonSaveMeProcessing();
			break;
		}
	}

	void ButtonHomeProcessing(){
		Application.LoadLevel ("Home");
		
		BoxController.DisableBoxObject (transform.parent.gameObject);
	}
	
	void ButtonOptionProcessing(){
		GameObject boxOption = Camera.main.GetComponent<BoxController> ().getBoxOption ();
		BoxOptionControl optionScript = boxOption.GetComponent<BoxOptionControl> ();
		// Marks the pause box as the box the options box was opened from.
		optionScript.typeBoxPrevious = GameConstant.preIsBoxPause;
		
		BoxController.DisableBoxObject (transform.parent.gameObject);
	}
	
	void ButtonPauseProcessing(){
		GamePlayManager.gamePlayInstall.ButtonPauseClick ();
	}
	
	void ButtonRatingProcessing(){
		Application.OpenURL("market://details?id="+GameConstant.android_AppID);
	}
	
	void ButtonResumeProcessing(){
		// Reset as a pair, because ButtonPauseClick and GameOver set timeScale 0 and GamePause
		// true together.
		Time.timeScale = 1;
		GamePlayManager.GamePause = false;
		
		BoxController.DisableBoxObject (transform.parent.gameObject);
	}
	
	void ButtonRetryProcessing(){
		Application.LoadLevel(Application.loadedLevel);
		
		BoxController.DisableBoxObject (transform.parent.gameObject);
	}
	
	void ButtonShopProcessing(){
		GameObject boxPowerUp = Camera.main.GetComponent<BoxController> ().getBoxPowerUp ();
		BoxPowerUpControl powerControl = boxPowerUp.GetComponent<BoxPowerUpControl> ();
		powerControl.typeBoxPrevious = GameConstant.preIsBoxYouDie;
		
		BoxController.DisableBoxObject (transform.parent.gameObject);
	}
	
	/// <summary>
	/// Revive costs 1000 coins; with fewer the not-enough-coin box is shown instead.
	/// </summary>
	void ButtonSaveMeProcessing(){
		HeroControl heroControl = HeroControl.heroInstall.GetComponent<HeroControl> ();
		if (heroControl.totalCoins >= 1000) {
			heroControl.totalCoins-=1000;
			
			Vector3 heroPos = HeroControl.heroInstall.transform.position;
			
			// Visible world width; with orthographicSize 5 and aspect 16/9 it is about 17.78.
			float cameraWidth = 2 * Camera.main.orthographicSize * Camera.main.aspect;
			
			// Places the hero a quarter screen height above y 0 (2.5 when the size is 5) plus half
			// its own height, and a third of the screen width behind the camera centre.
			heroPos.y = Camera.main.orthographicSize / 2 + HeroControl.heroInstall.GetComponent<Renderer> ().bounds.size.y / 2;
			heroPos.x = Camera.main.transform.position.x - cameraWidth/3;
			
			HeroControl.heroInstall.transform.position = heroPos;
			
			HeroControl.heroInstall.GetComponent<HeroControl>().ResetHero();
			
			Time.timeScale = 1;
			GamePlayManager.GamePause = false;
			
			BoxController.DisableBoxObject (transform.parent.gameObject);
			
		} else {
			GameObject boxNotEnough = Camera.main.GetComponent<BoxController>().getBoxNotEnoughCoin();
			BoxNotEnoughCoin notEnoughScript = boxNotEnough.GetComponent<BoxNotEnoughCoin>();
			// Marks the save-me box as the previous box of the not-enough-coin box.
			notEnoughScript.typeBoxPrevious = GameConstant.preIsBoxSaveMe;

			BoxController.DisableBoxObject (transform.parent.gameObject);
		}
	}
}
