using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The gender of the profile (SelfInfoUI), "1" male and "2" female as the server keeps it: its
/// label shows it; in edit mode the two toggles choose the new one.
/// </summary>
public class SexChange : MonoBehaviour
{
    public UILabel lbSex;
    public UIToggle toggleMale;
    public UIToggle toggleFemale;

    /// <summary>
    /// The saved gender.
    /// </summary>
    private string sex = string.Empty;

    public void Init(string sex)
    {
        this.sex = sex ?? string.Empty;
        FreshLabel();
        SetToggles();
        UnityTools.SetActive(false, toggleMale.transform);
        UnityTools.SetActive(false, toggleFemale.transform);
    }

    public void ShowModify()
    {
        SetToggles();
        UnityTools.SetActive(true, toggleMale.transform);
        UnityTools.SetActive(true, toggleFemale.transform);
    }

    public void CancelModify()
    {
        SetToggles();
        UnityTools.SetActive(false, toggleMale.transform);
        UnityTools.SetActive(false, toggleFemale.transform);
    }

    public bool HasModify()
    {
        return GetNewSex() != sex;
    }

    /// <summary>
    /// The toggled gender: the one toggle that is on; with both on, the one that is not the saved
    /// gender (the one just turned on); with neither, the saved one.
    /// </summary>
    public string GetNewSex()
    {
        if (toggleMale.value && toggleFemale.value)
        {
            return sex == "1" ? "2" : "1";
        }
        if (toggleMale.value)
        {
            return "1";
        }
        if (toggleFemale.value)
        {
            return "2";
        }
        return sex;
    }

    public void SaveSucc()
    {
        sex = GetNewSex();
        SetToggles();
        FreshLabel();
        UnityTools.SetActive(false, toggleMale.transform);
        UnityTools.SetActive(false, toggleFemale.transform);
    }

    private void SetToggles()
    {
        toggleMale.value = sex == "1";
        toggleFemale.value = sex == "2";
    }

    private void FreshLabel()
    {
        lbSex.text = sex == "1" ? LocalLang.MALE : (sex == "2" ? LocalLang.FEMALE : string.Empty);
    }
}
