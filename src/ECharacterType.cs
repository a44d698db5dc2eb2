/// <summary>The kind of character a PetInformation is built for (the same numbers as EPetType).</summary>
public enum ECharacterType
{
	player = 1,
	mstChara = 2
}
