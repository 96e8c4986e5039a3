namespace Com.Zalsafen.Common.UI
{
    /// <summary>
    /// One entry of a YxUIWrapContent's list; each screen's row data derives from it.
    /// </summary>
    public class YxWrapItemData
    {
        /// <summary>
        /// The row's id (of its config entry).
        /// </summary>
        public int id;

        /// <summary>
        /// The player the row is about (a family member's row).
        /// </summary>
        public int userId;
    }
}
