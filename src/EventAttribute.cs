/// <summary>A special event's row as the battle reads it (a chest or shrine on the board).</summary>
public class EventAttribute
{
	public int ID;
	public int type;
	public int param;
	public string resource;
	public string character_hint;
}
