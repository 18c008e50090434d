using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BaseCore.Singleton;
using LitJson;
using UnityEngine;

namespace GiftNewwork
{
    /// <summary>
    /// Requests to the Gift server (AppConfig.gift_server_url). The request runs off the main loop;
    /// its answer is handed to the callbacks on the main loop by GiftClientRunner.
    /// </summary>
    public class GiftClient
    {
        private const string LoginPath = "/login";

        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Requests are sent one after the other, so a relogin started while the login is still
        /// waiting is answered after it and its answer is the one left in the caches.
        /// </summary>
        private static Task<HttpAnswer> lastRequest = Task.FromResult(new HttpAnswer());

        /// <summary>
        /// Logs in with the device ids and the attribution. On success the remote config and the
        /// user are cached in GiftConfigCache and GiftUserInfoCache before success is called.
        /// </summary>
        public static void Login(RequestSuccess<LoginAPOutput> success, RequestFail fail)
        {
            LoginAPInput input = new LoginAPInput();
            input.app_name = Singleton<AppConfig>.Instance.app_name;
            input.device_id = DeviceCommonInfoFetcher.DeviceId();
            input.advertise_id = DeviceCommonInfoFetcher.AdvertiseId();
            input.platform = DeviceCommonInfoFetcher.Platform();
            input.af_status = Singleton<AppsFlyerManager>.Instance.UserCategory;
            input.af_channel = Singleton<AppsFlyerManager>.Instance.AFChannel;
            input.media_source = Singleton<AppsFlyerManager>.Instance.MediaSource;
            input.campaign_id = Singleton<AppsFlyerManager>.Instance.CampaignID;

            string url = Singleton<AppConfig>.Instance.gift_server_url.TrimEnd('/') + LoginPath;
            Debug.Log("GiftClient login " + url + " af_status: " + input.af_status);
            Singleton<GiftNetworkEventHelper>.Instance.LogNetwork("login", "request", input.af_status);
            Task<HttpAnswer> request = PostAfter(lastRequest, url, JsonMapper.ToJson(input));
            lastRequest = request;
            GiftClientRunner.WaitFor(request, (answer) =>
            {
                NetworkError error;
                LoginAPOutput output = ParseLoginAnswer(answer, out error);
                if (output == null)
                {
                    Singleton<GiftNetworkEventHelper>.Instance.LogNetwork("login", "fail", error.code.ToString());
                    fail(error);
                    return;
                }
                Singleton<GiftConfigCache>.Instance.RemoteConfig = output.remote_config;
                Singleton<GiftUserInfoCache>.Instance.CurrentUser = output.user;
                Singleton<GiftNetworkEventHelper>.Instance.LogNetwork("login", "success", output.user.ut);
                success(output);
            });
        }

        /// <summary>
        /// Returns null with an error when the server was not reached (code -1), its answer is not a
        /// login answer (the HTTP status), or it refused the login (its code and message).
        /// </summary>
        private static LoginAPOutput ParseLoginAnswer(HttpAnswer answer, out NetworkError error)
        {
            error = null;
            if (answer.body == null)
            {
                error = new NetworkError(-1, answer.failure);
                return null;
            }
            LoginAPResponse response = null;
            try
            {
                response = JsonMapper.ToObject<LoginAPResponse>(answer.body);
            }
            catch (Exception)
            {
            }
            if (response == null)
            {
                error = new NetworkError(answer.status, "unreadable answer: " + answer.body);
                return null;
            }
            if (response.code != 0 || answer.status != 200 || response.data == null || response.data.user == null || response.data.remote_config == null)
            {
                error = new NetworkError(response.code != 0 ? response.code : answer.status, response.message);
                return null;
            }
            return response.data;
        }

        private static async Task<HttpAnswer> PostAfter(Task previous, string url, string body)
        {
            await previous.ConfigureAwait(false);
            return await Post(url, body).ConfigureAwait(false);
        }

        private static async Task<HttpAnswer> Post(string url, string body)
        {
            HttpAnswer answer = new HttpAnswer();
            try
            {
                using (StringContent content = new StringContent(body, Encoding.UTF8, "application/json"))
                using (HttpResponseMessage response = await httpClient.PostAsync(url, content).ConfigureAwait(false))
                {
                    answer.status = (int)response.StatusCode;
                    answer.body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                answer.failure = e.Message;
            }
            return answer;
        }

        /// <summary>
        /// body is null when no answer arrived; failure then says why.
        /// </summary>
        public class HttpAnswer
        {
            public int status;
            public string body;
            public string failure;
        }
    }
}
