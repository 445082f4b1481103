/*
 * Runs the options box and its credits, rating and back buttons, with one script type whose boxId
 * picks the role. On enable the box is placed above the view, and Update slides it down to rest.
 * Start copies typeBoxPrevious to the buttons and sets the sound and music toggles from
 * GameManager. Button releases open the credits box, open the store page, or go back to the pause
 * box or simply close. The toggle handlers write the choices back to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxOptionControl : MonoBehaviour
{
    public enum BoxItem { boxOption, buttonCredits, buttonRating, buttonBack };

    public BoxItem boxId;

    /// <summary>
    /// Origin marker; notPreviousBox means the box was opened with nothing to return to.
    /// </summary>
    public int typeBoxPrevious;

    public Toggle buttonSound;
    public Toggle buttonMusic;

    //real variable
    private float screenHeight;

    private float speed;

    //toa do Oy
    private float anchorY;

    //automatically called function when gameObject is enable
    void OnEnable()
    {
        if (boxId == BoxItem.boxOption)
        {
            screenHeight = 2f * Camera.main.orthographicSize;

            Vector3 position = Vector3.zero;

            Vector3 boxSize = gameObject.GetComponent<Renderer>().bounds.size;

            position.x = Camera.main.transform.position.x;
            // The box starts one box height above the top edge; for example, size 5 and height 2
            // start it at y 7 and rest it at 4.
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
        if (boxId == BoxItem.boxOption)
        {
            Transform[] childs = GetComponentsInChildren<Transform>();
            for (int i = 0; i < childs.Length; ++i)
            {
                BoxOptionControl boxControl = childs[i].GetComponent<BoxOptionControl>();
                if (boxControl != null)
                {
                    boxControl.typeBoxPrevious = this.typeBoxPrevious;
                }
            }

            // Runs on the first enable only, so the toggles show GameManager's values as they were
            // then.
            buttonSound.isOn = GameManager.playSound;
            buttonMusic.isOn = GameManager.playMusic;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (boxId == BoxItem.boxOption)
        {
            Vector3 position = transform.position;

            if (position.y > anchorY)
            {
                // Moves 0.3 units per frame regardless of frame time.
                transform.Translate(Vector3.down * speed * 0.01f);
            }
            else if (position.y < anchorY)
            {
                // Clamps an overshoot so the box rests exactly on anchorY.
                position.y = anchorY;
                transform.position = position;

            }
        }
    }

    void OnMouseDown()
    {
        // The press shrink is undone by the matching growth in OnMouseUp.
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

        // The box itself falls to default and does nothing on release.
        switch (boxId)
        {
            case BoxItem.buttonCredits:
                ButtonCreditsProcessing();
                break;
            case BoxItem.buttonRating:
                ButtonRatingProcessing();
                break;
            case BoxItem.buttonBack:
                ButtonBackProcessing();
                break;
            default:
                break;
        }
    }

    void ButtonCreditsProcessing()
    {
        GameObject boxCredits = Camera.main.GetComponent<BoxController>().getBoxCredits();
        // Tells the credits box it came from options, so its back button reopens them.
        boxCredits.GetComponent<BoxCreditsControl>().typeBoxPrevious = GameConstant.preIsBoxOption;

        // Credits open before this box is closed, which keeps the count above zero.
        BoxController.DisableBoxObject(transform.parent.gameObject);
    }

    void ButtonRatingProcessing()
    {
        // The market scheme opens the app's page in the Android store app, and
        // GameConstant.android_AppID supplies the package id.
        Application.OpenURL("market://details?id=" + GameConstant.android_AppID);
    }

    void ButtonBackProcessing()
    {
        // Start copied the origin to this button on the first opening only, so it is read from the
        // box as it was opened this time.
        typeBoxPrevious = transform.parent.GetComponent<BoxOptionControl>().typeBoxPrevious;

        if (typeBoxPrevious == GameConstant.notPreviousBox)
        {
            BoxController.DisableBoxObject(transform.parent.gameObject);
        }
        else
        {
            // The pause box opens first, and then this one is hidden.
            Camera.main.GetComponent<BoxController>().getBoxPause();

            BoxController.DisableBoxObject(transform.parent.gameObject);
        }
    }

    public void ButtonSoundClicked()
    {
        // Reads the toggle's current state, so this must run after the toggle has changed.
        GameManager.playSound = buttonSound.isOn;
    }

    public void ButtonMusicClicked()
    {
        GameManager.playMusic = buttonMusic.isOn;

        // Applies the choice at once to the main camera's AudioSource.
        if (!GameManager.playMusic)
        {
            Camera.main.GetComponent<AudioSource>().Stop();
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().Play();
        }
    }
}
