using UnityEngine;

/// <summary>
/// 初始化对象
/// </summary>
public class PetInformation : PetAttribute
{
	/// <summary>
	/// Adds nothing to PetAttribute; it is the type the converters fill in.
	/// </summary>
	public PetInformation()
	{}
}
