// Stand-in for NGUI's UIInput: a text field. value holds the text (checked against the validation and the
// character limit), its label shows the text or the default text, onChange runs when it changes and
// onSubmit when Submit() is called (what the Enter key does).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum Validation
	{
		None,
		Integer,
		Float,
		Alphanumeric,
		Username,
		Name,
	}

	/// <summary>The input whose onChange / onSubmit list is running.</summary>
	public static UIInput current;

	public UILabel label;
	public Validation validation = Validation.None;
	/// <summary>0: no limit.</summary>
	public int characterLimit = 0;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string text = Validate(value ?? "");
			if (characterLimit > 0 && text.Length > characterLimit) text = text.Substring(0, characterLimit);
			if (text == mValue) return;
			mValue = text;
			UpdateLabel();
			Run(onChange);
		}
	}

	public void Submit()
	{
		Run(onSubmit);
	}

	/// <summary>Keeps the characters the validation allows.</summary>
	public string Validate(string text)
	{
		if (validation == Validation.None) return text;
		StringBuilder sb = new StringBuilder();
		foreach (char c in text)
		{
			bool keep;
			switch (validation)
			{
				case Validation.Integer: keep = char.IsDigit(c) || (c == '-' && sb.Length == 0); break;
				case Validation.Float: keep = char.IsDigit(c) || (c == '-' && sb.Length == 0) || (c == '.' && sb.ToString().IndexOf('.') < 0); break;
				case Validation.Alphanumeric: keep = char.IsLetterOrDigit(c); break;
				case Validation.Username: keep = char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.' || c == '@'; break;
				default: keep = char.IsLetter(c) || c == ' ' || c == '\''; break;
			}
			if (keep) sb.Append(validation == Validation.Username ? char.ToLowerInvariant(c) : c);
		}
		return sb.ToString();
	}

	void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	void Run(List<EventDelegate> list)
	{
		UIInput previous = current;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = previous; }
	}
}
