/*
 * A tab button variant with default sprite names that also raises the selected tab's sprite in
 * front of the others.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.UI
{
    public class YxCustomTabButton : YxTabButton
    {
        /// <summary>
        /// Registers the toggle listener itself, as the base Awake does, and fills empty sprite
        /// names with tab_normal and tab_sel.
        /// </summary>
        void Awake()
        {
            UIToggle toggle = GetComponent<UIToggle>();
            EventDelegate.Add(toggle.onChange, CallBackOnChange);

            if (CommonUtils.IsEmpty(defSprName))
            {
                defSprName = "tab_normal";
            }

            if (CommonUtils.IsEmpty(pressSprName))
            {
                pressSprName = "tab_sel";
            }
        }

        /// <summary>
        /// Unlike the base, these overrides send no onClickUp or onClickDown message; a depth of -1
        /// or 1 places the sprite behind or in front.
        /// </summary>
        public override void ClickUp()
        {
            GameTool.InitBtnSprName(gameObject, defSprName);

            UISprite spr = GameTool.GetBtnSprite(this.gameObject);
            if (spr != null)
            {
                spr.depth = -1;
            }
        }

        public override void ClickDown()
        {
            GameTool.InitBtnSprName(gameObject, pressSprName);

            UISprite spr = GameTool.GetBtnSprite(this.gameObject);
            if (spr != null)
            {
                spr.depth = 1;
            }
        }
    }
}
