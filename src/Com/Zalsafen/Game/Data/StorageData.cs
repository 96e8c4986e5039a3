using UnityEngine;
using Com.Zalsafen.Common.UI;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// 修改这个类需要注意优化
    /// </summary>
    public class StorageData : YxWrapItemData
    {
        /// <summary>
        /// 物品数据
        /// </summary>
        public PetData petData;
        /// <summary>
        /// 当前仓库类型
        /// </summary>
        public int curStoreType;
    }
}
