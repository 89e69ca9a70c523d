using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Plays sounds through Sound objects and keeps the two volumes of the settings. A looping sound
/// is background music: it plays at the BGM volume and StopBGM stops it; any other sound plays once
/// at the effect volume. A finished Sound hides its object and is reused for the same clip.
/// </summary>
public class SoundMgr : XcSingleton<SoundMgr>
{
    const string BGM_VOLUME_KEY = "bgm_volume";
    const string EFFECT_VOLUME_KEY = "effect_volume";
    const string BTN_SOUND_PATH = "Sound/btn_click";

    List<Sound> m_soundList = new List<Sound>();
    float m_bgmVolume;
    float m_effectSoundVolume;

    public SoundMgr()
    {
        m_bgmVolume = ObscuredPrefs.GetFloat(BGM_VOLUME_KEY, 0.3f);
        m_effectSoundVolume = ObscuredPrefs.GetFloat(EFFECT_VOLUME_KEY, 1f);
    }

    public float getBgmVolume { get { return m_bgmVolume; } }
    public float getEffectSoundVolume { get { return m_effectSoundVolume; } }

    public void PlaySound(string _strPath, Vector3 _pos, WrapMode _wrapMode)
    {
        float volume = WrapMode.Loop == _wrapMode ? m_bgmVolume : m_effectSoundVolume;

        m_soundList.RemoveAll(_sound => null == _sound);
        Sound sound = m_soundList.Find(_sound => false == _sound.gameObject.activeSelf && _sound.sound_name == _strPath);
        if (null != sound)
        {
            sound.gameObject.SetActive(true);
            sound.Play(_wrapMode, volume, _pos);
            return;
        }

        GameObject obj = new GameObject("Sound");
        sound = obj.AddComponent<Sound>();
        if (null == sound.Create(_strPath, _wrapMode, volume, _pos))
        {
            GameObject.Destroy(obj);
            return;
        }
        m_soundList.Add(sound);
    }

    public void PlayBtnSound()
    {
        PlaySound(BTN_SOUND_PATH, Vector3.zero, WrapMode.Once);
    }

    public void StopBGM()
    {
        foreach (Sound sound in m_soundList)
        {
            if (null != sound && null != sound.sound_audio && sound.sound_audio.loop)
            {
                sound.sound_audio.Stop();
            }
        }
    }

    public void SetBgmVolume(float _volume, bool _save)
    {
        m_bgmVolume = _volume;
        SetPlayingVolume(true, _volume);
        if (_save)
        {
            ObscuredPrefs.SetFloat(BGM_VOLUME_KEY, _volume);
            ObscuredPrefs.Save();
        }
    }

    public void SetEffectSoundVolume(float _volume, bool _save)
    {
        m_effectSoundVolume = _volume;
        SetPlayingVolume(false, _volume);
        if (_save)
        {
            ObscuredPrefs.SetFloat(EFFECT_VOLUME_KEY, _volume);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Sets the volume of the sounds now playing that loop (_loop true) or play once (false).
    /// </summary>
    void SetPlayingVolume(bool _loop, float _volume)
    {
        foreach (Sound sound in m_soundList)
        {
            if (null != sound && null != sound.sound_audio && sound.sound_audio.loop == _loop)
            {
                sound.sound_audio.volume = _volume;
            }
        }
    }

    public void Clear()
    {
        foreach (Sound sound in m_soundList)
        {
            if (null != sound)
            {
                GameObject.Destroy(sound.gameObject);
            }
        }
        m_soundList.Clear();
    }
}
