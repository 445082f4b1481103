/*
 * Drives the credits box and its back button, with one script type whose boxId says which role an
 * object plays. Enabling the box places it above the visible area, and Update slides it down to a
 * resting line. Start copies the box's typeBoxPrevious to its child buttons. Releasing the back
 * button either just closes the box, or first reopens the option box when a gameplay scene is
 * loaded.
 */
using UnityEngine;


public class BoxCreditsControl : MonoBehaviour
{
    public enum BoxItem { boxCredits, buttonBack };

    public BoxItem boxId;

    /// <summary>
    /// Which box opened this one, as a GameConstant value; the opener sets it after getBoxCredits
    /// returns.
    /// </summary>
    public int typeBoxPrevious;

    //real variable
    private float screenHeight;

    private float speed;

    //toa do Oy
    private float anchorY;

    //automatically called function when gameObject is enable
    void OnEnable()
    {
        if (boxId == BoxItem.boxCredits)
        {
            screenHeight = 2f * Camera.main.orthographicSize;

            Vector3 position = Vector3.zero;
            Vector3 boxSize = gameObject.GetComponent<Renderer>().bounds.size;

            position.x = Camera.main.transform.position.x;
            // Example with the camera at y 0: orthographicSize 5 gives screenHeight 10, so a box 2
            // units tall starts at y 7 and rests at anchorY 4, with its top edge on the view's top
            // at y 5.
            position.y = screenHeight / 2 + boxSize.y;

            transform.position = position;
            transform.rotation = transform.rotation;

            speed = 30f;
            anchorY = screenHeight / 2 - boxSize.y / 2;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (boxId == BoxItem.boxCredits)
        {
            // The result includes the box's own transform as well as nested buttons, so the box
            // also copies the value onto itself.
            Transform[] childs = GetComponentsInChildren<Transform>();
            for (int i = 0; i < childs.Length; ++i)
            {
                BoxCreditsControl boxControl = childs[i].GetComponent<BoxCreditsControl>();
                if (boxControl != null)
                {
                    boxControl.typeBoxPrevious = this.typeBoxPrevious;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (boxId == BoxItem.boxCredits)
        {
            Vector3 position = transform.position;

            if (position.y > anchorY)
            {
                // Moves a fixed 0.3 units per frame, not scaled by Time.deltaTime, so the slide
                // lasts a set number of frames; from 7 down to 4 takes 10 frames.
                transform.Translate(Vector3.down * speed * 0.01f);
            }
            else if (position.y < anchorY)
            {
                // Snaps back when the last step overshoots below the anchor, so the box ends
                // exactly on it.
                position.y = anchorY;
                transform.position = position;

            }
        }
    }

    void OnMouseDown()
    {
        // Shrinks by 0.1 on press, and OnMouseUp adds it back to give a press effect; the two must
        // stay paired or the scale drifts.
        Vector3 scale = transform.localScale;
        float ratioScale = 0.1f;
        scale.x -= ratioScale;
        scale.y -= ratioScale;
        transform.localScale = scale;
    }

    void OnMouseUp()
    {
        Vector3 scale = transform.localScale;
        float ratioScale = 0.1f;
        scale.x += ratioScale;
        scale.y += ratioScale;
        transform.localScale = scale;

        // Unity calls OnMouseUp on release even after the pointer has left the object, so the back
        // action runs in that case too.
        ButtonBackProcessing();
    }

    void ButtonBackProcessing()
    {
        if (typeBoxPrevious == GameConstant.notPreviousBox)
        {
            BoxController.DisableBoxObject(transform.parent.gameObject);
        }
        else
        {
            // The option box is reopened only where a GamePlayManager exists, and it is marked as
            // coming from pause so that its back button returns to the pause box.
            if (FindObjectOfType(typeof(GamePlayManager)) != null)
            {
                GameObject boxOption = Camera.main.GetComponent<BoxController>().getBoxOption();
                boxOption.GetComponent<BoxOptionControl>().typeBoxPrevious = GameConstant.preIsBoxPause;
            }

            BoxController.DisableBoxObject(transform.parent.gameObject);
        }
    }
}
