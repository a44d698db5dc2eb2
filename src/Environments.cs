using UnityEngine;

/// <summary>The battlefield's surroundings: its camera, which shakes on critical hits and is shut during a close-up.</summary>
public class Environments : MonoBehaviour
{
	public static Environments instance;

	public GameObject battleCamera;
	float shakeTime;

	void Awake()
	{
		instance = this;
	}

	/// <summary>Shakes the camera for a time after a delay.</summary>
	public void shakeCameraDelay(float delay, float time)
	{
		shakeTime = time;
		Invoke("shake", delay);
	}

	void shake()
	{
		iTween.ShakePosition(battleCamera, new Vector3(0.1f, 0.1f, 0f), shakeTime);
	}

	public void closeCamera()
	{
		battleCamera.SetActive(false);
	}

	public void openCamera()
	{
		battleCamera.SetActive(true);
	}
}
