/*
 * Initializes Unity Ads at start unless ads were removed, and shows rewarded or non-rewarded video
 * ads. A finished rewarded video grants three hints, switches the free-hints UI to its inactive
 * state and records the reward time in SaveParameters.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsUI : MonoBehaviour {

    public static UnityAdsUI Instance;

    public string RewardedVideoZoneId;
    public string NonRewardedVideoZoneId;

    public string AppID;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Ads are initialized only when ads are not removed and the platform supports them.
        if (!ControlCenter.Instance.IsAdRemove)
        {
            if (Advertisement.isSupported)
            {
                Advertisement.allowPrecache = true;
                Advertisement.Initialize(AppID, false);
            }
        }
    }

    public void ShowRewardedVideoAd()
    {
        // The rewarded ad is shown only when its zone is ready; otherwise a toast tells the user
        // that no offer is available.
        if (Advertisement.isReady(RewardedVideoZoneId))
        {
            ShowOptions options = new ShowOptions();
            options.pause = false;
            options.resultCallback = result =>
            {
                // Only a completed view gives the reward, so skipped or failed views grant
                // nothing.
                if (result == ShowResult.Finished)
                {
                    //Give Hints To The User..
                    ControlCenter.Instance.HintsLeft += 3;
                    ControlCenter.allGameObjects["FreeHintsLabel"].GetComponent<UILabel>().text = "Check Back Later For Free Hints!";
                    ControlCenter.allGameObjects["FreeHints"].GetComponent<UIButton>().isEnabled = false;
                    ControlCenter.allGameObjects["TVIcon"].GetComponent<UISprite>().spriteName = "Unblock_tv_icon_inactive";
                    // The time of the reward is saved in SaveParameters.getTime while the
                    // free-hints button stays disabled.
                    SaveParameters.Instance.getTime = System.DateTime.Now;
                }
            };
            Advertisement.Show(RewardedVideoZoneId, options);
        }
        else
        {
            AndroidToast.ShowToastNotification("Oops! No Offers Available! Try Again Later!");
        }
    }
    public void ShowNonRewardedVideoAd()
    {
        ShowOptions options = new ShowOptions();
        options.pause = false;
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
            {
                //Do Nothing..
            }
        };
        // Unlike the rewarded ad, this one is shown without a readiness check, and its result is
        // ignored.
        Advertisement.Show(NonRewardedVideoZoneId, options);
    }
}
