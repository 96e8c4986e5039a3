using UnityEngine;

/// <summary>
/// A named value of the profile that is only shown (SelfInfoUI: the family).
/// </summary>
public class SingleNameValue : MonoBehaviour
{
    public UILabel lbName;
    public UILabel lbValue;

    public void Init(string name, string value)
    {
        lbName.text = name;
        lbValue.text = value ?? string.Empty;
    }
}
