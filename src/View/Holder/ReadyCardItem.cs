/*
 * Shows a redeemed card's worth and currency text and requests its code through the bridge by card
 * timestamp. A successful response is copied field by field into the existing _RedeemedCard, then
 * doWhenCardChanged runs.
 */
using Bridge.Data;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using GiftCore;
using GiftUtils;
using LitJson;
using Module.Wallet;
using System;
using UnityEngine;
using UIFrameWork;
using BaseCore.Singleton;

namespace View.Holder
{
    public class ReadyCardItem : BaseCardHolder
    {
        public Action doWhenCardChanged;
        void Start()
        {
            worthLabel.text = _RedeemedCard.worth;
            currencyLabel.text = currencyDesc;
        }
        public void getCode()
        {
            Bridge.Data.GetCodeRequest request = new Bridge.Data.GetCodeRequest();
            request.card_timestamp = _RedeemedCard.card_timestamp;
            Gift3Bridge.Instance.getCode(request, new Callback(OnGotCallCallback));
        }

        private void OnGotCallCallback(PlatformResponse platformResponse)
        {
            // Needs code 0 and non-empty data; otherwise nothing changes and the callback does not
            // run.
            if (platformResponse.meta.code == 0 && !string.IsNullOrEmpty(platformResponse.data))
            {
                RedeemedCard rd = JsonMapper.ToObject<RedeemedCard>(platformResponse.data);
                // Updating the same instance means any other holder referencing it sees the new
                // values too.
                _RedeemedCard.worth = rd.worth;
                _RedeemedCard.currency = rd.currency;
                _RedeemedCard.card_type = rd.card_type;
                _RedeemedCard.card_timestamp = rd.card_timestamp;
                _RedeemedCard.status = rd.status;
                _RedeemedCard.cool_down_remain_time = rd.cool_down_remain_time;
                _RedeemedCard.claim_code = rd.claim_code;
                if (doWhenCardChanged != null)
                {
                    doWhenCardChanged();
                }
            }
        }
    }
}
