/*
 * Moves a bullet to the right and deactivates it after 2 seconds or when it hits an object tagged
 * Enemy, using SetActive(false) so the object can be enabled again.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour {

	private float speed;
	public float lifeKill;
	private Vector3 scale;

	//warning when reset: localscale
	private bool firstTimeRun = true;

	void OnEnable(){
		Invoke("DestroyObject", 2.0f);
		if(!firstTimeRun){
			gameObject.transform.localScale = scale;
		}
	}

	void Start(){
		if(firstTimeRun){
			speed = GameConstant.speed + 10f;
			scale = transform.localScale;
			//first run is done
			firstTimeRun = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	}
	
	void OnCollisionEnter2D(Collision2D col){
		if("Enemy".Equals(col.gameObject.tag)){
			DestroyObject();
		}
	}
	
	void OnDisable(){
		// Cancels the pending 2-second call so it cannot switch off this bullet after it is
		// enabled again.
		CancelInvoke();
	}

	private void DestroyObject(){
		gameObject.SetActive(false);
	}
}
