/// <summary>Called when a popup closes.</summary>
public delegate void CloseDelegate();
