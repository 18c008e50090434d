/*
 * Plain data holders for messages passed over the bridge. Each request class extends BaseRequest
 * and adds only public fields. LoginResponse carries the remote config and the user info returned
 * at login.
 */
using System;
using GiftCore;
using Module.User;

namespace Bridge.Data
{
    public class BonusChestRequest: BaseRequest
    {
        public string placement_id;
    }

    public class ClaimCardRequest : BaseRequest
    {
        public string currency;
        public string worth;
        public string card_type;
    }

    public class GetCodeRequest : BaseRequest
    {
        /// <summary>
        /// The 64-bit type lets the timestamp hold values beyond the int range.
        /// </summary>
        public Int64 card_timestamp;
    }

    [Serializable]
    public class LoginResponse
    {
        public RemoteConfig remote_config;
        public UserInfo user;
    }

    public class PlayGameRequest : BaseRequest
    {
        public string game_id;
        public int game_level;
        public int score;
    }

    [Serializable]
    public class ShowAdRequest : BaseRequest
    {
        public string reward_from;
        public int reward_count;
        public bool is_big_win;
    }

    [Serializable]
    public class ShowNativeDialogRequest : BaseRequest
    {
        public string dialog_type;
        public string reward_from;
        public int reward_count;
    }
}
