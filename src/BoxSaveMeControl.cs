/*
 * Runs a short countdown after the box is enabled. Three child renderers named obj2, obj1 and obj0
 * are hidden one after another at 0.5, 1 and 1.5 seconds, and at 1.5 seconds the you-die box is
 * requested and this box is disabled. Time comes from Time.realtimeSinceStartup, so the countdown
 * is not affected by Time.timeScale.
 */
using UnityEngine;

public class BoxSaveMeControl : MonoBehaviour {
	private GameObject obj0, obj1, obj2;

	private bool createdBoxYouDie;	//if box was created, don't create again
	private float startTime;
	private bool firstTimeRun = true;

	// Use this for initialization
	void OnEnable () {
		startTime = Time.realtimeSinceStartup;

		// Children are looked up only on the first enable; later enables reuse the cached objects
		// and just turn their renderers back on.
		if(firstTimeRun){
			Transform[] trans = gameObject.GetComponentsInChildren<Transform>();
			for(int i = 0; i < trans.Length; ++i){
				if("obj0".Equals(trans[i].name)){
					obj0 = trans[i].gameObject;
				}else if("obj1".Equals(trans[i].name)){
					obj1 = trans[i].gameObject;
				}else if("obj2".Equals(trans[i].name)){
					obj2 = trans[i].gameObject;
				}
			}
			firstTimeRun = false;
		}
		obj0.GetComponent<Renderer>().enabled = true;
		obj1.GetComponent<Renderer>().enabled = true;
		obj2.GetComponent<Renderer>().enabled = true;

		Vector3 pos = Vector3.zero;
		pos.x = Camera.main.transform.position.x;
		transform.position = pos;
		transform.rotation = transform.rotation;

		createdBoxYouDie = false;
	}
	
	// Update is called once per frame
	void Update () {
		float currTime = Time.realtimeSinceStartup;

		if(currTime - startTime >= 0.5 && currTime - startTime < 1){
			if(obj2.GetComponent<Renderer>().enabled){
				obj2.GetComponent<Renderer>().enabled = false;
			}
		}

		if(currTime - startTime >= 1 && currTime - startTime < 1.5){
			if(obj1.GetComponent<Renderer>().enabled){
				obj1.GetComponent<Renderer>().enabled = false;
			}
		}

		if(currTime - startTime >= 1.5 && currTime - startTime < 2){
			if(obj0.GetComponent<Renderer>().enabled){
				obj0.GetComponent<Renderer>().enabled = false;
			}
		}

		// The flag, cleared in OnEnable, limits the you-die request to one per showing.
		if(currTime - startTime >= 1.5 && !createdBoxYouDie){
			Camera.main.GetComponent<BoxController>().getBoxYouDie();
			createdBoxYouDie = true;
			BoxController.DisableBoxObject(gameObject);
		}
	}
}
