/*
 * Places the attack button near the bottom-right of the view, shrinks it while pressed, and on
 * release calls the hero's Attact; both mouse handlers do nothing while the game is paused.
 */
using UnityEngine;

public class ButtonAttact : MonoBehaviour {
	private float screenWidth;
	private float screenHeight;
	// Use this for initialization
	void Start () {
		screenWidth = 2f * Camera.main.orthographicSize * Camera.main.aspect;
		screenHeight = 2f * Camera.main.orthographicSize;
		Vector3 pos = Vector3.zero;
		// With orthographicSize 5 and aspect 16:9 the view is about 17.8 by 10, giving x ≈ 7.4 and
		// y = -3.
		pos.x = screenWidth / 2f - 1.5f;
		pos.y = -screenHeight / 2f + 2f;
		transform.position = pos;
	}

	void OnMouseDown(){
		//return if game pause
		if(GamePlayManager.GamePause)
			return;

		Vector3 tempScale = transform.localScale;
		tempScale.x -= 0.1f;
		tempScale.y -= 0.1f;
		transform.localScale = tempScale;
	}

	void OnMouseUp(){
		//return if game pause
		if(GamePlayManager.GamePause)
			return;

		Vector3 tempScale = transform.localScale;
		tempScale.x += 0.1f;
		tempScale.y += 0.1f;
		transform.localScale = tempScale;

		HeroControl.heroInstall.GetComponent<HeroControl>().Attact();
	}
}
