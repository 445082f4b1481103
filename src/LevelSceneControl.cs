/*
 * Level menu whose buttons each load one of three gameplay scenes by name.
 */
using UnityEngine;

public class LevelSceneControl : MonoBehaviour {

	public void ButtonScene1Clicked(){
		Application.LoadLevel("CastleScene");
	}
	public void ButtonScene2Clicked(){
		Application.LoadLevel("MainScene");
	}
	public void ButtonScene3Clicked(){
		Application.LoadLevel("SkyScene");
	}
}
