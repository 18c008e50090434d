/*
 * Serializable pair of a currency string and its description.
 */
namespace Module.Wallet
{
    [System.Serializable]
    public class AvailableCurrency
    {
        public string currency;
        public string desc;
    }
}
