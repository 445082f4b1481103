/*
 * Pickup that, on its first contact with the Hero tag, starts the hero's huge time and hides
 * itself; unclaimed, it hides after 5 seconds.
 */
using UnityEngine;

public class ItemHugeTimeControl : ObjectControl {
	private bool eatted;

	void OnEnable(){
		Invoke("DestroyObject",5);
		eatted = false;
	}

	void OnTriggerEnter2D(Collider2D other){
		if("Hero".Equals(other.tag) && !eatted){
			HeroControl.heroInstall.GetComponent<HeroControl>().EffectorHugeTime();
			eatted = true;
			gameObject.SetActive(false);
		}
	}

	void OnDisable(){
		CancelInvoke();
	}

	void DestroyObject(){
		gameObject.SetActive(false);
	}
}
