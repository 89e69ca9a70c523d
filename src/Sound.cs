/*
 * Wraps one AudioSource. Create loads a clip, adds a new AudioSource to this object and plays it.
 * Update deactivates the object once nothing is playing.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public AudioSource sound_audio = null;
	public string sound_name = string.Empty;

	public AudioSource Play( WrapMode _wrapMode, float _volume, Vector3 _pos )
	{
		if( null == sound_audio )
		{
			return null;
		}

		// A zero position means fully 2D playback, so a sound placed exactly at the world origin
		// also plays in 2D.
		if( Vector3.zero == _pos )
		{
			sound_audio.spatialBlend = 0.0f;
		}
		else
		{
			sound_audio.minDistance = 5.0f;
			sound_audio.spatialBlend = 1.0f;
			sound_audio.transform.position = _pos;
		}

		// Only WrapMode.Loop loops. A looping sound keeps the object active until it is stopped.
		sound_audio.loop = WrapMode.Loop == _wrapMode;
		sound_audio.volume = _volume;

		sound_audio.Play();

		return sound_audio;
	}
	public AudioSource Create( string strPath, WrapMode _wrapMode, float _volume, Vector3 _pos )
	{
		AudioClip r_clip = ResUtil.LoadAudioClip( strPath );
		if( null == r_clip )
		{
			return null;
		}

		sound_audio = gameObject.AddComponent<AudioSource>();
		sound_audio.clip = r_clip;

		sound_name = strPath;

		return Play( _wrapMode, _volume, _pos );
	}

	void Start ()
	{
	}

	// 소리가 다 났으면 오브젝트 비활성화.
	void Update()
	{
		if( null == sound_audio || false == sound_audio.isPlaying )
		{
			this.gameObject.SetActive(false);
		}
	}
}
