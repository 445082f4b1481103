/*
 * Adds one coin to the hero on first touch, then hides the coin either at once or after the hero
 * comes close.
 */
using UnityEngine;

public class CoinControl : MonoBehaviour {
	private bool eatted;

	void OnEnable(){
		eatted = false;
	}

	void OnTriggerEnter2D(Collider2D other){
		// The flag blocks counting the same coin twice; OnEnable clears it so the coin can be
		// reused.
		if ("Hero".Equals (other.tag) && !eatted) {
			HeroControl.heroInstall.GetComponent<HeroControl>().IncreateCoins(1);
			eatted = true;

			// With a hero collider wider than 1.5, the coin stays until Update finds the squared
			// distance under 2, about 1.41 units.
			if(other.bounds.size.x <= 1.5){
				gameObject.SetActive(false);
			}
		}
	}

	void Update(){
		if (eatted) {
			Vector3 coinPos = transform.position;
			Vector3 heroPos = HeroControl.heroInstall.transform.position;

			float distance = (coinPos.x - heroPos.x) * (coinPos.x - heroPos.x);
			distance += (coinPos.y - heroPos.y) * (coinPos.y - heroPos.y);

			if(distance < 2){
				gameObject.SetActive(false);
			}
		}
	}
}
