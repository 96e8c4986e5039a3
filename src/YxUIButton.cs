/*
 * Adds itself to the button's onClick list and forwards each click by SendMessage to the method
 * named in onClickCallBack, passing this GameObject; the message is skipped without a method name
 * or target.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class YxUIButton : UIButton
{
    public EventDelegate onClickCallBack;

    void Awake()
    {
        EventDelegate.Add(this.onClick, CallBackOnClick);
    }

    private void CallBackOnClick()
    {
        if (onClickCallBack != null && !CommonUtils.IsEmpty(onClickCallBack.methodName)
           && onClickCallBack.target != null)
        {
            onClickCallBack.target.SendMessage(onClickCallBack.methodName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
