/// <summary>The namespace of the game's Lua bridge; the battle names it and calls nothing in it.</summary>
namespace CSharpLuaVM
{
}
