/// <summary>The game's link to its server, which BossBalance names (as Net); the requests themselves go through HttpClass and WebAsync.</summary>
public class NetWorkCtrl
{
}
