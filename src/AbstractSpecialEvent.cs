using UnityEngine;

/// <summary>A special event on the board: admission shows it (then PetManager.admissionCallback), triggerEvent acts (then eventFinishCallback).</summary>
public abstract class AbstractSpecialEvent : MonoBehaviour
{
	public EventAttribute mAttribute;

	public abstract void admission();

	public abstract void triggerEvent();
}
