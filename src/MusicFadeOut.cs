/*
 * Fades the assigned audio source to silence with DOTween, then stops its playback.
 */
using UnityEngine;
using DG.Tweening;

public class MusicFadeOut : MonoBehaviour
{
    [SerializeField] private AudioSource source;

    public void FadeOut(float duration)
    {
        // Unassigned or silent sources are left untouched.
        if (source != null && source.isPlaying)
        {
            source.DOFade(0, duration).OnComplete(() =>
            {
                source.Stop();
            });
        }
    }
}
