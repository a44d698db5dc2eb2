/// <summary>The namespace of the game's date helpers; the battle names it and calls nothing in it.</summary>
namespace iDate
{
}
