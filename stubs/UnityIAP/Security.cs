// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security): accepts only receipts that the stand-in store issued for a paid purchase of this app.
using System;
using LitJson;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    /// <summary>Obfuscated store key; the stand-in holds none.</summary>
    public class GooglePlayTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    /// <summary>Obfuscated Apple root certificate; the stand-in holds none.</summary>
    public class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    public class CrossPlatformValidator
    {
        readonly string appBundleId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            // Both key arguments are dropped; Unity IAP's validator uses them to verify Google
            // Play signatures and Apple receipt certificates.
            this.appBundleId = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            try
            {
                JsonData receipt = JsonMapper.ToObject(unityIAPReceipt);
                string transactionId = Text(receipt, "TransactionID");
                if (Text(receipt, "Store") != StandInStore.StoreName || transactionId == null
                    || !StandInStore.IssuedTransactions.Contains(transactionId))
                {
                    throw new IAPSecurityException("Receipt not issued by the store");
                }
                JsonData payload = JsonMapper.ToObject(Text(receipt, "Payload"));
                if (Text(payload, "packageName") != appBundleId)
                {
                    throw new IAPSecurityException("Receipt is for another application");
                }
                long time = long.Parse(payload["purchaseTime"].ToString());
                return new IPurchaseReceipt[] {
                    new StoreReceipt(Text(payload, "productId"), DateTimeOffset.FromUnixTimeMilliseconds(time).UtcDateTime, transactionId)
                };
            }
            catch (Exception e) when (!(e is IAPSecurityException))
            {
                throw new IAPSecurityException("Cannot read receipt: " + e.Message);
            }
        }

        static string Text(JsonData data, string key)
        {
            return data.IsObject && data.ContainsKey(key) && data[key] != null && data[key].IsString ? (string)data[key] : null;
        }

        class StoreReceipt : IPurchaseReceipt
        {
            public string productID { get; }
            public DateTime purchaseDate { get; }
            public string transactionID { get; }

            internal StoreReceipt(string productID, DateTime purchaseDate, string transactionID)
            {
                this.productID = productID;
                this.purchaseDate = purchaseDate;
                this.transactionID = transactionID;
            }
        }
    }
}
