/*
 * Handles the not-enough-coins prompt and its yes and no buttons, which all share this script and
 * are told apart by boxId. When enabled, the box is centred on the camera's x at y 0 with no
 * slide, and Start copies its typeBoxPrevious to the buttons. Yes opens the store and passes on
 * the origin. No returns to the box that led here, either the you-die box after save-me or the
 * power-up box, and then closes the prompt.
 */
using UnityEngine;

public class BoxNotEnoughCoin : MonoBehaviour
{
    public enum BoxItem { boxNotEnoughCoins, buttonYes, buttonNo }

    /// <summary>
    /// The origin box as a GameConstant value, set by whoever opened this prompt.
    /// </summary>
    public int typeBoxPrevious;

    public BoxItem boxId;

    //automatically called function when gameObject is enable
    void OnEnable()
    {
        if (boxId == BoxItem.boxNotEnoughCoins)
        {
            Vector3 position = Vector3.zero;

            // y stays 0, so the prompt sits at world height 0 instead of sliding in.
            position.x = Camera.main.transform.position.x;

            transform.position = position;
            transform.rotation = transform.rotation;
        }
    }

    //function call first
    void Start()
    {
        if (boxId == BoxItem.boxNotEnoughCoins)
        {
            Transform[] childs = GetComponentsInChildren<Transform>();
            for (int i = 0; i < childs.Length; ++i)
            {
                BoxNotEnoughCoin boxControl = childs[i].GetComponent<BoxNotEnoughCoin>();
                if (boxControl != null)
                {
                    boxControl.typeBoxPrevious = this.typeBoxPrevious;
                }
            }
        }
    }
    //function update per frame
    void Update()
    {

    }

    //automatically call function when mouse down
    void OnMouseDown()
    {
        Vector3 scale = transform.localScale;
        float ratioScale = 0.1f;
        scale.x -= ratioScale;
        scale.y -= ratioScale;
        transform.localScale = scale;
    }
    //automatically call function when mouse up
    void OnMouseUp()
    {
        Vector3 scale = transform.localScale;
        float ratioScale = 0.1f;
        scale.x += ratioScale;
        scale.y += ratioScale;
        transform.localScale = scale;

        // Only the buttons act on release; the box itself just shows the press scaling.
        switch (boxId)
        {
            case BoxItem.buttonYes:
                ButtonYesProcessing();
                break;
            case BoxItem.buttonNo:
                ButtonNoProcessing();
                break;
            default:
                break;
        }
    }

    void ButtonYesProcessing()
    {
        // Start copied the origin to this button on the first opening only, so it is read from the
        // box as it was opened this time.
        typeBoxPrevious = transform.parent.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious;
        // The store opens before this prompt is closed, so the open-box count never drops to zero
        // between them.
        GameObject boxStore = Camera.main.GetComponent<BoxController>().getBoxStore();
        // The store receives the same origin so it can route back to it.
        boxStore.GetComponent<BoxStoreControl>().typeBoxPrevious = typeBoxPrevious;

        BoxController.DisableBoxObject(transform.parent.gameObject);
    }
    void ButtonNoProcessing()
    {
        typeBoxPrevious = transform.parent.GetComponent<BoxNotEnoughCoin>().typeBoxPrevious;
        // Any other origin just closes the prompt without opening another box.
        if (typeBoxPrevious == GameConstant.preIsBoxSaveMe)
        {
            Camera.main.GetComponent<BoxController>().getBoxYouDie();
        }
        else if (typeBoxPrevious == GameConstant.preIsBoxPowerUp)
        {
            Camera.main.GetComponent<BoxController>().getBoxPowerUp();
        }

        BoxController.DisableBoxObject(transform.parent.gameObject);
    }
}
