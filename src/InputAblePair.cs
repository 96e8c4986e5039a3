using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A named value of the profile (SelfInfoUI: nickname, address, birthday): its name label and
/// its value, which edit mode lets the player change (ShowModify, SaveSucc, CancelModify).
/// </summary>
public class InputAblePair : MonoBehaviour
{
    public UILabel lbName;
    public UILabel lbValue;
    public UIInput input;

    /// <summary>
    /// The saved value.
    /// </summary>
    private string value = string.Empty;

    public void Init(string name, string value)
    {
        lbName.text = name;
        this.value = value ?? string.Empty;
        lbValue.text = this.value;
        input.value = this.value;
        UnityTools.SetActive(false, input.transform);
        UnityTools.SetActive(true, lbValue.transform);
    }

    public void ShowModify()
    {
        input.value = value;
        UnityTools.SetActive(true, input.transform);
        UnityTools.SetActive(false, lbValue.transform);
    }

    public void CancelModify()
    {
        input.value = value;
        UnityTools.SetActive(false, input.transform);
        UnityTools.SetActive(true, lbValue.transform);
    }

    public bool HasModify()
    {
        return GetNewValue() != value;
    }

    public string GetNewValue()
    {
        return input.value;
    }

    public void SaveSucc()
    {
        value = GetNewValue();
        lbValue.text = value;
        UnityTools.SetActive(false, input.transform);
        UnityTools.SetActive(true, lbValue.transform);
    }
}
