using UnityEngine;

namespace Com.Zalsafen.Common.UI
{
    /// <summary>
    /// One row of a YxUIWrapContent: a child object of the list that shows the entry it is given.
    /// </summary>
    public class YxWrapItemAttr : YxBaseUI
    {
        /// <summary>
        /// Shows data, the entry at realIdx of the list, in this row, the nIndex-th row of the list.
        /// </summary>
        public virtual void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
        {
        }
    }
}
