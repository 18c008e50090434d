/*
 * Starts the Fyber SDK for one user and keeps at most one ready offerwall ad. Construction starts
 * the SDK with device-derived extra parameters and requests an offerwall. The availability
 * callbacks store or clear the ad, and ShowOfferWall starts the stored ad, then requests another.
 * If the user id or config is null, nothing is set up.
 */
using GiftCore;
using UnityEngine;
using System;
using GiftNewwork;
using System.Collections.Generic;
using FyberPlugin;

namespace GiftCore.Offerwall
{
    public class FyberOfferwall : BaseOfferwall , RequestCallback, AdCallback
    {

        /// <summary>
        /// Null means no offerwall is ready; only OFFER_WALL-format ads are kept here.
        /// </summary>
        public Ad ofwAd;

        private OfferWallRequester _offerWallRequester;

        public FyberOfferwall( String userId, GiftOwConfig.OfferConfig owConfigOfferwall)
        {
            Init(userId, owConfigOfferwall);
        }

        private void Init(String userId, GiftOwConfig.OfferConfig owConfigOfferwall)
        {
            if (owConfigOfferwall == null || userId == null)
            {
                // Returning here leaves both the requester and ofwAd null, so ShowOfferWall does
                // nothing afterwards.
                return;
            }

            //指定uid;appid
            Dictionary<String, String> parameters = new Dictionary<String, String>();

            parameters.Add("pub1", DeviceCommonInfoFetcher.DeviceId());
            parameters.Add("pub2", DeviceCommonInfoFetcher.AdvertiseId());
            // pub3 is the platform string joined directly to the product name, with no separator.
            parameters.Add("pub3", DeviceCommonInfoFetcher.Platform() + Application.productName);
            Fyber.With(owConfigOfferwall.app_id)
                .WithUserId(userId)
                .WithSecurityToken(owConfigOfferwall.client_secret)
                .WithParameters(parameters)
                .Start();

            _offerWallRequester = OfferWallRequester.Create()
                .CloseOnRedirect(false)
                .WithCallback(this);
            if (_offerWallRequester != null )
            {
                _offerWallRequester.Request();
            }

            // Native SDK errors are only logged.
            FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
        }

        public void OnRequestError(RequestError error) 
        {
            Debug.Log("OnRequestError: " + error.Description);
        }

        public void OnAdAvailable(Ad ad) 
        {
            Debug.Log("[offerwall] : fyberOnAdAvailable");
            if (ad.AdFormat == AdFormat.OFFER_WALL)
            {
                ofwAd = ad;
            }
        }

        public void OnAdNotAvailable(AdFormat adFormat) 
        {
           Debug.Log("[offerwall] : fyberOnAdNotAvailable");
            if (adFormat == AdFormat.OFFER_WALL)
            {
                ofwAd = null;
            }
        }

        public override void ShowOfferWall() 
        {
            if (ofwAd != null)
            {
                ofwAd.WithCallback(this).Start();
                // The ad is cleared after starting so the same ad is not shown twice.
                ofwAd = null;
            }

            if (_offerWallRequester != null)
            {
                // A new request is made even when no ad was ready, so OnAdAvailable can supply the
                // next one.
                _offerWallRequester.Request ();
            }
        }

        // AdCallback methods

        public void OnAdStarted(Ad ad) 
        {
        }

        public void OnAdFinished(AdResult result) 
        {
        }

        public void OnNativeExceptionReceivedFromSDK(string message)
        {
            Debug.Log("[offerwall] : fyber +" + message);
        }
    }
}
