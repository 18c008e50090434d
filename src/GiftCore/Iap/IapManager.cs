/*
 * Wraps PurchaseManager for callers. Awake adds a PurchaseManager component to the same GameObject
 * and routes its results to IapCallback, and InitIap forwards the product config. PurchaseItem
 * stores the caller's result delegate before starting the purchase. IapCallback turns ok and
 * cancel outcomes into PurchaseResult values with the product id, and drops validation errors
 * without notifying the caller.
 */
using UnityEngine;
using GiftNewwork;
using BaseCore.Singleton;

namespace GiftCore.Iap {
    public class IapManager : MonoSingleton<IapManager> {
        private PurchaseManager mPurchaseManager;

        public delegate void IapResult(PurchaseResult result, string Id);

        private IapResult mSendResult;

        public enum PurchaseResult {
            cancel,
            ok
        }

        void Awake() {
            mPurchaseManager = this.gameObject.AddComponent<PurchaseManager>();
            mPurchaseManager.SetIapResult(IapCallback);
        }

        public void InitIap(GiftIAPConfig iapConfig) {
            if (mPurchaseManager != null) {
                mPurchaseManager.InitIap(iapConfig);
            }
        }

        public void IapCallback(PurchaseManager.eIapResult result, UnityEngine.Purchasing.Product product, int diamond) {
            switch (result) {
                case PurchaseManager.eIapResult.ok:
                    if (mSendResult != null) {
                        mSendResult(PurchaseResult.ok, product.definition.id);
                    }
                    break;
                case PurchaseManager.eIapResult.cancel:
                    if (mSendResult != null) {
                        mSendResult(PurchaseResult.cancel, product.definition.id);
                    }
                    break;
                case PurchaseManager.eIapResult.validPurchaseError:
                    break;
                default:
                    break;
            }
        }

        public void PurchaseItem(string productId, int coinsNumber, IapResult pSendResult) {
            // Only the latest delegate is kept, so an earlier purchase still in progress reports
            // to the newer caller.
            mSendResult = pSendResult;
            mPurchaseManager.OnPurchaseClicked(productId, coinsNumber);
        }
    }
}
