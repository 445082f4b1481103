using UnityEngine;

public class Trap2Control : MonoBehaviour
{
	public Vector3 huongdichuyen;
	bool dichuyen;

	float speed;

	// Use this for initialization
	void Start ()
	{
		// Fixed speed, multiplied by huongdichuyen, so the direction vector's length also scales
		// the speed.
		speed = 6;
		dichuyen = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (dichuyen) {
			transform.Translate (huongdichuyen * speed * Time.deltaTime);
		}
	}

	//Phát hiện va chạm với ground
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.tag == "Ground") {
			// Movement stops for good at the first Ground contact; nothing here turns it back on.
			dichuyen = false;
		}
	}
}
