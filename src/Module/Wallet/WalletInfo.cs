/*
 * Serializable wallet summary: the number of redeemed cards plus the list of redeemed card
 * records.
 */
using System.Collections.Generic;

namespace Module.Wallet
{
    [System.Serializable]
    public class WalletInfo
    {
        /// <summary>
        /// 已经提取的卡片
        /// </summary>
        public int redeemed_card_count;

        public List<RedeemedCard> redeemed_card_list;
    }
}
