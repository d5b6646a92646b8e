/*
 * Shows the two child trails "Trailer0" and "Trailer1" on a repeating random cycle: hidden for a
 * delay, visible for a duration, then hidden again as the timer restarts.
 */
using UnityEngine;

public class AmgarrStingerTrailController : MonoBehaviour
{
    private float time = 0;
    private float timeMax;
    private float duration = 10;
    private TrailRenderer tr1;
    private TrailRenderer tr2;

    private void Start()
    {
        // Integer overloads give a delay of 0–29 s and, below, a duration of 5–14 s; neither is
        // redrawn when the cycle restarts.
        timeMax = Random.Range(0, 30);
        duration = 5 + Random.Range(0, 10);
        tr1 = gameObject.transform.FindChild("Trailer0").GetComponent<TrailRenderer>();
        tr2 = gameObject.transform.FindChild("Trailer1").GetComponent<TrailRenderer>();
        tr1.enabled = false;
        tr2.enabled = false;
    }

    private void Update()
    {
        time += Time.deltaTime;
        if (time > timeMax)
        {
            tr1.enabled = true;
            tr2.enabled = true;
            if (time > timeMax + duration)
            {
                time = 0;
                tr1.enabled = false;
                tr2.enabled = false;
            }
        }
    }
}
