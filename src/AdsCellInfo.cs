/*
 * Wraps one Pangle ad slot for the game. A Load method builds an AdSlot and asks a lazily created
 * AdNative to load it, passing a listener that holds a reference back to this instance. When the
 * SDK calls back, that listener stores the loaded ad in a private field, and the matching Show
 * method plays whatever is stored there. A load must finish before Show is called; otherwise Show
 * takes its error branch. Every listener writes status text to AdsManager.Instance.information, so
 * AdsManager must have run Awake before any ad activity starts.
 */
using ByteDance.Union;
using UnityEngine;

public class AdsCellInfo
{

    /// <summary>
    /// Kind of ad given by AdsManager; none of the methods here branch on it.
    /// </summary>
    private  AdsType type;

    /// <summary>
    /// Set by ExpressAdListener.OnExpressAdLoad and read by ShowExpressInterstitialAd; showing the
    /// ad does not clear it, so the same ad can be shown again until DisposeAds runs.
    /// </summary>
    private ByteDance.Union.ExpressAd mExpressInterstitialAd;
    /// <summary>
    /// Set by the full-screen load listener once loading succeeds and cleared after one show, so
    /// every show needs a fresh load.
    /// </summary>
    private ByteDance.Union.FullScreenVideoAd fullScreenVideoAd;

    /// <summary>
    /// Android activity handle, filled on the first GetActivity call and then reused.
    /// </summary>
    AndroidJavaObject activity;

    public AdsCellInfo(AdsType _type)
    {
        
        type = _type;
    }

    #region 全屏视频
    /// <summary>
    /// Backing field for the AdNative property below, which creates it on first use.
    /// </summary>
    private AdNative adNative;
    // 加载全屏视频
    public void LoadFullScreenVideoAd()
    {

        // Requests a horizontal slot with 1080x1920 images and deep links allowed.
        ByteDance.Union.AdSlot adSlot = new ByteDance.Union.AdSlot.Builder()
        .SetCodeId("YOUR_FULLSCREEN_VIDEO_CODE_ID")
       .SetSupportDeepLink(true)
       .SetImageAcceptedSize(1080, 1920)
       .SetOrientation(ByteDance.Union.AdOrientation.Horizontal)
       .Build();
        
        // Loading is asynchronous: fullScreenVideoAd is set only when OnFullScreenVideoAdLoad
        // runs, so calling Show right after this line still finds null.
        AdNative.LoadFullScreenVideoAd(adSlot, new FullScreenVideoAdListener(this));
    }

    //播放全屏视频
    public void ShowFullScreenVideoAd()
    {
        // Null here means no load has completed since the last show or dispose.
        if (fullScreenVideoAd == null)
        {
            Debug.LogError("请先加载广告");
            AdsManager.Instance.information.text = "请先加载广告";
            return;
        }
        fullScreenVideoAd.ShowFullScreenVideoAd();
        // After this, a second Show without a new Load takes the error branch above.
        fullScreenVideoAd = null;
    }
    #endregion

    #region 全屏3.2版本
    /// <summary>
    /// Uses the same slot settings and the same listener type as LoadFullScreenVideoAd, so the
    /// loaded ad also lands in fullScreenVideoAd.
    /// </summary>
    public void LoadExpressFullScreenVideoAd()
    {

        ByteDance.Union.AdSlot adSlot = new ByteDance.Union.AdSlot.Builder()
       .SetCodeId("YOUR_FULLSCREEN_VIDEO_CODE_ID")
      .SetSupportDeepLink(true)
      .SetImageAcceptedSize(1080, 1920)
      .SetOrientation(ByteDance.Union.AdOrientation.Horizontal)
      .Build();

        AdNative.LoadFullScreenVideoAd(adSlot, new FullScreenVideoAdListener(this));
    }

    //播放全屏视频
    public void ShowExpressFullScreenVideoAd()
    {
        if (fullScreenVideoAd == null)
        {
            Debug.LogError("请先加载广告");
            AdsManager.Instance.information.text = "请先加载广告";
            return;
        }
        // This shares the fullScreenVideoAd field with ShowFullScreenVideoAd, so either method
        // consumes the ad that either load produced.
        fullScreenVideoAd.ShowFullScreenVideoAd();
        fullScreenVideoAd = null;
    }
    #endregion

    /// <summary>
    /// Creates the SDK AdNative the first time a load needs it, then reuses that one object for
    /// every later load from this instance.
    /// </summary>
    private  ByteDance.Union.AdNative AdNative
    {
        get
        {
            if (adNative == null)
            {
                adNative = ByteDance.Union.SDK.CreateAdNative();
            }
            return adNative;
        }
    }

    #region 插屏
    //加载插屏
    public void LoadExpressInterstitialAd()
    {
        // Asks for one express ad with an accepted view width of 350 and a height of 0, plus a
        // 1080x1920 image size.
        ByteDance.Union.AdSlot adSlot=new ByteDance.Union.AdSlot.Builder()
             .SetCodeId("YOUR_INTERSTITIAL_CODE_ID")
            .SetExpressViewAcceptedSize(350, 0)
            .SetSupportDeepLink(true)
            .SetAdCount(1)
            .SetImageAcceptedSize(1080, 1920)
            .Build();

        // The listener stores type 2, but its load callback does not read that value.
        AdNative.LoadExpressInterstitialAd(adSlot, new ExpressAdListener(this, 2));
    }

    public void ShowExpressInterstitialAd()
    {

        if (mExpressInterstitialAd == null)
        {
            Debug.LogError("请先加载广告");
            AdsManager.Instance.information.text = "请先加载广告";
            return;
        }

        // Type 2 (interstitial) only shows up in this listener's log lines. The download listener is attached
        // before the show call so that download progress started from the ad reaches the text
        // field.
        ExpressAdInteractionListener adInteractionListener = new ExpressAdInteractionListener(this, 2);
        mExpressInterstitialAd.SetDownloadListener(new AppDownloadListener(this));
        // Passes the current Unity activity and the ad's native handle to the SDK's interstitial
        // display call.
        NativeAdManager.Instance().ShowExpressInterstitialAd(GetActivity(), mExpressInterstitialAd.handle, adInteractionListener);

    }
    #endregion

    /// <summary>
    /// Reads UnityPlayer.currentActivity through JNI once and caches it. This works only in an
    /// Android player.
    /// </summary>
    public  AndroidJavaObject GetActivity()
    {
        if (activity == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }
    /// <summary>
    /// Drops both ad references so that later Show calls take their error branch until a new load
    /// completes.
    /// </summary>
    public void DisposeAds()
    {
        if (mExpressInterstitialAd != null)
        {
            mExpressInterstitialAd = null;
        }
        if (fullScreenVideoAd != null)
        {
            fullScreenVideoAd = null;
        }
    }


    #region 广告监听

    // 下载监听器
    private sealed class AppDownloadListener : IAppDownloadListener
    {
        /// <summary>
        /// Each download callback below writes a fixed status message to the log and the text
        /// field; the byte counts and names it receives are not used.
        /// </summary>
        AdsCellInfo adsCellInfo;
        public AppDownloadListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }

        /// <summary>
        /// Idle state gets no message.
        /// </summary>
        public void OnIdle()
        {

        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {

            Debug.Log("下载中，点击下载区域暂停");
            AdsManager.Instance.information.text = "下载中，点击下载区域暂停";
        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {

            Debug.Log("下载暂停，点击下载区域继续");
            AdsManager.Instance.information.text = "下载暂停，点击下载区域继续";
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {

            Debug.LogError("下载失败，点击下载区域重新下载");
            AdsManager.Instance.information.text = "下载失败，点击下载区域重新下载";
        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {

            Debug.Log("下载完成，点击下载区域重新下载");
            AdsManager.Instance.information.text = "下载完成，点击下载区域重新下载";
        }

        public void OnInstalled(string fileName, string appName)
        {

            Debug.Log("安装完成，点击下载区域打开");
            AdsManager.Instance.information.text = "安装完成，点击下载区域打开";
        }
    }
    //广告监听
    private sealed class ExpressAdListener : IExpressAdListener
    {
        AdsCellInfo adsCellInfo;
        int type;
        /// <summary>
        /// Writes to the text field as soon as it is constructed, which happens when the load is
        /// requested and before any result arrives.
        /// </summary>
        public ExpressAdListener(AdsCellInfo info, int type)//1:banner,2:interstitial
        {
            adsCellInfo = info;
            this.type = type;
            AdsManager.Instance.information.text = "ExpressAdListener";
        }


        public void OnError(int code, string message)
        {
            Debug.LogError("onExpressAdError: " + message);
            AdsManager.Instance.information.text = "onExpressAdError";
        }

        /// <summary>
        /// Keeps only the first ad in the list. An empty list leaves mExpressInterstitialAd
        /// unchanged.
        /// </summary>
        public void OnExpressAdLoad(System.Collections.Generic.List<ExpressAd> ads)
        {
            Debug.LogError("OnExpressAdLoad");
            AdsManager.Instance.information.text = "OnExpressAdLoad";
            foreach (var item in ads)
            {
                adsCellInfo.mExpressInterstitialAd = item;
                break;
            }


        }
    }



    //广告监听
    private sealed class ExpressAdInteractionListener : IExpressAdInteractionListener
    {
        AdsCellInfo adsCellInfo;
        int type;
        public ExpressAdInteractionListener(AdsCellInfo info, int type)//1:banner,2:interstitial
        {
            adsCellInfo = info;
            this.type = type;
        }

        public void OnAdClicked(ExpressAd ad)
        {
            Debug.LogError("express OnAdClicked,type:" + type);
        }

        public void OnAdShow(ExpressAd ad)
        {
            Debug.LogError("express OnAdShow,type:" + type);
        }

        public void OnAdViewRenderError(ExpressAd ad, int code, string message)
        {
            Debug.LogError("express OnAdViewRenderError,type:" + type);
        }

        public void OnAdViewRenderSucc(ExpressAd ad, float width, float height)
        {
            Debug.LogError("express OnAdViewRenderSucc,type:" + type);
        }

        public void OnAdClose(ExpressAd ad)
        {
            Debug.LogError("express OnAdClose,type:" + type);
        }
    }
    //全屏视频监听（3.2版本）
    private sealed class ExpressFullScreenVideoAdListener : IFullScreenVideoAdListener
    {
        /// <summary>
        /// Handles callbacks the same way as FullScreenVideoAdListener below.
        /// </summary>
        AdsCellInfo adsCellInfo;
        public ExpressFullScreenVideoAdListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public void OnError(int code, string message)
        {
            Debug.LogError("OnFullScreenError: " + message);
            AdsManager.Instance.information.text = "OnFullScreenError: " + message;
        }

        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            Debug.Log("OnFullScreenAdLoad");
            AdsManager.Instance.information.text = "OnFullScreenAdLoad";
            // Both listeners are attached before the ad is stored, so events from a later show
            // reach the text field.
            ad.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(adsCellInfo));
            ad.SetDownloadListener(new AppDownloadListener(adsCellInfo));
            adsCellInfo.fullScreenVideoAd = ad;
        }

        /// <summary>
        /// Does nothing, so an ad delivered through this callback is never stored.
        /// </summary>
        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad)
        {

        }

        public void OnFullScreenVideoCached()
        {
            Debug.Log("OnFullScreenVideoCached");
            AdsManager.Instance.information.text = "OnFullScreenVideoCached";
        }
    }
    //全屏视频监听
    private sealed class FullScreenVideoAdListener : IFullScreenVideoAdListener
    {
        AdsCellInfo adsCellInfo;
        public FullScreenVideoAdListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public void OnError(int code, string message)
        {
            Debug.LogError("OnFullScreenError: " + message);
            AdsManager.Instance.information.text = "OnFullScreenError: " + message;
        }

        /// <summary>
        /// Does nothing, so an express full-screen ad is never kept for ShowFullScreenVideoAd.
        /// </summary>
        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad)
        {

        }

        /// <summary>
        /// This is the only path that makes fullScreenVideoAd non-null.
        /// </summary>
        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            Debug.Log("OnFullScreenAdLoad");
            AdsManager.Instance.information.text = "OnFullScreenAdLoad";
            ad.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(adsCellInfo));
            ad.SetDownloadListener(new AppDownloadListener(adsCellInfo));
            adsCellInfo.fullScreenVideoAd = ad;

        }

        /// <summary>
        /// Only reports caching. Show can already run once the load callback above has stored the
        /// ad.
        /// </summary>
        public void OnFullScreenVideoCached()
        {
            Debug.Log("OnFullScreenVideoCached");
            AdsManager.Instance.information.text = "OnFullScreenVideoCached";
        }
    }
    //全屏回调
    private sealed class FullScreenAdInteractionListener : IFullScreenVideoAdInteractionListener
    {
        /// <summary>
        /// The callbacks below report playback events to the log and the text field only; closing
        /// or finishing the video does not start a reload.
        /// </summary>
        AdsCellInfo adsCellInfo;
        public FullScreenAdInteractionListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public void OnAdShow()
        {
            Debug.Log("fullScreenVideoAd show");
            AdsManager.Instance.information.text = "fullScreenVideoAd show";
        }

        public void OnAdVideoBarClick()
        {
            Debug.Log("fullScreenVideoAd bar click");
            AdsManager.Instance.information.text = "fullScreenVideoAd bar click";
        }

        public void OnAdClose()
        {
            Debug.Log("fullScreenVideoAd close");
            AdsManager.Instance.information.text = "fullScreenVideoAd close";
        }

        public void OnVideoComplete()
        {
            Debug.Log("fullScreenVideoAd complete");
            AdsManager.Instance.information.text = "fullScreenVideoAd complete";
        }

        public void OnVideoError()
        {
            Debug.Log("fullScreenVideoAd OnVideoError");
            AdsManager.Instance.information.text = "fullScreenVideoAd OnVideoError";
        }

        public void OnSkippedVideo()
        {
            Debug.Log("fullScreenVideoAd OnSkippedVideo");
            AdsManager.Instance.information.text = "fullScreenVideoAd skipped";
        }
    }

    #endregion


}
