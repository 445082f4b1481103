/*
 * Static settings read across scenes for music, sound, the first-play helper and banner ads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static bool playMusic = true;
    public static bool playSound = true;
    public static bool firstPlay = true;
    public static bool noAds = false;
    public static int numberPlayGame = 0;
}
