// Stand-in for the Unity engine: the legacy web request WWW. The game (ResponseData) only reads a
// finished request's text and error; requests themselves go through HttpClient, so none is made here.
namespace UnityEngine
{
	public class WWW
	{
		public string text { get; set; }

		public string error { get; set; }
	}
}
