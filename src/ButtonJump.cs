/*
 * Places the jump button once near the bottom-left of the view and, unless the game is paused,
 * gives press feedback and makes the hero jump on release.
 */
using UnityEngine;

public class ButtonJump : MonoBehaviour {
	
	private float screenWidth;
	private float screenHeight;
	
	void Start () {
		screenWidth = 2 * Camera.main.orthographicSize * Camera.main.aspect;
		screenHeight = 2 * Camera.main.orthographicSize;
		
		Vector3 pos = Vector3.zero;
		// With orthographicSize 5 and aspect 16/9 this gives x about -7.39 and y -3.
		pos.x = -screenWidth/2 + 1.5f;
		pos.y = -screenHeight/2 + 2;
		
		transform.position = pos;
	}
	
	void OnMouseDown(){
		if (GamePlayManager.GamePause)
			return;

		Vector3 vec=transform.localScale;
		vec.x-=0.1f;
		vec.y-=0.1f;
		
		transform.localScale=vec;
	}
	
	void OnMouseUp(){
		if (GamePlayManager.GamePause)
			return;

		Vector3 vec=transform.localScale;
		vec.x+=0.1f;
		vec.y+=0.1f;
		
		transform.localScale=vec;
		
		HeroControl.heroInstall.GetComponent<HeroControl> ().Jump ();
	}
}
