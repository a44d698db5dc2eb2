/// <summary>The steps of a guided battle (a PetManager subclass follows them; the stage battle has none).</summary>
public enum FightProcedure
{
}
