/// <summary>Called when a story ends.</summary>
public delegate void voidDelegate();
