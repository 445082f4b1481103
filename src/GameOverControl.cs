/*
 * Loads the scene named MainScene when play again is clicked.
 */
using UnityEngine;

public class GameOverControl : MonoBehaviour {
	
	public void ClickPlayAgain(){
		Application.LoadLevel ("MainScene");
	}
}
