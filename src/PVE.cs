/// <summary>The PVE fight about to start: a guild-war battle's id (the /battle answer's aid).</summary>
public class PVE
{
	public static int pveID;
}
