/// <summary>
/// Called when a sound has played to its end (AudioClipPlayer.Play).
/// </summary>
public delegate void PlayEndCall();
