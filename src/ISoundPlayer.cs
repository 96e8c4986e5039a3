/// <summary>
/// A player that SoundPlayerFactory pools by loop flag: an idle one (not playing) is handed out again.
/// </summary>
public interface ISoundPlayer
{
    bool Loop { get; set; }

    bool IsPlaying();
}
