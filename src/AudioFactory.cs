using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// The game's music and sounds, played through SoundPlayerFactory's AudioClipPlayers: one looping
/// music at a time, sounds once or looping. m_bMusicPlay and m_bSoundPlay are the player's settings
/// (Global.InitAudioFactory, SettingUI): music switched off stops and comes back when switched on;
/// sounds switched off are not played.
/// </summary>
public class AudioFactory
{
    private static AudioFactory _i;

    private static bool musicPlay = true;
    private static bool soundPlay = true;

    private const string BTN_CLICK_OK = "Audio/Sound/btn_ok";

    private AudioClipPlayer musicPlayer;
    private string musicPath;
    private AudioClipPlayer loopSoundPlayer;

    public static AudioFactory i
    {
        get
        {
            if (_i == null)
            {
                _i = new AudioFactory();
            }
            return _i;
        }
    }

    public static bool m_bMusicPlay
    {
        get { return musicPlay; }
        set
        {
            musicPlay = value;
            if (_i != null)
            {
                _i.FreshMusic();
            }
        }
    }

    public static bool m_bSoundPlay
    {
        get { return soundPlay; }
        set
        {
            soundPlay = value;
            if (!soundPlay && _i != null)
            {
                _i.StopSound();
            }
        }
    }

    /// <summary>
    /// Plays the music at the resource path, looping, in place of the one playing; the same music
    /// already playing goes on.
    /// </summary>
    public void PlayMusic(string path)
    {
        if (path == musicPath && musicPlayer != null && musicPlayer.IsPlaying())
        {
            return;
        }
        musicPath = path;
        FreshMusic();
    }

    private void FreshMusic()
    {
        if (musicPlayer != null)
        {
            if (musicPlayer.IsPlaying())
            {
                musicPlayer.Stop();
            }
            musicPlayer = null;
        }
        if (!musicPlay || musicPath == null)
        {
            return;
        }
        musicPlayer = Play(musicPath, true);
    }

    public void PlaySound(string path)
    {
        PlaySound(path, false);
    }

    /// <summary>
    /// Plays the sound at the resource path; a looping one plays until StopSound.
    /// </summary>
    public void PlaySound(string path, bool loop)
    {
        if (!soundPlay)
        {
            return;
        }
        if (loop)
        {
            StopSound();
            loopSoundPlayer = Play(path, true);
        }
        else
        {
            Play(path, false);
        }
    }

    /// <summary>
    /// Stops the looping sound.
    /// </summary>
    public void StopSound()
    {
        if (loopSoundPlayer != null)
        {
            if (loopSoundPlayer.IsPlaying())
            {
                loopSoundPlayer.Stop();
            }
            loopSoundPlayer = null;
        }
    }

    public void PlayBtnClickOk()
    {
        PlaySound(BTN_CLICK_OK);
    }

    private AudioClipPlayer Play(string path, bool loop)
    {
        AudioClip clip = UnityTools.GetResources<AudioClip>(path);
        AudioClipPlayer player = SoundPlayerFactory.GetSoundPlayer<AudioClipPlayer>(loop);
        if (clip == null || player == null)
        {
            DebugTool.LogWarning("[AudioFactory.Play] cannot play : ", path);
            return null;
        }
        player.Play(clip, loop);
        return player;
    }
}
