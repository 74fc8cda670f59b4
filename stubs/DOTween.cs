// Stand-in for DOTween's audio fade.
using System.Collections;
using UnityEngine;

namespace DG.Tweening;

public class Tween
{
    internal Action complete;

    public Tween OnComplete(Action callback)
    {
        complete = callback;
        return this;
    }
}

public static class ShortcutExtensions
{
    public static Tween DOFade(this AudioSource source, float endValue, float duration)
    {
        var tween = new Tween();
        Engine.Run(Fade());
        return tween;

        IEnumerator Fade()
        {
            yield return null;
            float from = source.volume, elapsed = 0;
            while ((elapsed += Time.deltaTime) < duration)
            {
                // Interpolates linearly; DOTween's default ease is OutQuad.
                source.volume = Mathf.Lerp(from, endValue, elapsed / duration);
                yield return null;
            }
            source.volume = endValue;
            tween.complete?.Invoke();
        }
    }
}
