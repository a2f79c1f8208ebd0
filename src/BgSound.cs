/*
 * Drives the menu background audio: a looping ocean sound plus one tracked music source, reacting
 * to environment events, gameplay-status events and SoundManager's music-play event. Music lives
 * in _bgMusicSource, and every method that starts music stops the tracked source first, so only
 * one is held at a time. The ocean loop depends on a camera position read from DataManagement: it
 * starts at or below OceanSoundPos, and CheckStopOcean stops it at or above that value. While the
 * static IsInIntroTutorial is true, the MainMenu path and CheckLocalSounds start nothing.
 */
using UnityEngine;
using System;
using QuadaTix.Framework;

public class BgSound : MonoSingleton<BgSound>
{
    private AudioSource _bgMusicSource;

    public static bool IsInIntroTutorial;
    private AudioSource _audioSource;
    /// <summary>
    /// _oceanRunning and _oceanSource change together: PlayLocalSounds sets both and StopOcean
    /// clears both, so the flag keeps a second ocean loop from starting.
    /// </summary>
    private bool _oceanRunning;

    private AudioSource _oceanSource;
    private SoundStatus _curSoundStatus;

    public string AudioOcean = string.Empty;
    public string AudioMatch = string.Empty;
    public string AudioTutorial = string.Empty;
    public string AudioGameplay = string.Empty;

    public float Volume = 1f;

    /// <summary>
    /// Threshold on the stored camera Y; for example, 0.5 lets the ocean play and 0.9 stops it.
    /// </summary>
    private float OceanSoundPos = 0.83f;

    public enum SoundStatus
    {
        None,
        Match
    }

    private void Start()
    {
        Singleton<Events>.Instance.OnEnvironmentChange += OnEnvironmentChange;
        Singleton<Events>.Instance.OnGameplayStatusChange += OnGameplayStatusChange;
        MonoSingleton<SoundManager>.Instance.OnMusicPlay += OnMusicPlay;

        // The mute setting is applied once here; OnGameplayStatusChange later mutes or unmutes the
        // external source again.
        if (!MonoSingleton<SoundManager>.Instance.AllowSoundeffect)
        {
            MonoSingleton<SoundManager>.Instance.MuteExternalAudioSource(true);
        }
    }

    private void OnDestroy()
    {
        // Only the SoundManager subscription is removed, and any exception raised while reaching
        // SoundManager during teardown is swallowed.
        try
        {
            MonoSingleton<SoundManager>.Instance.OnMusicPlay -= OnMusicPlay;
        }
        catch (Exception)
        {
        }
    }

    private void OnMusicPlay()
    {
        // Reuses the MainMenu path, so renewed music also brings back the ocean and the theme,
        // unless the intro tutorial flag is set.
        if (MonoSingleton<SoundManager>.Instance.AllowMusic)
        {
            OnEnvironmentChange(GameEnvironment.MainMenu);
        }
    }

    private void OnGameplayStatusChange(GameplayStatus oldgameplaystatus, GameplayStatus newgameplaystatus)
    {
        // Entering submenus mutes the external source and stops the ocean, but the music keeps
        // playing.
        if (newgameplaystatus == GameplayStatus.Submenus)
        {
            MonoSingleton<SoundManager>.Instance.MuteExternalAudioSource(true);
            StopOcean();
        }
        else
        {
            // Only a return from Submenus to WorldMap restores sound; every other transition is
            // ignored here.
            if (newgameplaystatus != GameplayStatus.WorldMap || oldgameplaystatus != GameplayStatus.Submenus)
            {
                return;
            }

            if (MonoSingleton<SoundManager>.Instance.AllowSoundeffect)
            {
                MonoSingleton<SoundManager>.Instance.MuteExternalAudioSource(false);
                PlayLocalSounds();
            }

            if (MonoSingleton<SoundManager>.Instance.AllowMusic)
            {
                OnEnvironmentChange(GameEnvironment.MainMenu);
            }
        }
    }

    private void OnEnvironmentChange(GameEnvironment environment)
    {
        // Any environment other than MainMenu silences both ocean and theme music.
        if (environment != GameEnvironment.MainMenu)
        {
            StopOcean();
            StopMusic();
            return;
        }

        // During the intro tutorial, MainMenu starts nothing, so music started by
        // PlayTutorialMucke keeps playing.
        if (IsInIntroTutorial)
        {
            return;
        }

        PlayLocalSounds();
        PlayThemeMusic();
    }

    private void PlayLocalSounds()
    {
        if (_oceanRunning)
        {
            return;
        }

        // The camera position is read fresh on each call, so the decision follows the latest
        // stored value.
        double mapPosY = Singleton<DataManagement>.Instance.Get(Config.DatakeyAnimCamPos).Float;
        if (mapPosY > OceanSoundPos)
        {
            return;
        }

        _oceanRunning = true;
        // The ocean loop uses the Volume field, while every music track uses a fixed volume of
        // 0.4.
        _oceanSource = MonoSingleton<SoundManager>.Instance.Play(AudioOcean, SoundManager.SoundType.Music, true, Volume);
    }

    public void CheckLocalSounds()
    {
        if (IsInIntroTutorial)
        {
            return;
        }

        PlayLocalSounds();
        // Start is tried before stop, so one call switches the ocean to match whichever side of
        // the threshold the camera is on.
        CheckStopOcean();
    }

    private void CheckStopOcean()
    {
        if (!_oceanRunning || _oceanSource == null)
        {
            return;
        }

        double mapPosY = Singleton<DataManagement>.Instance.Get(Config.DatakeyAnimCamPos).Float;
        if (mapPosY < OceanSoundPos)
        {
            return;
        }

        StopOcean();
    }

    private void StopOcean()
    {
        // Does nothing when no ocean loop is tracked.
        if (!_oceanRunning || _oceanSource == null)
        {
            return;
        }

        MonoSingleton<SoundManager>.Instance.Stop(_oceanSource);
        _oceanSource = null;
        _oceanRunning = false;
    }

    public void StopMusic()
    {
        // Stops the theme music; the tutorial's and the gameplay's music play on.
        if (_bgMusicSource != null && _bgMusicSource.name == "Audio: AmbientTheme")
            StopBgMusic();
        _curSoundStatus = SoundStatus.None;
    }

    private void Stop()
    {
        if (_audioSource == null)
        {
            return;
        }

        _audioSource.Stop();
        _audioSource = null;
    }

    public void StartGameplayMusic()
    {
        // Stops whatever music is tracked, including tutorial or theme music, before the gameplay
        // track replaces it.
        StopBgMusic();
        _bgMusicSource = MonoSingleton<SoundManager>.Instance.Play(AudioGameplay, SoundManager.SoundType.Music, true, 0.4f);
    }

    public void OnQuizEnd()
    {
        // Only the music stops; the ocean loop and the mute state are left as they are.
        StopBgMusic();
    }

    private void StopBgMusic()
    {
        if (_bgMusicSource == null)
        {
            return;
        }

        MonoSingleton<SoundManager>.Instance.Stop(_bgMusicSource);
        _bgMusicSource = null;
    }

    private void PlayThemeMusic()
    {
        // Comparing the source's name with the literal leaves an already running theme source
        // alone, so re-entering MainMenu doesn't restart it.
        if (_bgMusicSource != null && _bgMusicSource.name == "Audio: AmbientTheme")
        {
            return;
        }

        StopBgMusic();
        _bgMusicSource = MonoSingleton<SoundManager>.Instance.Play(AudioMatch, SoundManager.SoundType.Music, true, 0.4f);
    }

    public void PlayTutorialMucke()
    {
        // Music already playing is stopped first, so only one music source plays.
        StopBgMusic();
        _bgMusicSource = MonoSingleton<SoundManager>.Instance.Play(AudioTutorial, SoundManager.SoundType.Music, true, 0.4f);
    }

    public void StopTutorialMucke()
    {
        // Restores what MainMenu plays but ignores IsInIntroTutorial, so the ocean and theme start
        // even while that flag is set.
        PlayLocalSounds();
        PlayThemeMusic();
    }
}
