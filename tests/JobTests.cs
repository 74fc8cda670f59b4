/*
 * xUnit tests build the sample Scene and advance the stub engine with Scene.Play, checking the
 * music fade, the portal children's _Effect values and visibility, and the button under timeScale
 * changes. Engine and Time keep static state that nothing here resets, so each test's Scene joins
 * objects left by earlier tests.
 */
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void MusicFadesOutThenStops()
    {
        var scene = new Scene();
        scene.fader.FadeOut(2);
        Scene.Play(1);
        Assert.InRange(scene.music.volume, 0.4f, 0.6f);
        Assert.True(scene.music.isPlaying);
        Scene.Play(1.2f);
        Assert.Equal(0, scene.music.volume);
        Assert.False(scene.music.isPlaying);
        scene.music.volume = 1;
        // Requires a zero-length fade to leave the restored volume at 1.
        scene.fader.FadeOut(0);
        Scene.Play(0.2f);
        Assert.Equal(1, scene.music.volume);
    }

    [Fact]
    public void PortalFadesInTaggedChildren()
    {
        var scene = new Scene();
        var piece = scene.children[0].materials[0];
        piece.SetFloat("_Effect", 0.5f);
        var plain = scene.Child("piecer", "_Color");
        Scene.Play(9.9f);
        Assert.Equal(0, piece.GetFloat("_Effect"));
        Scene.Play(20.4f);
        Assert.Equal([1f, 1f, 0f], scene.children.Select(child => child.materials[0].GetFloat("_Effect")));
        Assert.False(scene.children[1].gameObject.activeSelf);
        Assert.True(plain.gameObject.activeSelf);
    }

    [Fact]
    public void ButtonFollowsTimeScale()
    {
        var scene = new Scene();
        Scene.Play(0.1f);
        Assert.False(scene.button.interactable);
        Time.timeScale = 0.5f;
        Scene.Play(0.1f);
        Time.timeScale = 1;
        Assert.True(scene.button.interactable);
    }
}
