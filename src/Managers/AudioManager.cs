/*
 * Manages a pool of SoundController wrappers, each owning an AudioSource on its own child object.
 * PerformSoundController looks a clip up by name, checking the current level first and then the
 * global list. It takes an idle controller or creates one, marks it busy and applies the mute
 * preference. LateUpdate ticks every controller, and one that has finished playing frees itself.
 * Two looping themes start in Start and are crossfaded by volume. The mute state lives in
 * GameManager's preferences, not here.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.Components;
using Game.Data;
using Game.Helpers;
using UnityEngine;

namespace Game.Managers
{
	public class AudioManager : MonoBehaviour
	{
		/// <summary>
		/// Stored as the soundState preference; Muted mutes every source.
		/// </summary>
		public enum State
		{
			Playing,
			Muted
		}

		#region Properties
		/// <summary>
		/// Awake claims the slot only when it is empty; otherwise the getter falls back to a scene
		/// search.
		/// </summary>
		public static AudioManager Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
				}
				return _instance;
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Number of sources created in Awake; more are added on demand when none is idle.
		/// </summary>
		public int initialSourcesCount;
		[HideInInspector]
		public AudioRecordData[] sounds;

		private static AudioManager _instance;
		private List<SoundController> _soundControllers;
		private SoundController _mainThemeController;
		private SoundController _gameThemeController;
		#endregion

		/// <summary>
		/// Busy while it holds audio data and Idle once Reset clears it, which puts it back up for
		/// reuse by PerformSoundController.
		/// </summary>
		public class SoundController
		{
			public enum State { Idle, Busy }

			#region Fields
			private AudioSource _source;
			private AudioRecordData _data;
			private State _state;
			/// <summary>
			/// When set, the controller stays busy even while silent, and its volume and pitch
			/// follow a decaying move speed.
			/// </summary>
			private bool _playOnMove;
			private bool _resetOnMoveComplete;
			private float _targetMoveSpeed;
			private float _currentMoveSpeed;
			private float _startMoveSpeed;
			private float _speedTimer;
			#endregion

			public SoundController(AudioSource source)
			{
				_source = source;
			}

			public void ResetOnMoveComplete()
			{
				_resetOnMoveComplete = true;
			}

			public void SetPlayOnMove(bool flagValue)
			{
				_playOnMove = flagValue;
			}

			public State GetState()
			{
				return _state;
			}

			public string GetName()
			{
				return _data.name;
			}

			public void SetAudioData(AudioRecordData data)
			{
				_data = data;
				_source.clip = _data.clip;
				// Marking it Busy keeps PerformSoundController from handing the same source out
				// again.
				SwitchState(State.Busy);
			}

			/// <summary>
			/// Puts the source back to volume 1, pitch 1, no loop and no clip, and makes the
			/// controller Idle.
			/// </summary>
			public void Reset()
			{
				if(_source.isPlaying)
				{
					Stop();
				}
				_source.volume = 1f;
				_source.loop = false;
				_source.pitch = 1;
				_source.clip = null;
				_data = null;
				_playOnMove = false;
				_resetOnMoveComplete = false;
				SwitchState(State.Idle);
			}

			public bool CanUnlink()
			{
				// Controllers holding global sounds, such as the themes, survive
				// UnlinkUnusedSounds.
				if(_data == null) return false;  
				return !_data.global;
			}

			public void Play()
			{
				_source.Play();
			}

			public void Pause()
			{
				_source.Pause();
			}

			public void Stop()
			{
				_source.Stop();
			}

			public void SetVolume(float volume)
			{
				_source.volume = volume;
			}

			public void SetPitch(float pitch)
			{
				_source.pitch = pitch;
			}

			public void SetLoop(bool loop)
			{
				_source.loop = loop;
			}

			public void SetMute(bool mute)
			{
				_source.mute = mute;
			}

			public void SetMoveSpeed(float speed)
			{
				// Restarts the interpolation from the current speed toward the new target.
				_targetMoveSpeed = speed;
				_startMoveSpeed = _currentMoveSpeed;
				_speedTimer = 0;
			}

			public void Fade(float volume, float time)
			{
				// Killing the previous tween keeps crossfades in quick succession from fighting.
				_source.DOKill();
				_source.DOFade(volume, time);
			}

			public void Update(float deltaTime)
			{
				if(_state == State.Busy)
				{
					// A sound that stopped playing is reset on the next LateUpdate, so a caller
					// must Play a controller it was handed before then.
					if(!_source.isPlaying && !_playOnMove)
					{
						Reset();
					}else{
						if(_playOnMove)
						{
							float speedStep = deltaTime * 2f;
							// Slowing toward zero or below moves twice as fast: at 60 fps a step
							// is about 0.033, or 0.067 when decelerating.
							if(_targetMoveSpeed <= 0f) speedStep *= 2f;
							_speedTimer += speedStep;
							_currentMoveSpeed = Mathf.Lerp(_startMoveSpeed, _targetMoveSpeed, _speedTimer);
							SetVolume(Mathf.Clamp01(_currentMoveSpeed));
							// Volume is clamped to 0 to 1 and pitch to 0.7 to 1.1, so a speed of 2
							// plays at full volume and pitch 1.1.
							SetPitch(Mathf.Clamp(_currentMoveSpeed, 0.7f, 1.1f));
							if(!_source.isPlaying)
							{
								_source.Play();
							}else{
								if(_currentMoveSpeed <= 0f)
								{
									_source.Stop();
									if(_resetOnMoveComplete)
									{
										Reset();
									}
								}
							}
							// After 0.5 of interpolation, for example about 15 frames at 60 fps,
							// the lerp is halfway and the target drops to 0. Speed therefore
							// decays unless SetMoveSpeed is called again.
							if(_speedTimer >= 0.5f)
							{
								SetMoveSpeed(0f);
							}
						}
					}
				}
			}

			private void SwitchState(State state)
			{
				if(!_state.Equals(state)){	_state = state;	}
			}
		}

		#region System methods
		private void Awake()
		{
			if(_instance == null)
			{
				_instance = this;
			}
			// Initialize runs for every AudioManager instance, including one that is not the
			// singleton.
			Initialize();
		}

		private void Start()
		{
			_mainThemeController = PerformSoundController("UIMainTheme");
			_mainThemeController.SetLoop(true);
			_mainThemeController.Play();
			// The game theme plays from the start at volume 0, so the fade methods only crossfade
			// volumes and never restart either track. If a theme name does not resolve,
			// PerformSoundController returns null.
			_gameThemeController = PerformSoundController("UIGameTheme");
			_gameThemeController.SetLoop(true);
			_gameThemeController.SetVolume(0f);
			_gameThemeController.Play();
		}

		public void FadeMainThemeIn()
		{
			// Only the main theme is null-checked; both are assigned together in Start.
			if(_mainThemeController != null)
			{
				_mainThemeController.Fade(1f, 1f);
				_gameThemeController.Fade(0f, 1f);
			}
		}

		public void FadeMainThemeOut()
		{
			if(_mainThemeController != null)
			{
				_mainThemeController.Fade(0f, 1f);
				_gameThemeController.Fade(1f, 1f);
			}
		}

		private void Initialize()
		{
			_soundControllers = new List<SoundController>();
			for(int i = 0; i < initialSourcesCount; i ++)
			{
				// The name is formatted with the pool size before Add, so the source created when
				// i is 3 is named SoundSource003.
				SoundController controller = CreateSoundController("SoundSource{0:D3}");
				_soundControllers.Add(controller);
			}
		}
		#endregion

		#region Callback methods
		private AudioRecordData GetSoundByName(string name)
		{
			// A linear search in which the first match wins; it returns null when no name matches.
			for(int i = 0; i < sounds.Length; i ++)
			{
				if(sounds[i].name.Equals(name))
				{
					return sounds[i];
				}
			}
			return null;
		}

		private void OnStateChanged()
		{
			// Applies the stored preference to every existing source; sources acquired later get
			// it in PerformSoundController.
			bool mute = true;
			if(GameManager.Instance.GetPreferencesData().soundState.Equals(AudioManager.State.Playing))
			{
				mute = false;
			}
			for(int i = 0; i < _soundControllers.Count; i ++)
			{
				_soundControllers[i].SetMute(mute);
			}
		}
		#endregion

		#region Private methods
		private SoundController CreateSoundController(string name)
		{
			GameObject target = new GameObject(string.Format(name, _soundControllers.Count));
			target.transform.SetParent(transform);
			AudioSource source = target.AddComponent<AudioSource>();
			source.playOnAwake = false;
			SoundController controller = new SoundController(source);
			return controller;
		}
		#endregion

		#region Public methods
		public SoundController PerformSoundController(string name)
		{
			LevelController level = GameManager.Instance.GetCurrentLevelController();
			AudioRecordData audioData = null;
			if(level != null)
			{
				// A level sound with the same name takes precedence over the global one.
				audioData = level.GetSoundByName(name);
			}
			if(audioData == null)
			{
				audioData = GetSoundByName(name);
				if(audioData == null)
				{
					return null;
				}
			}
			SoundController controller = null;
			for(int i = 0; i < _soundControllers.Count; i ++)
			{
				// The loop does not stop, so the last idle controller in the list is the one used.
				if(_soundControllers[i].GetState().Equals(SoundController.State.Idle))
				{
					controller = _soundControllers[i];
				}
			}
			if(audioData == null)
			{
				return null;
			}
			if(controller == null)
			{
				controller = CreateSoundController("SoundSource{0:D3}");
				_soundControllers.Add(controller);
			}
			controller.SetAudioData(audioData);
			// The mute state is set on every acquisition so reused and new sources match the
			// preference.
			controller.SetMute(GetSoundState().Equals(State.Muted));
			return controller;
		}

		public void PlaySound(string name, float volume, float pitch)
		{
			SoundController controller = PerformSoundController(name);
			if(controller != null)
			{
				controller.SetVolume(volume);
				controller.SetPitch(pitch);
				controller.Play();
			}
		}

		public void PlaySound(string name)
		{
			// Delegates to the overload that takes a loop flag, with no loop and volume 1.
			PlaySound(name, false, 1);
		}

		/// <summary>
		/// A reused source keeps the pitch of 1 set by Reset, and a new source has the AudioSource
		/// default.
		/// </summary>
		public SoundController PlaySound(string name, bool loop, float volume)
		{
			SoundController controller = PerformSoundController(name);
			if(controller != null)
			{
				controller.SetLoop(loop);
				controller.SetVolume(volume);
				controller.Play();
			}
			return controller;
		}

		public void ToggleSounds()
		{
			// Flips the preference, applies it to the sources, saves it and lets GameManager apply
			// the change.
			if(GameManager.Instance.GetPreferencesData().soundState.Equals(AudioManager.State.Playing))
			{
				GameManager.Instance.GetPreferencesData().soundState = AudioManager.State.Muted;
			}else{
				GameManager.Instance.GetPreferencesData().soundState = AudioManager.State.Playing;
			}
			OnStateChanged();
			GameManager.Instance.GetPreferencesData().Save();
			GameManager.Instance.ApplyDataChanges();
		}

		public State GetSoundState()
		{
			return GameManager.Instance.GetPreferencesData().soundState;
		}

		public void UnlinkUnusedSounds()
		{
			for(int i = 0; i < _soundControllers.Count; i ++)
			{
				if(_soundControllers[i].CanUnlink())
				{
					// Stops and frees every non-global controller.
					_soundControllers[i].Reset();
				}
			}
		}

		private void LateUpdate()
		{
			float deltaTime = Time.deltaTime;
			for(int i = 0; i < _soundControllers.Count; i ++)
			{
				_soundControllers[i].Update(deltaTime);
			}
		}
		#endregion
	}
}
