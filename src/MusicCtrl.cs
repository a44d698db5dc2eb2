using UnityEngine;

/// <summary>
/// Sound effects: a clip of the music bundle played once, while sound is on (UIClass.AudioActive).
/// </summary>
public class MusicCtrl
{
	static AudioSource effects;

	public static void PlayEffect(string name)
	{
		if (UIClass.AudioActive != 1 || MusicController.Instance == null)
			return;
		if (effects == null)
			effects = MusicController.Instance.gameObject.AddComponent<AudioSource>();
		effects.clip = NetworkResources.GetInstance().MusicBundle.LoadAsset(name, typeof(AudioClip)) as AudioClip;
		effects.loop = false;
		effects.Play();
	}
}
