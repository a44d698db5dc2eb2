/// <summary>What a monster drops when it dies: the item and amount the stage entry rolled ("0" for nothing).</summary>
public class DropInformation
{
	public string monsterID;
	public string itemID;
	public string dropCount;

	public bool ifDrop()
	{
		return !string.IsNullOrEmpty(itemID) && itemID != "0";
	}
}
