using UnityEngine;

/// <summary>
/// A named value of the profile (SelfInfoUI: nickname, address, birthday): its name label and
/// its value, which edit mode lets the player change as a ChangeAbleInput's.
/// </summary>
public class InputAblePair : ChangeAbleInput
{
    public UILabel lbName;

    public void Init(string name, string value)
    {
        lbName.text = name;
        Init(value);
    }
}
