/*
 * Shows the record panel: it slides down from above the view to a resting height and fills its
 * labels with the hero's best length, total kills, length and total coins. Labels are matched by
 * object name under the Canvas child, and Text objects with other names are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxRecordControl : MonoBehaviour {
	private float screenHeight;
	private float speed;
	private float anchorY;

	// Use this for initialization
	void OnEnable(){
		screenHeight = 2f * Camera.main.orthographicSize;
		Vector3 pos = Vector3.zero;
		var size = GetComponent<Renderer>().bounds.size;
		// Unlike the other boxes, x is not taken from the camera, so the panel starts and rests at
		// world x = 0.
		pos.y  = screenHeight / 2f  + size.y;
		transform.position = pos;
		transform.rotation = transform.rotation;
		
		//set up move
		speed = 30f;
		anchorY = screenHeight / 2f - size.y /2f;
	}

	void Start () {
		//get game information
		HeroControl heroScript = HeroControl.heroInstall.GetComponent<HeroControl>();

		//get gameobject of this box
		Transform canvas = gameObject.transform.FindChild("Canvas");
		Text[] txts = canvas.GetComponentsInChildren<Text>();

		//set data
		for(int i = 0; i < txts.Length; ++i){
			//set length
			if("txtBestLength".Equals(txts[i].name)){
				txts[i].text = string.Empty + heroScript.bestLength;
			}else if("txtTotalKills".Equals(txts[i].name)){
				txts[i].text = string.Empty + heroScript.totalKills;
			}else if("txtLength".Equals(txts[i].name)){
				txts[i].text = string.Empty + heroScript.length;
			}else if("txtTotalCoins".Equals(txts[i].name)){
				//total coins
				txts[i].text = string.Empty + heroScript.totalCoins;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Move box
		Vector3 pos = transform.position;

		if(pos.y > anchorY){
			transform.Translate(Vector3.down * speed * 0.01f);
		}else if(pos.y < anchorY){
			pos.y = anchorY;
			transform.position = pos;
		}
	}

	public void ButtonBackCliked(){
		//disable
		BoxController.DisableBoxObject(gameObject);
	}
}
