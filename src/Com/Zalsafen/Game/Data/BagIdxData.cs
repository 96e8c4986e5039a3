namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// How many of a shop item (limited in count) have been sold so far, from the "bag_idx" reply.
    /// </summary>
    public class BagIdxData
    {
        public string itemId;
        public int nowSaleCnt;
    }
}
