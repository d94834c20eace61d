// Stand-in for the Pangle ad SDK (ByteDance.Union), not the SDK: a plain ad service that serves
// ads at once, with the members the game calls. A load calls the listener back with a new ad, a show
// calls the interaction listener's OnAdShow then OnAdClose. No network, no real ads, no downloads.
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();
    }

    public enum AdOrientation { Horizontal }

    public sealed class AdSlot
    {
        internal int adCount = 1;

        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();

            /// <summary>
            /// The stub ignores every setting but the ad count; the real builder sends them with
            /// the ad request, and the code id names the ad slot.
            /// </summary>
            public Builder SetCodeId(string codeId) => this;
            public Builder SetSupportDeepLink(bool support) => this;
            public Builder SetImageAcceptedSize(int width, int height) => this;
            public Builder SetOrientation(AdOrientation orientation) => this;
            public Builder SetExpressViewAcceptedSize(float width, float height) => this;

            public Builder SetAdCount(int count)
            {
                slot.adCount = count;
                return this;
            }

            public AdSlot Build() => slot;
        }
    }

    public sealed class AdNative
    {
        /// <summary>
        /// Answers at once, inside this call, and never with OnError; the real SDK loads over the
        /// network and calls back later, with OnExpressAdLoad or OnError.
        /// </summary>
        public void LoadExpressInterstitialAd(AdSlot slot, IExpressAdListener listener)
        {
            var ads = new List<ExpressAd>();
            for (int i = 0; i < slot.adCount; i++)
                ads.Add(new ExpressAd());
            listener.OnExpressAdLoad(ads);
        }

        public void LoadFullScreenVideoAd(AdSlot slot, IFullScreenVideoAdListener listener)
        {
            listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd());
            listener.OnFullScreenVideoCached();
        }
    }

    public sealed class ExpressAd
    {
        internal static readonly List<ExpressAd> loaded = new List<ExpressAd>();
        public readonly int handle;

        internal ExpressAd()
        {
            handle = loaded.Count;
            loaded.Add(this);
        }

        public void SetDownloadListener(IAppDownloadListener listener) { }
    }

    public sealed class NativeAdManager
    {
        static readonly NativeAdManager instance = new NativeAdManager();

        public static NativeAdManager Instance() => instance;

        public void ShowExpressInterstitialAd(AndroidJavaObject activity, int handle, IExpressAdInteractionListener listener)
        {
            var ad = ExpressAd.loaded[handle];
            // Show and close come at once, with no ad on screen; the real SDK reports the close
            // only when the user dismisses the ad.
            listener.OnAdShow(ad);
            listener.OnAdClose(ad);
        }
    }

    public sealed class FullScreenVideoAd
    {
        IFullScreenVideoAdInteractionListener listener;

        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener) => this.listener = listener;
        public void SetDownloadListener(IAppDownloadListener listener) { }

        public void ShowFullScreenVideoAd()
        {
            listener?.OnAdShow();
            listener?.OnVideoComplete();
            listener?.OnAdClose();
        }
    }

    public sealed class ExpressFullScreenVideoAd { }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    public interface IExpressAdListener
    {
        void OnError(int code, string message);
        void OnExpressAdLoad(List<ExpressAd> ads);
    }

    public interface IExpressAdInteractionListener
    {
        void OnAdClicked(ExpressAd ad);
        void OnAdShow(ExpressAd ad);
        void OnAdViewRenderError(ExpressAd ad, int code, string message);
        void OnAdViewRenderSucc(ExpressAd ad, float width, float height);
        void OnAdClose(ExpressAd ad);
    }

    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
        void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad);
        void OnFullScreenVideoCached();
    }

    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnSkippedVideo();
    }

    /// <summary>The game implements none; AdDislike hands one to the ad's Java object.</summary>
    public interface IDislikeInteractionListener { }

    public sealed class DislikeInteractionCallback
    {
        public DislikeInteractionCallback(IDislikeInteractionListener listener) { }
    }
}
