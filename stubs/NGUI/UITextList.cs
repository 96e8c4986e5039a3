// Stand-in for NGUI's UITextList: a scrolling list of paragraphs shown in one label; Add appends a
// paragraph (the oldest go past paragraphHistory) and the label shows them one a line.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;

	readonly List<string> mParagraphs = new List<string>();

	public List<string> paragraphs { get { return mParagraphs; } }

	public void Add(string text)
	{
		mParagraphs.Add(text ?? "");
		while (paragraphHistory > 0 && mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
		UpdateLabel();
	}

	public void Clear()
	{
		mParagraphs.Clear();
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
	}
}
