// Stand-in for the Unity engine: filled by the engine stand-in work.
namespace UnityEngine { public class MonoBehaviour { } }
