/*
 * Shows the end-of-run box. On enable it is placed one box height above screenHeight / 2 at the
 * camera's x, and Update slides it down 0.3 units per frame to its resting height. Start fills the
 * labels named txtCoins, txtKills, txtLength and txtTotalCoins from the hero component.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxYouDieControl : MonoBehaviour {
	private float screenHeight;
	private float speed;
	private float anchorY;

	void OnEnable(){
		screenHeight = 2f * Camera.main.orthographicSize;
		Vector3 pos = Vector3.zero;
		var size = GetComponent<Renderer>().bounds.size;
		pos.x = Camera.main.transform.position.x;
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
			// Labels are matched by exact object name; Start runs only once per component, so
			// these values are written on the first showing only.
			if("txtCoins".Equals(txts[i].name)){
				txts[i].text = string.Empty + heroScript.coins;
			}else if("txtKills".Equals(txts[i].name)){
				txts[i].text = string.Empty + heroScript.kills;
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
}
