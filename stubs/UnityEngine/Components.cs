// Stands in for part of the Unity engine: state-only renderer, camera, audio, animator and particle components, and assets.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Font : Object { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public int sortingOrder;
		public Sprite sprite;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute && clip != null)
				Debug.Log("Sound: " + clip.name);
		}
	}

	// No clips run: parameters are only kept. A trigger stays set, as nothing consumes it.
	public class Animator : Behaviour
	{
		Dictionary<string, bool> _parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { _parameters[name] = value; }

		public void SetTrigger(string name) { _parameters[name] = true; }

		public bool GetBool(string name)
		{
			bool value;
			return _parameters.TryGetValue(name, out value) && value;
		}
	}

	// No particles are simulated: a played system emits, and its particles live, until duration
	// seconds of game time have passed since Play.
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool playOnAwake = true;
		public Color startColor = Color.white;
		bool _emitting;
		float _endTime;

		public bool isPlaying => _emitting && Time.time < _endTime;

		// Called as Unity's message when the object becomes active.
		void OnEnable()
		{
			if (playOnAwake)
				Begin();
		}

		void Begin()
		{
			_emitting = true;
			_endTime = Time.time + duration;
		}

		public void Play(bool withChildren = true)
		{
			ParticleSystem[] systems = Systems(withChildren);
			for (int i = 0; i < systems.Length; i++)
			{
				if (!systems[i].isPlaying)
					systems[i].Begin();
			}
		}

		// Emission stops; particles already out live on until they die or are cleared.
		public void Stop(bool withChildren = true)
		{
			ParticleSystem[] systems = Systems(withChildren);
			for (int i = 0; i < systems.Length; i++)
				systems[i]._emitting = false;
		}

		public void Clear(bool withChildren = true)
		{
			ParticleSystem[] systems = Systems(withChildren);
			for (int i = 0; i < systems.Length; i++)
			{
				if (!systems[i]._emitting)
					systems[i]._endTime = Time.time;
			}
		}

		public bool IsAlive(bool withChildren = true)
		{
			ParticleSystem[] systems = Systems(withChildren);
			for (int i = 0; i < systems.Length; i++)
			{
				if (Time.time < systems[i]._endTime)
					return true;
			}
			return false;
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
		}
	}
}
