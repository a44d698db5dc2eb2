// Stand-in for the iTween plugin: ShakePosition shakes the object for the given time, then puts
// it back where it was.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount, home;
    float until;

    void Update()
    {
        if (Time.time >= until)
        {
            transform.localPosition = home;
            Destroy(this);
            return;
        }
        transform.localPosition = home + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween shake = target.AddComponent<iTween>();
        shake.amount = amount;
        shake.home = target.transform.localPosition;
        shake.until = Time.time + time;
    }
}
