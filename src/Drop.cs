using UnityEngine;

/// <summary>
/// A dropped item on the board where its monster died: it lies there for a moment, then goes
/// into the battle's loot (the top bar's count) and tells PetManager.dropFinishCallback.
/// </summary>
public class Drop : MonoBehaviour
{
	/// <summary>How long a drop lies on the board, in seconds of battle time.</summary>
	public const float DropTime = 0.5f;

	public DropInformation information;

	void Start()
	{
		Invoke("collect", DropTime);
	}

	void collect()
	{
		if (GameUIController.instance != null) {
			GameUIController.instance.addDrop(information);
		}
		PetManager manager = ApplicationBase.GetPetManager();
		if (manager != null) {
			manager.dropFinishCallback(this);
		}
		Destroy(gameObject);
	}
}
