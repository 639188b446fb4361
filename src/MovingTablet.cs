/*
 * Animates a tablet from just above its start point to a given end point over 4 s. During that
 * time it makes one full turn about Y and grows from 0.3 to 1.5 scale, then shrinks to 1.0 over 1
 * s. It then calls TabletReady on the ArchLock passed to StartSpin and destroys itself, so
 * StartSpin must be called for anything to happen.
 */
using UnityEngine;
using System.Collections;

public class MovingTablet : MonoBehaviour
{
    Vector3 StartPos;
    Vector3 EndPos;
    ArchLock _archLock;

    Vector3 smallScale = new Vector3(0.3f, 0.3f, 0.3f);
    Vector3 LargeScale = new Vector3(1.5f, 1.5f, 1.5f);
    Vector3 RegScale = new Vector3(1f, 1f, 1f);
    Vector3 startRot = new Vector3(0f, 360f, 0f);

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    private void Awake()
    {
        transform.localScale = smallScale;
    }

    public void StartSpin(Vector3 end, ArchLock al)
    {
        EndPos = end;
        _archLock = al;
        StartPos = transform.position;
        StartPos.y += 0.15f;
        StartCoroutine(SpinToDestination(4));
    }

    IEnumerator SpinToDestination(float t)
    {
        float tmax = t;
        //Sizing
        while (t > 0)
        {
            float amount = 1 - ((1 / tmax) * t);
            transform.position = Vector3.Lerp(StartPos, EndPos, amount);
            transform.eulerAngles = Vector3.Lerp(startRot, Vector3.zero, amount);
            transform.localScale = Vector3.Lerp(smallScale, LargeScale, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }
        // The second phase is a quarter of the first, so with 4 s it runs for 1 s.
        t = tmax / 4f;
        tmax = t;
        //Sizing
        while (t > 0)
        {
            float amount = 1 - ((1 / tmax) * t);
            transform.localScale = Vector3.Lerp(LargeScale, RegScale, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }
        _archLock.TabletReady();
        Destroy(gameObject);
    }
}
