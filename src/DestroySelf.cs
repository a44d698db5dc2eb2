using UnityEngine;
/// <summary>
/// Dectroy the game object after several secs.
/// </summary>
public class DestroySelf : GameBase
{
    public float delTime;
    // Use this for initialization
    void Start()
    {
        // Destroy and the release call both run after delTime seconds.
        Destroy(gameObject, delTime);
        Invoke("delay", delTime);
        return;
    }
    private void delay()
    {
        MemoryManager.release(gameObject, true);
    }
}
