/// <summary>
/// Shown while the native voice recogniser listens; it follows the microphone volume.
/// </summary>
public class SoundSpeakUI : YxBaseUI
{
    private static SoundSpeakUI _i;

    public int volume;

    public static SoundSpeakUI i
    {
        get { return _i; }
    }

    public static void Open()
    {
        UIParent.AddUIToLayer<SoundSpeakUI>(UILayerDef.TopLayer);
    }

    public void Awake()
    {
        _i = this;
    }

    public void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    public void OnClose()
    {
        UIParent.RemoveUI<SoundSpeakUI>();
    }

    public void OnVolumeChange(int volume)
    {
        this.volume = volume;
    }
}
