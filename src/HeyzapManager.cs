/*
 * Drives Heyzap ads: HeyzapStart starts the SDK, fetches a rewarded video and, after a two-second
 * coroutine wait, registers the display listeners and shows a top banner. A rewarded video carries
 * a reward code kept in rewardNum when it is shown; the completion listener reads that code to
 * pick the game manager action to grant, then fetches the next video. Interstitials are gated by a
 * counter that every request raises and every shown interstitial resets to zero.
 */
using UnityEngine;
using System.Collections;
using Heyzap;
using System;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeyzapManager : MonoBehaviour
{
    public GameManager _gameManager;
    public UnityEngine.UI.Button giftButton;
    public int interstitialCount;
    private int rewardNum;
    void Start()
    {
        
    }

    public void HeyzapStart()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        StartCoroutine(ListenerSet());
        LoadVideo();
    }

    // Shows the mediation test suite.
    public void TestMode()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    public void ShowInterstitial()
    {
        // Mode 0 shows on the second request since the last shown ad (count > 1), other modes on
        // the third (count > 2); only CallbackShow resets the count, so requests keep adding while
        // no ad appears.
        interstitialCount++;
        if(_gameManager.gameMode == 0)
        {
            if (interstitialCount > 1)
            {
                HZInterstitialAd.Show();
            }
        }
        else
        {
            if (interstitialCount > 2)
            {
                HZInterstitialAd.Show();
            }
        }

       
    }

    private void LoadVideo()
    {
        HZIncentivizedAd.Fetch();
    }

    public void ShowVideo(int num)
    {
        // Kept before showing because CallbackSuccess runs later from the listener and needs to
        // know what to grant.
        rewardNum = num;
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        else
        {
            LoadVideo();
            HZIncentivizedAd.Show();
        }
    }

    public void BannerOn()
    {
        var options = new HZBannerShowOptions();
        options.Position = HZBannerShowOptions.POSITION_TOP;
        HZBannerAd.ShowWithOptions(options);
    }

    private IEnumerator ListenerSet()
    {
        yield return new WaitForSeconds(2f);
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                CallbackSuccess();
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                CallbackFailed();
            }
        };
        HZIncentivizedAd.SetDisplayListener(listener);

        HZInterstitialAd.AdDisplayListener interstitialListener = delegate (string adState, string adTag)
        {
            if (adState.Equals("show"))
            {
                CallbackShow();
            }
        };
        HZInterstitialAd.SetDisplayListener(interstitialListener);
        BannerOn();
    }

    private void CallbackSuccess()
    {
        // Code 0 revives, 1 presses the gift button, 2 to 6 open theme 0 to 4 (code minus 2); any
        // other code grants nothing but still fetches the next video.
        if(rewardNum == 0)
        {
            _gameManager.Revive();
        }
        else if(rewardNum == 1)
        {
            giftButton.onClick.Invoke();
            
        }
        else if (rewardNum == 2)
        {
            _gameManager.ThemaOpen(0);
        }
        else if (rewardNum == 3)
        {
            _gameManager.ThemaOpen(1);
        }
        else if (rewardNum == 4)
        {
            _gameManager.ThemaOpen(2);
        }
        else if (rewardNum == 5)
        {
            _gameManager.ThemaOpen(3);
        }
        else if (rewardNum == 6)
        {
            _gameManager.ThemaOpen(4);
        }
        LoadVideo();
    }

    private void CallbackFailed()
    {
        
        LoadVideo();
    }
    private void CallbackShow()
    {
        interstitialCount = 0;
    }

   

}
