/*
 * An enemy that shoots. It keeps EnemyControl's life, damage and animation rules but can attack
 * from far away, at most three shots per activation, taking each dan from a pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBanSungControl : EnemyControl {

	public GameObject dan;
	public int numberOfDan;

	private List<GameObject> listDan;

	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		numberOfDan = 3;
		
		// The pool is built only on the first enable, with one inactive dan, and CreateDan grows
		// it.
		if (listDan == null) {
			listDan = new List<GameObject>();
			
			for(int i=0;i<1;i++){
				GameObject day = (GameObject)Instantiate(dan, Vector3.zero, Quaternion.identity);
				day.SetActive(false);
				
				listDan.Add (day);
			}
		}
	}

	public void CreateDan(){
		Vector3 startPos = transform.position;
		// The shot starts left of and above the centre, each offset by half the renderer width.
		float deltaX = GetComponent<Renderer> ().bounds.size.x / 2;
		float deltaY = GetComponent<Renderer>().bounds.size.x/2;
		
		startPos.x -= deltaX;
		startPos.y += deltaY;
		
		GameObject newDan = null;
		
		for (int i=0; i<listDan.Count; i++) {
			if(! listDan[i].activeInHierarchy){
				newDan = listDan[i];
				newDan.transform.position = startPos;
				newDan.SetActive(true);
				break;
			}
		}
		
		// Every pooled dan is active, so a new one is made and added to the pool.
		if (newDan == null) {
			newDan = (GameObject)Instantiate(dan, startPos, transform.rotation);
			listDan.Add (newDan);
		}

		numberOfDan--;
	}

	protected override bool checkCanAttact ()
	{
		Vector3 enemyPos = transform.position;
		Vector3 heroPos = HeroControl.heroInstall.transform.position;
		
		float screenWidth = 2 * Camera.main.orthographicSize * Camera.main.aspect;
		float limitDis = 4 * screenWidth / 3;

		// Attacks when at most 4/3 screen width ahead of the hero (about 23.7 when the width is
		// 17.78), facing left, with dan left; after three CreateDan calls this stays false until
		// the next enable.
		if (limitDis >= enemyPos.x - heroPos.x) {
			if(transform.localScale.x < 0){
				if(numberOfDan > 0){
					return true;
				}
			}
		} 
		
		return false;
	}
}
