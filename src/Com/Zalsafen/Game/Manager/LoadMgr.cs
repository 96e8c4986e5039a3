using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Logic;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The account kept on this device (the file "account", the one LoadLogic.Login reads at the
    /// next start) and whether a name and password of the player's own are bound to it.
    /// </summary>
    public class LoadMgr
    {
        private const string ACCOUNT_BIND = "bind";

        private static LoadMgr _i;

        public static LoadMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new LoadMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// An account made by registering has a name and password the server chose; it is bound
        /// once the player logs in with a name and password or binds them (OnClickBind).
        /// </summary>
        public bool bIsHaveBind
        {
            get
            {
                return FileMgr.i.GetVal<int>(LoadLogic.ACCOUNT_FILE, ACCOUNT_BIND, 0) == 1;
            }
        }

        public bool TryGetAccount(out string account, out string password)
        {
            account = FileMgr.i.GetVal<string>(LoadLogic.ACCOUNT_FILE, LoadLogic.ACCOUNT_USER_NAME, string.Empty);
            password = FileMgr.i.GetVal<string>(LoadLogic.ACCOUNT_FILE, LoadLogic.ACCOUNT_PWD, string.Empty);
            return !string.IsNullOrEmpty(account);
        }

        public void SaveAccount(string account, string password, bool bind)
        {
            FileMgr.i.AddVal(LoadLogic.ACCOUNT_FILE, LoadLogic.ACCOUNT_USER_NAME, account);
            FileMgr.i.AddVal(LoadLogic.ACCOUNT_FILE, LoadLogic.ACCOUNT_PWD, password);
            FileMgr.i.AddVal(LoadLogic.ACCOUNT_FILE, ACCOUNT_BIND, bind ? 1 : 0);
        }

        public void ClearAccount()
        {
            SaveAccount(string.Empty, string.Empty, false);
        }
    }
}
