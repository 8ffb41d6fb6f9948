// Stand-in for the bought screen fader asset: a plain fade of a cover over time, in and then out.
using System.Collections;
using ScreenFaderComponents.Enumerators;
using UnityEngine;

public class DefaultScreenFader : MonoBehaviour
{
    public float fadeTime = 0.6f;
    public float alpha;
    public FadeState state = FadeState.Stop;

    public void myScreenFadeerFunction()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        state = FadeState.In;
        while (alpha < 1)
        {
            alpha = System.Math.Min(1, alpha + Time.deltaTime / fadeTime);
            yield return null;
        }
        state = FadeState.Out;
        while (alpha > 0)
        {
            alpha = System.Math.Max(0, alpha - Time.deltaTime / fadeTime);
            yield return null;
        }
        state = FadeState.OutEnd;
    }
}
