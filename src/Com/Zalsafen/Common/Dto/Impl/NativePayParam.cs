namespace Com.Zalsafen.Common.Dto.Impl
{
    /// <summary>
    /// What a platform needs to start a payment for one item.
    /// </summary>
    public class NativePayParam
    {
        public string itemId;
        public string itemName;
        public string itemDesc;
        public float itemPrice;
        public float priceAfterOff;
        public int count;
        public bool isCash;
        public string productId;
        public string userid;
        public string userName;
        public string platId;
        public string platToken;
    }
}
