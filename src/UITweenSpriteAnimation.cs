using UnityEngine;

/// <summary>A sprite's frame animation (the result screen's burst): enabled, it shows the frames namePrefix + 1..frames, framesPerSecond of them a second, once, then stops.</summary>
public class UITweenSpriteAnimation : MonoBehaviour
{
	public string namePrefix = string.Empty;
	public int frames = 1;
	public float framesPerSecond = 20f;

	float played;

	void OnEnable()
	{
		played = 0f;
	}

	void Update()
	{
		int frame = (int)(played * framesPerSecond);
		played += Time.unscaledDeltaTime;
		if (frame >= frames) {
			enabled = false;
			return;
		}
		GetComponent<UISprite>().spriteName = namePrefix + (frame + 1);
	}
}
