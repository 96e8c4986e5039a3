/// <summary>
/// Called when a pet's behaviour or action ends (NAIUtils.SetState, NAIUtils.PlayAction).
/// </summary>
public delegate void NAICallbackDelegate(NAICallbackDelegateParam param);
