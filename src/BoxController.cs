/*
 * Lazily creates each popup box from its prefab, reuses the same instance on later requests, and
 * keeps a shared static count of open boxes. Each get method instantiates the box on first use,
 * reactivates it if hidden, adds one to the count and then shows or hides the banner ad.
 * DisableBoxObject hides a box, subtracts one, and hides the ad once the count falls to zero. Box
 * scripts elsewhere call a get method for the next box before disabling their own, so the count
 * stays above zero during the swap and the ad is not hidden in between. Ad calls go through a
 * GoogleAdmob component on the main camera.
 */
using UnityEngine;

public class BoxController : MonoBehaviour
{
    /// <summary>
    /// Static so DisableBoxObject can reach it without an instance, and shared by every
    /// BoxController. Every get call adds one even when the box was already active, so each call
    /// needs one matching DisableBoxObject to bring the count back to zero.
    /// </summary>
    public static int numberOfMessageBox = 0;

    public GameObject boxCreditsPrefab;
    public GameObject boxNotEnoughCoinPrefab;
    public GameObject boxOptionPrefab;
    public GameObject boxPausePrefab;
    public GameObject boxPowerUpPrefab;
    public GameObject boxRecordPrefab;
    public GameObject boxSaveMePrefab;
    public GameObject boxStorePrefab;
    public GameObject boxYouDiePrefab;

    /// <summary>
    /// Cached instances that stay null until the matching get method runs; after that the same
    /// object is reused.
    /// </summary>
    private GameObject boxCredits;
    private GameObject boxNotEnoughCoin;
    private GameObject boxOption;
    private GameObject boxPause;
    private GameObject boxPowerUp;
    private GameObject boxRecord;
    private GameObject boxSaveMe;
    private GameObject boxStore;
    private GameObject boxYouDie;

    public GameObject getBoxCredits()
    {
        if (boxCredits == null)
        {
            boxCredits = Instantiate(boxCreditsPrefab);
        }
        if (!boxCredits.activeInHierarchy)
        {
            boxCredits.SetActive(true);
        }

        numberOfMessageBox += 1;

        // Unlike the other getters, the credits box hides the ad rather than showing it.
        HideGoogleAds();

        return boxCredits;
    }

    public GameObject getBoxNotEnoughCoin()
    {
        if (boxNotEnoughCoin == null)
        {
            boxNotEnoughCoin = Instantiate(boxNotEnoughCoinPrefab);
        }
        if (!boxNotEnoughCoin.activeInHierarchy)
        {
            boxNotEnoughCoin.SetActive(true);
        }

        numberOfMessageBox += 1;

        ShowGoogleAds();

        return boxNotEnoughCoin;
    }

    public GameObject getBoxOption()
    {
        if (boxOption == null)
        {
            boxOption = Instantiate(boxOptionPrefab);
        }
        if (!boxOption.activeInHierarchy)
        {
            boxOption.SetActive(true);
        }

        numberOfMessageBox += 1;

        ShowGoogleAds();

        return boxOption;
    }

    public GameObject getBoxPause()
    {
        if (boxPause == null)
        {
            boxPause = Instantiate(boxPausePrefab);
        }

        if (!boxPause.activeInHierarchy)
        {
            boxPause.SetActive(true);
        }

        numberOfMessageBox += 1;

        ShowGoogleAds();

        return boxPause;
    }

    public GameObject getBoxPowerUp()
    {
        if (boxPowerUp == null)
        {
            boxPowerUp = Instantiate(boxPowerUpPrefab);
        }
        if (!boxPowerUp.activeInHierarchy)
        {
            boxPowerUp.SetActive(true);
        }

        numberOfMessageBox += 1;

        ShowGoogleAds();

        return boxPowerUp;
    }

    public GameObject getBoxRecord()
    {
        if (boxRecord == null)
        {
            boxRecord = Instantiate(boxRecordPrefab);
        }
        if (!boxRecord.activeInHierarchy)
        {
            boxRecord.SetActive(true);
        }

        numberOfMessageBox += 1;

        ShowGoogleAds();

        return boxRecord;
    }

    public GameObject getBoxSaveMe()
    {
        if (boxSaveMe == null)
        {
            boxSaveMe = Instantiate(boxSaveMePrefab);
        }
        if (!boxSaveMe.activeInHierarchy)
        {
            boxSaveMe.SetActive(true);
        }

        numberOfMessageBox += 1;


        // The save-me box counts as open but leaves the ad state as it is.
        return boxSaveMe;
    }

    public GameObject getBoxStore()
    {
        if (boxStore == null)
        {
            boxStore = Instantiate(boxStorePrefab);
        }
        if (!boxStore.activeInHierarchy)
        {
            boxStore.SetActive(true);
        }

        numberOfMessageBox += 1;

        ShowGoogleAds();

        return boxStore;
    }

    public GameObject getBoxYouDie()
    {
        if (boxYouDie == null)
        {
            boxYouDie = Instantiate(boxYouDiePrefab);
        }
        if (!boxYouDie.activeInHierarchy)
        {
            boxYouDie.SetActive(true);
        }

        numberOfMessageBox += 1;

        ShowGoogleAds();

        return boxYouDie;
    }

    public static void DisableBoxObject(GameObject obj)
    {
        obj.SetActive(false);

        numberOfMessageBox -= 1;

        // Example: two open boxes give a count of 2; closing one leaves 1 and the ad stays;
        // closing the second gives 0 and the ad is hidden.
        if (numberOfMessageBox <= 0)
        {
            HideGoogleAds();
        }
    }

    static void ShowGoogleAds()
    {
        // Without a GoogleAdmob component this does nothing, and the ShowingAds check keeps
        // ShowAds from being called while an ad is already up.
        GoogleAdmob ad = Camera.main.GetComponent<GoogleAdmob>();
        if (ad != null && !ad.ShowingAds())
        {
            ad.ShowAds();
        }
    }

    static void HideGoogleAds()
    {
        // Mirrors ShowGoogleAds: it does nothing without the component or when no ad is showing.
        GoogleAdmob ad = Camera.main.GetComponent<GoogleAdmob>();
        if (ad != null && ad.ShowingAds())
        {
            ad.HideAds();
        }
    }
}
