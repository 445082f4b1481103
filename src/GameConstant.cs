/*
 * Shared static values: the preIs ids go into a box's typeBoxPrevious to mark which box opened it,
 * speed sets how fast the view and enemy shots move, and android_AppID builds the rating link.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour {
	public static int preIsBoxCredits = 1;
	public static int preIsBoxNotEnoughCoin = 2;
	public static int preIsBoxOption = 3;
	public static int preIsBoxPause = 4;
	public static int preIsBoxPowerUp = 5;
	public static int preIsBoxSaveMe = 6;
	public static int preIsBoxStore = 7;
	public static int preIsBoxYouDie = 8;
	public static int notPreviousBox = 0;
	
	public static float speed = 8;
	public static float bgDelta = 0.3f;
	public static string iOS_AppID = "YOUR_IOS_APP_ID";
	public static string android_AppID = "YOUR_ANDROID_APP_ID";
}
