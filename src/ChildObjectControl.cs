/*
 * Restores reused objects: the first Start records each child's local position, and each later
 * enable moves children tagged Enemy, EatItem or animal back there and reactivates them.
 */
using UnityEngine;

public class ChildObjectControl : MonoBehaviour {
	private Vector3[] childPos;
	private bool firstTimeInit = true;

	// Use this for initialization
	void Start () {
		if (firstTimeInit) {
			childPos = new Vector3[transform.childCount];
			
			for (int i=0; i<childPos.Length; i++) {
				childPos [i] = transform.GetChild (i).localPosition;
			}
			
			firstTimeInit = false;
		}
	}
	
	void ResetChildrent(){
		int n = transform.childCount;
		for (int i=0; i<n; i++) {
			GameObject obj = transform.GetChild (i).gameObject;
			if(obj.tag.Equals("Enemy") || obj.tag.Equals("EatItem") || obj.tag.Equals("animal")){
				// Positions are matched by child index, so the children's count and order must
				// stay as recorded.
				obj.transform.localPosition = childPos[i];
			}
		}
	}

	void OnEnable(){
		// OnEnable runs before Start on the first enable, so the flag skips the reset until
		// positions have been recorded.
		if (!firstTimeInit) {
			ResetChildrent();
			
			int n = transform.childCount;
			for (int i=0; i<n; i++) {
				GameObject obj = transform.GetChild (i).gameObject;
				if(obj.tag.Equals("Enemy") || obj.tag.Equals("EatItem") || obj.tag.Equals("animal")){
					if(!obj.activeInHierarchy){
						obj.SetActive(true);
					}
				}
			}
		}
	}
}
