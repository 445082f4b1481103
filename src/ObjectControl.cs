/*
 * Pooled object that hides itself 5 seconds after each enable. On each enable after its first
 * Start, it restores every child's recorded local position and reactivates them.
 */
using UnityEngine;

public class ObjectControl : MonoBehaviour {

	private Vector3[] childPos;

	bool firstTimeInit = true;

	void OnEnable(){
		Invoke ("DestroyObject", 5f);
		if (!firstTimeInit)
			ResetChildrent ();
	}

	// Use this for initialization
	void Start () {
		if (firstTimeInit) {
			childPos = new Vector3[transform.childCount];
			for (int i = 0; i < childPos.Length; i++)
				childPos [i] = transform.GetChild (i).localPosition;
			firstTimeInit = false;
		}
	}

	void ResetChildrent(){
		// Indexes childPos by the current child count, which must match the count recorded in
		// Start.
		for (int i = 0, n =  transform.childCount; i < n; i++){
			Transform child = transform.GetChild (i);
			child.transform.localPosition = childPos [i];
			child.gameObject.SetActive (true);
		}
	} 

	void OnDisable(){
		// Drops the pending hide so it does not fire into a later enable.
		CancelInvoke ();
	}

	void DestroyObject(){
		gameObject.SetActive (false);
	}
}
