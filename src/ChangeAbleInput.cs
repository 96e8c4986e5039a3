using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A value of the profile (SelfInfoUI) that can be edited: its label shows the saved value; in edit
/// mode (ShowModify) its input holds the new value until it is saved (SaveSucc) or dropped
/// (CancelModify).
/// </summary>
public class ChangeAbleInput : MonoBehaviour
{
    public UILabel lbValue;
    public UIInput input;

    /// <summary>
    /// The saved value.
    /// </summary>
    protected string value = string.Empty;

    public void Init(string value)
    {
        this.value = value ?? string.Empty;
        lbValue.text = this.value;
        input.value = this.value;
        UnityTools.SetActive(false, input.transform);
        UnityTools.SetActive(true, lbValue.transform);
    }

    /// <summary>
    /// Edit mode: the input shows, holding the saved value.
    /// </summary>
    public void ShowModify()
    {
        input.value = value;
        UnityTools.SetActive(true, input.transform);
        UnityTools.SetActive(false, lbValue.transform);
    }

    /// <summary>
    /// Leaves edit mode with the saved value.
    /// </summary>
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

    /// <summary>
    /// The server took the new value: it becomes the saved one and edit mode ends.
    /// </summary>
    public void SaveSucc()
    {
        value = GetNewValue();
        lbValue.text = value;
        UnityTools.SetActive(false, input.transform);
        UnityTools.SetActive(true, lbValue.transform);
    }
}
