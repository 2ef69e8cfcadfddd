/*
 * Shows rewarded videos through the ad service; JGameManager waits for no result from it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowRewardedVideo()
    {
        Advertisement.Show("rewardedVideo");
    }
}
