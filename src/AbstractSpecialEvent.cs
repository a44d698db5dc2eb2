using UnityEngine;

/// <summary>A special event on the board: admission shows it (then PetManager.admissionCallback), triggerEvent acts (then eventFinishCallback); events come with step 13.</summary>
public abstract class AbstractSpecialEvent : MonoBehaviour
{
	public EventAttribute mAttribute;

	public abstract void admission();

	public abstract void triggerEvent();
}
