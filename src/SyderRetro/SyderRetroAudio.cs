using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// Plays the music (one looping track at a time) and the sound effects, at the options' volumes.
	/// </summary>
	public class SyderRetroAudio
	{
		private static SyderRetroAudio _self;
		
		protected GameObject _audioObject;
		protected AudioSource _music;
		protected float _sfxVolume = 1f;
		
		public static SyderRetroAudio Self
		{
			get
			{
				if(_self == null || _self._audioObject == null)
				{
					_self = new SyderRetroAudio();
				}
				return _self;
			}
		}
		
		public SyderRetroAudio()
		{
			_audioObject = new GameObject("SyderRetroAudio");
			_music = _audioObject.AddComponent<AudioSource>();
			_music.loop = true;
		}
		
		/// <summary>
		/// Replaces the current track, unless it is that one already.
		/// </summary>
		public void PlayMusic(string musicName)
		{
			AudioClip clip = ResourcesManager.Self.LoadMusic(musicName);
			if(clip == null)
			{
				Trace.LogWarning("no music " + musicName);
				return;
			}
			if(_music.clip == clip && _music.isPlaying)
			{
				return;
			}
			_music.clip = clip;
			_music.Play();
			Trace.Log("Music: " + musicName);
		}
		
		public void PlaySound(string soundName)
		{
			PlaySound(soundName, Vector3.zero);
		}
		
		public void PlaySound(string soundName, Vector3 position)
		{
			if(string.IsNullOrEmpty(soundName))
			{
				return;
			}
			AudioClip clip = ResourcesManager.Self.LoadSound(soundName);
			if(clip != null)
			{
				_music.PlayOneShot(clip, _sfxVolume);
			}
		}
		
		public void setMusicVolume(float volume)
		{
			_music.volume = volume;
		}
		
		public void setSfxVolume(float volume)
		{
			_sfxVolume = volume;
		}
	}
}
