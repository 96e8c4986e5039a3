// Stand-in for NGUI's UILabel: a text widget; it holds its text (never null) for the code and the host to read.
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
