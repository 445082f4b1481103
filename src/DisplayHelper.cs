/*
 * Shows two helper sprites only on the first play of a session. After two seconds they fade to
 * transparent over three seconds; on later plays their renderers are switched off at once.
 */
using UnityEngine;
using System.Collections;

public class DisplayHelper : MonoBehaviour {
	public GameObject helper1;
	public GameObject helper2;
	
	private Color colorStart1;
	private Color colorEnd1;
	private Color colorStart2;
	private Color colorEnd2;
	
	private float duration;
	
	// Use this for initialization
	void Start () {
		duration = 3;
		
		colorStart1 = helper1.GetComponent<SpriteRenderer> ().color;
		colorEnd1 = new Color (colorStart1.r, colorStart1.g, colorStart1.b, 0);

		colorStart2 = helper2.GetComponent<SpriteRenderer> ().color;
		colorEnd2 = new Color (colorStart2.r, colorStart2.g, colorStart2.b, 0);
		
		if (GameManager.firstPlay) {
			StartCoroutine("FadeOut");
			// Static, so it stays false for every later scene load until the app restarts.
			GameManager.firstPlay = false;
		} else {
			helper1.GetComponent<Renderer>().enabled = false;
			helper2.GetComponent<Renderer>().enabled = false;
		}
		
	}
	
	IEnumerator FadeOut(){
		yield return new WaitForSeconds (2);
		
		float t=0;
		
		while(t<duration){
			// t/duration runs from 0 toward 1, keeping each sprite's colour and lowering only
			// alpha.
			helper1.GetComponent<SpriteRenderer>().color = Color.Lerp(colorStart1, colorEnd1, t/duration);
			helper2.GetComponent<SpriteRenderer>().color = Color.Lerp(colorStart2, colorEnd2, t/duration);
			
			yield return new WaitForEndOfFrame();
			
			t+=Time.deltaTime;
		}
	}
}
