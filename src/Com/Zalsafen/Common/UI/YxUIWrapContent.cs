using System.Collections.Generic;
using UnityEngine;

namespace Com.Zalsafen.Common.UI
{
    /// <summary>
    /// A scrolling list that reuses its rows: the rows are the YxWrapItemAttr children of this object
    /// (those of the screen's prefab), and they show one page of ItemList at a time, from the first
    /// shown entry on; rows without an entry are hidden. Reaching the end or the head of the list
    /// calls gotoEndFreshDelegate or gotoHeadFreshDelegate, so a screen can ask for more.
    /// </summary>
    public class YxUIWrapContent : MonoBehaviour
    {
        /// <summary>
        /// How far past the end or the head the list is dragged before the delegates are called.
        /// </summary>
        public int CallBackOffset = 100;

        public System.Action gotoEndFreshDelegate;
        public System.Action gotoHeadFreshDelegate;

        private List<YxWrapItemData> itemList = new List<YxWrapItemData>();

        /// <summary>
        /// The entry shown by the first row.
        /// </summary>
        private int firstIdx = 0;

        /// <summary>
        /// The rows: the YxWrapItemAttr children, shown or not, in their order.
        /// </summary>
        public List<YxWrapItemAttr> mChildren
        {
            get
            {
                List<YxWrapItemAttr> children = new List<YxWrapItemAttr>();
                foreach (Transform child in transform)
                {
                    YxWrapItemAttr attr = child.GetComponent<YxWrapItemAttr>();
                    if (attr != null)
                    {
                        children.Add(attr);
                    }
                }
                return children;
            }
        }

        /// <summary>
        /// The entries; setting them shows them from the first one.
        /// </summary>
        public List<YxWrapItemData> ItemList
        {
            get
            {
                return itemList;
            }
            set
            {
                itemList = value ?? new List<YxWrapItemData>();
                firstIdx = 0;
                FreshItems();
            }
        }

        /// <summary>
        /// The entries, shown up to the last one (a longer list after asking for more).
        /// </summary>
        public List<YxWrapItemData> ItemListLast
        {
            get
            {
                return itemList;
            }
            set
            {
                itemList = value ?? new List<YxWrapItemData>();
                firstIdx = Mathf.Max(0, itemList.Count - mChildren.Count);
                FreshItems();
            }
        }

        /// <summary>
        /// Back to the head of the list.
        /// </summary>
        public void ResetPostion()
        {
            firstIdx = 0;
            FreshItems();
        }

        /// <summary>
        /// Scrolls a page on (next) or back; going past the end or the head calls its delegate.
        /// </summary>
        public void MoveOnePageRelative(bool next)
        {
            int page = Mathf.Max(1, mChildren.Count);
            if (next)
            {
                if (firstIdx + page >= itemList.Count)
                {
                    if (gotoEndFreshDelegate != null)
                    {
                        gotoEndFreshDelegate();
                    }
                    return;
                }
                firstIdx += page;
            }
            else
            {
                if (firstIdx == 0)
                {
                    if (gotoHeadFreshDelegate != null)
                    {
                        gotoHeadFreshDelegate();
                    }
                    return;
                }
                firstIdx = Mathf.Max(0, firstIdx - page);
            }
            FreshItems();
        }

        /// <summary>
        /// Each row shows its entry, or is hidden when it has none.
        /// </summary>
        private void FreshItems()
        {
            List<YxWrapItemAttr> children = mChildren;
            for (int i = 0; i < children.Count; i++)
            {
                int realIdx = firstIdx + i;
                if (realIdx < itemList.Count)
                {
                    children[i].gameObject.SetActive(true);
                    children[i].SetData(itemList[realIdx], realIdx, i);
                }
                else
                {
                    children[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
