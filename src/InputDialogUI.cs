using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// A dialog that asks for one value: its title, the input with the value to start from and what it
/// accepts; OK gives the typed text to the callback.
/// </summary>
public class InputDialogUI : YxBaseUI
{
    public UILabel lbTitle;
    public UIInput input;

    private CallFunc callBack;

    public static void OpenUI(CallFunc callBack, string title, string value, UIInput.Validation validation)
    {
        InputDialogUI ui = UIParent.AddUIToLayer<InputDialogUI>(UILayerDef.TopLayer);
        ui.callBack = callBack;
        ui.input.validation = validation;
        ui.input.value = value;
        GameTool.SetUILabelText(ui.lbTitle, title);
    }

    public void OnClickOK()
    {
        CallFunc call = callBack;
        string value = input.value;
        UIParent.RemoveUI<InputDialogUI>();
        if (call != null)
        {
            call(value);
        }
    }

    public void OnClickCancel()
    {
        UIParent.RemoveUI<InputDialogUI>();
    }
}
