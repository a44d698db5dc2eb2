using UnityEngine;

/// <summary>
/// A battle unit's model: under the unit, "body" (which Pet.Largen scales) holds the
/// "modelParent" (which moves in attacks) holding the model from the model bundle; the model's
/// "tuijinqi" (its thruster) goes when the unit dies.
/// </summary>
public class PetModel : MonoBehaviour
{
	public void setModel(string model)
	{
		AbstractPet pet = GetComponent<AbstractPet>();
		Transform body = new GameObject("body").transform;
		body.parent = transform;
		body.localPosition = Vector3.zero;
		Transform modelParent = new GameObject("modelParent").transform;
		modelParent.parent = body;
		modelParent.localPosition = Vector3.zero;

		GameObject prefab = NetworkResources.GetInstance().getPetModelPrefab(model);
		GameObject instance = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject(model);
		instance.transform.parent = modelParent;
		instance.transform.localPosition = Vector3.zero;

		pet.modelParent = modelParent;
		pet.Model = instance.transform;
	}

	public void removeTuijinqi()
	{
		AbstractPet pet = GetComponent<AbstractPet>();
		Transform thruster = pet.Model == null ? null : pet.Model.Find("tuijinqi");
		if (thruster != null) {
			Destroy(thruster.gameObject);
		}
	}
}
