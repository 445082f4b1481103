/*
 * Places the pause box above the view each time it is enabled, then slides it down until it rests
 * just below the top edge.
 */
using UnityEngine;


public class BoxPauseControl : MonoBehaviour
{
    //real variable
    private float screenHeight;

    private float speed;

    //toa do Oy
    private float anchorY;

    //automatically called function when gameObject is enable
    void OnEnable()
    {

        screenHeight = 2f * Camera.main.orthographicSize;

        Vector3 position = Vector3.zero;

        Vector3 boxSize = gameObject.GetComponent<Renderer>().bounds.size;

        position.x = Camera.main.transform.position.x;
        position.y = screenHeight / 2 + boxSize.y;

        transform.position = position;
        transform.rotation = transform.rotation;

        speed = 30f;
        // anchorY puts the box's top edge on the view's top, e.g. 5 − 2/2 = 4 for size 5 and
        // height 2.
        anchorY = screenHeight / 2 - boxSize.y / 2;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = transform.position;

        if (position.y > anchorY)
        {
            // Fixed step of 0.3 units per frame; the clamp below catches the overshoot.
            transform.Translate(Vector3.down * speed * 0.01f);
        }
        else if (position.y < anchorY)
        {
            position.y = anchorY;
            transform.position = position;

        }
    }
}
