/*
 * Moves along huongdichuyen at 2 units per second and reverses it on touching a ChuyenHuong-tagged
 * object.
 */
using UnityEngine;

public class CuaControl : MonoBehaviour 
{
	public Vector3 huongdichuyen;
	private float speed;
	
	void Start()
	{
		speed = 2;	
	}
	
	void Update ()
	{
		transform.Translate(huongdichuyen * speed * Time.deltaTime);
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "ChuyenHuong")
		{
			huongdichuyen = -1f * huongdichuyen;
		}
	}
}
