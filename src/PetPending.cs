using UnityEngine;

/// <summary>
/// Stands for the battle unit of Pet.cs until the battle joins the build (step 12), since
/// UIClass names the type in two lists that nothing fills; this file goes then.
/// </summary>
public class Pet : MonoBehaviour
{
}
