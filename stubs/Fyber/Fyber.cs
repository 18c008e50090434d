// Stand-in for the Fyber SDK (FyberPlugin): once started, an offer wall ad is available on each request; starting it reports start and finish.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { OFFER_WALL }

    public interface RequestCallback
    {
        void OnRequestError(RequestError error);
        void OnAdAvailable(Ad ad);
        void OnAdNotAvailable(AdFormat adFormat);
    }

    public interface AdCallback
    {
        void OnAdStarted(Ad ad);
        void OnAdFinished(AdResult result);
    }

    public class AdResult
    {
    }

    public class RequestError
    {
        public string Description { get; }
        internal RequestError(string description) { Description = description; }
    }

    public class FyberCallback
    {
        public static event Action<string> NativeError;
    }

    public class Fyber
    {
        /// <summary>Settings of the last Start(); null until the SDK is started.</summary>
        internal static Fyber Started;

        internal string appId, userId, securityToken;
        internal Dictionary<string, string> parameters = new Dictionary<string, string>();

        public static Fyber With(string appId)
        {
            return new Fyber { appId = appId };
        }

        public Fyber WithUserId(string userId)
        {
            this.userId = userId;
            return this;
        }

        public Fyber WithSecurityToken(string securityToken)
        {
            this.securityToken = securityToken;
            return this;
        }

        public Fyber WithParameters(Dictionary<string, string> parameters)
        {
            this.parameters = new Dictionary<string, string>(parameters);
            return this;
        }

        public void Start()
        {
            var pairs = new List<string>();
            foreach (var pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
            if (string.IsNullOrEmpty(appId))
            {
                Debug.Log("[Fyber] start refused: no app id");
                return;
            }
            Started = this;
            Debug.Log("[Fyber] start app " + appId + " user " + userId + " " + string.Join(" ", pairs));
        }
    }

    public class OfferWallRequester
    {
        bool closeOnRedirect;
        RequestCallback callback;

        public static OfferWallRequester Create()
        {
            return new OfferWallRequester();
        }

        public OfferWallRequester CloseOnRedirect(bool shouldCloseOnRedirect)
        {
            closeOnRedirect = shouldCloseOnRedirect;
            return this;
        }

        public OfferWallRequester WithCallback(RequestCallback callback)
        {
            this.callback = callback;
            return this;
        }

        /// <summary>Answers at once: an offer wall ad once the SDK is started, an error before.</summary>
        public void Request()
        {
            // In the Fyber SDK a request goes out over the network and its callback comes later;
            // this stub answers before Request returns, and with no callback set it does nothing
            // at all.
            if (callback == null) return;
            if (Fyber.Started == null)
            {
                callback.OnRequestError(new RequestError("Fyber SDK not started"));
                return;
            }
            callback.OnAdAvailable(new Ad(AdFormat.OFFER_WALL, Fyber.Started, closeOnRedirect));
        }
    }

    public class Ad
    {
        readonly Fyber session;
        readonly bool closeOnRedirect;
        AdCallback callback;
        bool shown;

        public AdFormat AdFormat { get; }

        internal Ad(AdFormat format, Fyber session, bool closeOnRedirect)
        {
            AdFormat = format;
            this.session = session;
            this.closeOnRedirect = closeOnRedirect;
        }

        public Ad WithCallback(AdCallback callback)
        {
            this.callback = callback;
            return this;
        }

        /// <summary>Shows the offer wall (one line) and reports its start and finish; an ad shows once.</summary>
        public void Start()
        {
            if (shown)
            {
                Debug.Log("[Fyber] ad already shown");
                return;
            }
            shown = true;
            Debug.Log("[Fyber] offer wall shown to user " + session.userId + " of app " + session.appId
                + (closeOnRedirect ? " (closes on redirect)" : ""));
            // Both callbacks fire inside Start, one right after the other; in the Fyber SDK the
            // offer wall is a live screen, and OnAdFinished comes only when the user closes it.
            if (callback != null)
            {
                callback.OnAdStarted(this);
                callback.OnAdFinished(new AdResult());
            }
        }
    }
}
