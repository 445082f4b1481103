/*
 * Enemy shot that flies left at GameConstant.speed and deactivates after two seconds or on hitting
 * the hero or a bullet.
 */
using UnityEngine;

public class EnemyBulletControl : MonoBehaviour {
	public float lifeKill;
	
	private float speed;
	
	void OnEnable(){
		speed = GameConstant.speed;
		Invoke ("DestroyObject", 2f);
	}
	
	void OnDisable(){
		// Drops the pending timer so a reused shot is not hidden early by an old one.
		CancelInvoke ();
	}
	
	void Update ()
	{
		transform.Translate (Vector3.left * speed * Time.deltaTime);
	}
	
	void OnCollisionEnter2D(Collision2D col){
		if ("Hero".Equals (col.gameObject.tag)||"Bullet".Equals(col.gameObject.tag)) {
			DestroyObject();
		}
	}

	void DestroyObject(){
		gameObject.SetActive (false);
	}
}
