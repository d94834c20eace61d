/*
 * Singleton MonoBehaviour that owns two AdsCellInfo slots, one for interstitials and one for
 * full-screen video. Awake publishes Instance so that the ad listeners can write to the
 * information text. Start creates both slots, Ready starts loading both, PlayAds shows one by
 * type, and CloseAds drops the loaded ads. Calling Ready, PlayAds or CloseAds before Start runs
 * throws a null reference.
 */
using ByteDance.Union;
using UnityEngine;
using UnityEngine.UI;

public enum AdsType
{
    AdsType_Intersititial,
    AdsType_fullScreenVideoAd,
}
public class AdsManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the most recently awakened AdsManager wins.
    /// </summary>
    public static AdsManager Instance = null;

    ByteDance.Union.AdNative adNative;




    /// <summary>
    /// Null until Start runs.
    /// </summary>
    AdsCellInfo interstitialAd, fullScreenVideoAd;
    [SerializeField]
    public Text information;

    public AdsManager()
    {
        
    }


    private void Awake()
    {
        Instance = this;
       

    }

    #region 头条广告
    public void DisposeAds()
    {

        interstitialAd.DisposeAds();
        fullScreenVideoAd.DisposeAds();
    }
    private void Start() {

        interstitialAd = new AdsCellInfo(AdsType.AdsType_Intersititial);
        fullScreenVideoAd = new AdsCellInfo(AdsType.AdsType_fullScreenVideoAd);
        Debug.Log("init ads");
    }
    void Update () {
		
	}
    /// <summary>
    /// Both loads are asynchronous and run side by side; each result arrives later through its
    /// listener.
    /// </summary>
    public void Ready()//初始化 or 点击礼物盒
    {
        interstitialAd.LoadExpressInterstitialAd();
        fullScreenVideoAd.LoadFullScreenVideoAd();
    }

    public void PlayAds(AdsType type)
    {
        switch (type)
        {
            case AdsType.AdsType_Intersititial://插屏
                    interstitialAd.ShowExpressInterstitialAd();
               

                break;
            // Any type other than the interstitial falls through to full-screen video.
            case AdsType.AdsType_fullScreenVideoAd://全屏
            default:
                fullScreenVideoAd.ShowFullScreenVideoAd();
                break;
        }
    }
    // 关闭所有广告，销毁资源
    public void CloseAds()
    {
        Debug.Log("closeAds");

        DisposeAds();
    }
    #endregion

}
