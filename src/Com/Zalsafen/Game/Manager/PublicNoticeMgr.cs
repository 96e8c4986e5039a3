using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Public notices ("gg"): their file is kept with the user's other files.
    /// </summary>
    public class PublicNoticeMgr
    {
        private static PublicNoticeMgr _i;

        public static PublicNoticeMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new PublicNoticeMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// Adds the notices' file under the user's folder, named with the native client version as
        /// CallFunctions.InitFiles names the others.
        /// </summary>
        public void InitFiles()
        {
            FileMgr.i.AddFile("gg", YxPlat.rwPath + UserMgr.i.MyUserId + "/gg_" + BaseData.clientNativeVer);
        }
    }
}
