/*
 * Holds one tip's title, content and button texts, and the callback each button runs along with
 * its own param, all set by a single constructor call.
 */
namespace Com.Zalsafen.Game.Tool
{
    using Com.Zalsafen.Common.Tool;

    /// <summary>
    /// One tip: its texts and what its buttons run (each callback with its param).
    /// </summary>
    public class TipParam
    {
        public string title;
        public string content;
        public string okText;
        /// <summary>
        /// Callbacks and params are stored exactly as given, null included; the constructor checks
        /// neither.
        /// </summary>
        public CallFunc okCallback;
        public object okParam;
        public string cancelText;
        public CallFunc cancelCallback;
        public object cancelParam;
        public TipLevel level;

        /// <summary>
        /// Has a cancel button.
        /// </summary>
        public bool isConfirm;

        public TipParam(string title, string content, string okText, CallFunc okCallback, object okParam,
            string cancelText, CallFunc cancelCallback, object cancelParam, TipLevel level)
        {
            this.title = title;
            this.content = content;
            this.okText = okText;
            this.okCallback = okCallback;
            this.okParam = okParam;
            this.cancelText = cancelText;
            this.cancelCallback = cancelCallback;
            this.cancelParam = cancelParam;
            this.level = level;
            // Every tip built by this constructor gets a cancel button, so an ok-only tip needs
            // isConfirm set to false afterwards.
            this.isConfirm = true;
        }
    }
}
