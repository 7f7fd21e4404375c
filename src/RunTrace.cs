/*
 * Fades a trail mark's two child objects to transparent, then restores their opacity and returns
 * the object to RunTracePool for reuse.
 */
using UnityEngine;
using System.Collections;

public class RunTrace : MonoBehaviour {

    private GameObject left;
    private GameObject right;
    private float disappear_time = 0.4f;

    public void StartEffect()
    {
        if (null == left || null == right)
        {
            left = transform.GetChild(0).gameObject;
            right = transform.GetChild(1).gameObject;
        }
        StartCoroutine(Disappear());
    }

    private IEnumerator Disappear()
    {
        TweenAlpha.Begin(left, disappear_time, 0);
        TweenAlpha.Begin(right, disappear_time, 0);
        // Waits 0.3 s, shorter than the 0.4 s fade, so recycling happens before the fade ends.
        yield return new WaitForSeconds(0.3f);
        Recycle();
    }

    private void Recycle()
    {
        TweenAlpha.Begin(left, 0, 1);
        TweenAlpha.Begin(right, 0, 1);

        RunTracePool.Instance.Recycle(gameObject);
    }
}
