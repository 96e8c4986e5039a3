/*
 * Turns an NGUI toggle into a tab. Each toggle change goes to CallBackOnChange, which swaps the
 * button sprite and notifies other objects by SendMessage. Selecting a tab sends its onChange
 * target a TabParam carrying this tab's GameObject and value; AchievementUI.FreshItemList is one
 * receiver. ClickDown and ClickUp are virtual so variants can change how selection is drawn, while
 * YxTabButtonUseDftTab only supplies other default sprite names.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.UI
{
    public class TabParam
    {
        public string tabParam;
        public GameObject tabObj;

        public TabParam(GameObject tabObj, string tabParam)
        {
            this.tabObj = tabObj;
            this.tabParam = tabParam;
        }
    }

    public class YxTabButton : MonoBehaviour
    {
        public string tabValue;//tab标签所对应的值，tab响应时，会传送这个值回AchievementUI给出相应列表
        public string defSprName;
        public string pressSprName;

        public EventDelegate onChange;
        public EventDelegate onClickDown;
        public EventDelegate onClickUp;

        void Awake()
        {
            UIToggle toggle = GetComponent<UIToggle>();
            EventDelegate.Add(toggle.onChange, CallBackOnChange);
        }

        protected void CallBackOnChange()
        {
            // UIToggle.current is the toggle raising the event, so this is only valid inside the
            // onChange callback.
            if (UIToggle.current.value)
            {
                ClickDown();

                // With no method name or target the message is skipped, but ClickDown has already
                // run.
                if (onChange != null && !CommonUtils.IsEmpty(onChange.methodName) && onChange.target != null)
                {
                    TabParam param = new TabParam(this.gameObject, tabValue);
                    onChange.target.SendMessage(onChange.methodName, param, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                ClickUp();
            }
        }

        public virtual void ClickUp()
        {
            GameTool.InitBtnSprName(gameObject, defSprName);

            if (onClickUp != null && onClickUp.target != null)
            {
                // Sent with DontRequireReceiver, so a target without the named method is ignored.
                onClickUp.target.SendMessage(onClickUp.methodName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        public virtual void ClickDown()
        {
            GameTool.InitBtnSprName(gameObject, pressSprName);

            if (onClickDown != null && onClickDown.target != null)
            {
               onClickDown.target.SendMessage(onClickDown.methodName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class YxTabButtonUseDftTab : YxTabButton
    {
        void Awake()
        {
            UIToggle toggle = GetComponent<UIToggle>();
            EventDelegate.Add(toggle.onChange, CallBackOnChange);

            if (CommonUtils.IsEmpty(defSprName))
            {
                defSprName = "tab2_normal";
            }

            if (CommonUtils.IsEmpty(pressSprName))
            {
                pressSprName = "tab2_sel";
            }
        }
    }
}
