/*
 * Keeps one lazily created instance whose queue holds tips in the order they are added. The alert
 * and confirm overloads fill in default titles, button texts and callbacks, then build a TipParam
 * for AddTip. Only Update moves a tip from the queue into curTip, which is where a screen reads
 * it. The button handlers clear curTip before running its callback, so the next Update can show
 * the following tip.
 */
namespace Com.Zalsafen.Game.Tool
{
    using Com.Zalsafen.Common.Tool;
    using System.Collections.Generic;

    /// <summary>
    /// The game's alerts (one button) and confirms (ok and cancel). Tips wait in turn; Update shows
    /// the next one once the shown one is closed by OnClickOK or OnClickCancel. Any thread may add a
    /// tip.
    /// </summary>
    public class TipMgr
    {
        /// <summary>
        /// Created on first read of i; the private constructor leaves no other way to get an
        /// instance.
        /// </summary>
        private static TipMgr _i;

        /// <summary>
        /// Every enqueue and dequeue holds the lock on this queue itself.
        /// </summary>
        private Queue<TipParam> tips = new Queue<TipParam>();

        /// <summary>
        /// The tip on screen, null when none is.
        /// </summary>
        public TipParam curTip;

        private TipMgr()
        {
        }

        public static TipMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new TipMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// Only queues the tip; nothing shows before the next Update, and the same tip added twice
        /// is shown twice.
        /// </summary>
        public void AddTip(TipParam tip)
        {
            lock (tips)
            {
                tips.Enqueue(tip);
            }
        }

        public void Alert(string content)
        {
            // An alert with no title, the plain OK text and no callback, so OK only closes it.
            Alert(string.Empty, content, LocalLang.OKBTN, null, null, TipLevel.TIP);
        }

        public void Alert(string content, CallFunc okCallback)
        {
            Alert(string.Empty, content, LocalLang.OKBTN, okCallback, null, TipLevel.TIP);
        }

        public void Alert(string title, string content, string okText)
        {
            Alert(title, content, okText, null, null, TipLevel.TIP);
        }

        public void Alert(string title, string content, string okText, CallFunc okCallback)
        {
            Alert(title, content, okText, okCallback, null, TipLevel.TIP);
        }

        public void Alert(string title, string content, string okText, CallFunc okCallback, object okParam, TipLevel level)
        {
            TipParam tip = new TipParam(title, content, okText, okCallback, okParam, null, null, null, level);
            // Only alerts set isConfirm here; the Confirm overloads keep the value the constructor
            // gives.
            tip.isConfirm = false;
            AddTip(tip);
        }

        public void Confirm(string content, CallFunc okCallback)
        {
            Confirm(content, okCallback, null);
        }

        public void Confirm(string content, CallFunc okCallback, object okParam)
        {
            // With no cancel callback, cancel only closes the tip.
            Confirm(LocalLang.HINT, content, LocalLang.OKBTN, okCallback, okParam, LocalLang.CANCEL, null);
        }

        /// <summary>
        /// A confirm whose ok button says okText.
        /// </summary>
        public void Confirm(string content, string okText, CallFunc okCallback, object okParam)
        {
            Confirm(LocalLang.HINT, content, okText, okCallback, okParam, LocalLang.CANCEL, null);
        }

        public void Confirm(string title, string content, string okText, CallFunc okCallback, object okParam,
            string cancelText, CallFunc cancelCallback)
        {
            Confirm(title, content, okText, okCallback, okParam, cancelText, cancelCallback, null, TipLevel.TIP);
        }

        public void Confirm(string title, string content, string okText, CallFunc okCallback, object okParam,
            string cancelText, CallFunc cancelCallback, object cancelParam, TipLevel level)
        {
            AddTip(new TipParam(title, content, okText, okCallback, okParam, cancelText, cancelCallback, cancelParam, level));
        }

        public void ConfirmWithCancel(string content, CallFunc okCallback, object okParam, CallFunc cancelCallback, object cancelParam)
        {
            Confirm(LocalLang.HINT, content, LocalLang.OKBTN, okCallback, okParam, LocalLang.CANCEL, cancelCallback, cancelParam, TipLevel.TIP);
        }

        /// <summary>
        /// A confirm with an empty title.
        /// </summary>
        public void ConfirmWithNoTitle(string content, CallFunc okCallback)
        {
            ConfirmWithNoTitle(content, okCallback, null);
        }

        public void ConfirmWithNoTitle(string content, CallFunc okCallback, object okParam)
        {
            Confirm(string.Empty, content, LocalLang.OKBTN, okCallback, okParam, LocalLang.CANCEL, null);
        }

        /// <summary>
        /// Shows the next waiting tip when none is shown; called every frame by Global.
        /// </summary>
        public void Update()
        {
            // While a tip is shown the queue is left alone, so tips appear one at a time.
            if (curTip != null)
            {
                return;
            }
            lock (tips)
            {
                if (tips.Count == 0)
                {
                    return;
                }
                // With two tips queued, the first becomes curTip; the second waits until OK or
                // cancel clears curTip and a later Update takes it.
                curTip = tips.Dequeue();
            }
            // Logged after the lock is released, so the log call does not hold up threads adding
            // tips.
            DebugTool.Log("[TipMgr] ", curTip.title, " : ", curTip.content);
        }

        /// <summary>
        /// The shown tip's ok button: closes it and runs its ok callback.
        /// </summary>
        public void OnClickOK()
        {
            TipParam tip = curTip;
            // Cleared before the callback runs, so a tip the callback adds is queued behind any
            // waiting ones and shown by a later Update; with no tip shown, the click does nothing.
            curTip = null;
            if (tip != null && tip.okCallback != null)
            {
                tip.okCallback(tip.okParam);
            }
        }

        public void OnClickCancel()
        {
            TipParam tip = curTip;
            curTip = null;
            // A tip without a cancel callback, an alert included, just closes.
            if (tip != null && tip.cancelCallback != null)
            {
                tip.cancelCallback(tip.cancelParam);
            }
        }
    }
}
