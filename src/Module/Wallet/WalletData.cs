using System.Collections.Generic;
using Module.User;

namespace Module.Wallet
{
    /// <summary>
    /// Setting this through GameManager saves cooldowns and notifies coin listeners.
    /// </summary>
    [System.Serializable]
    public class WalletData
    {
        /// <summary>
        /// 可兑换的币种
        /// </summary>
        public List<AvailableCurrency> available_currency_list;

        /// <summary>
        /// 可领取的卡片类型
        /// </summary>
        public List<AvailableCardType> available_card_type_list;

        /// <summary>
        /// 礼品卡列表每种四张
        /// </summary>
        public List<CardItem> card_list;

        /// <summary>
        /// 钱包信息
        /// </summary>
        public WalletInfo wallet;

        /// <summary>
        /// user info
        /// </summary>
        public UserInfo user;
    }
}
