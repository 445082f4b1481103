/*
 * Press feedback: shrinks the object by 0.1 while the mouse is held, restores it on release, and
 * toggles boxPowerUp's visibility, so the first click hides it.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	public GameObject boxPowerUp;
	bool active=true;
	void OnMouseDown ()
	{
		Vector3 newScale = transform.localScale;
		newScale.x -= 0.1f;
		newScale.y -= 0.1f;
		transform.localScale = newScale;
	}

	void OnMouseUp ()
	{
		Vector3 newScale = transform.localScale;
		newScale.x += 0.1f;
		newScale.y += 0.1f;
		transform.localScale = newScale;
		active = !active;
		boxPowerUp.SetActive (active);
	}

}
