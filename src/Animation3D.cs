using UnityEngine;

/// <summary>
/// A tween of a battle object's position or scale over a time in battle time; at its end it sends
/// the named callback to the receiver (the way attacks, entries and moves move on).
/// </summary>
public class Animation3D : MonoBehaviour
{
	Transform target;
	Vector3 from;
	Vector3 to;
	float duration;
	float elapsed;
	bool scaling;
	string callback;
	GameObject receiver;

	public static Animation3D create(Transform t, Vector3 from, Vector3 to, float duration, string callback, GameObject receiver)
	{
		return begin(t, from, to, duration, callback, receiver, false);
	}

	public static Animation3D scale(Transform t, Vector3 from, Vector3 to, float duration, string callback, GameObject receiver)
	{
		return begin(t, from, to, duration, callback, receiver, true);
	}

	static Animation3D begin(Transform t, Vector3 from, Vector3 to, float duration, string callback, GameObject receiver, bool scaling)
	{
		Animation3D a = t.gameObject.AddComponent<Animation3D>();
		a.target = t;
		a.from = from;
		a.to = to;
		a.duration = duration;
		a.callback = callback;
		a.receiver = receiver;
		a.scaling = scaling;
		a.apply(0f);
		return a;
	}

	void apply(float f)
	{
		Vector3 v = from + (to - from) * f;
		if (scaling) {
			target.localScale = v;
		} else {
			target.localPosition = v;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float f = duration > 0f ? Mathf.Min(elapsed / duration, 1f) : 1f;
		apply(f);
		if (f >= 1f) {
			Destroy(this);
			if (receiver != null && !string.IsNullOrEmpty(callback)) {
				receiver.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
