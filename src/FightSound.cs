/// <summary>The battle's sounds: a strike sounds after its weapon.</summary>
public class FightSound
{
	static FightSound instance;

	public static FightSound GetInstance()
	{
		if (instance == null) instance = new FightSound();
		return instance;
	}

	public void attackSound(string model)
	{
		string name = model == null ? "sword" : model.EndsWith("_GSP") ? "cannon" : model.EndsWith("_GSQ") || model.EndsWith("_GSJJQ") ? "gun" : "sword";
		MusicCtrl.PlayEffect(name);
	}
}
