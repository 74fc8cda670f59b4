// Does the Unity editor's part.
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    GameObject portal = new();
    public Renderer[] children;
    public AudioSource music;
    public MusicFadeOut fader;
    public Button button;

    public Scene()
    {
        portal.AddComponent<Portal>();
        // Tags piece, piecer and none; each material holds only _Effect, which Main reads for
        // every child.
        children = [Child("piece"), Child("piecer"), Child(null)];
        music = new GameObject().AddComponent<AudioSource>();
        music.Play();
        fader = music.gameObject.AddComponent<MusicFadeOut>();
        // Reflection sets the fader's non-public source field to the music; it throws if no such
        // field exists.
        Engine.Serialize(fader, "source", music);
        button = new GameObject().AddComponent<Button>();
        button.gameObject.AddComponent<timeactivator>();
    }

    public Renderer Child(string tag, string property = "_Effect")
    {
        var renderer = new GameObject(tag, portal).AddComponent<Renderer>();
        renderer.materials = [new Material(property)];
        return renderer;
    }

    public static void Play(float seconds)
    {
        // Plays rounded 0.1-second frames: 1.2 gives 12, 9.9 gives 99; Time.timeScale scales each
        // frame's game time.
        for (var frame = 0; frame < MathF.Round(seconds * 10); frame++) Engine.Frame(0.1f);
    }

    public static void Main()
    {
        var scene = new Scene();
        // A zero-length first frame runs Start and one Update before the second-0 line is printed.
        Engine.Frame(0);
        for (var second = 0; second <= 32; second++)
        {
            if (second > 0) Play(1);
            if (second == 1) scene.fader.FadeOut(3);
            // Set after second 5's Play, so the ten frames before second 6 add only 0.5 s of game
            // time.
            Time.timeScale = second == 5 ? 0.5f : 1;
            var effects = scene.children.Select(child => $"{child.materials[0].GetFloat("_Effect"):0.00}");
            Console.WriteLine($"{second,2} s: effect {string.Join(" ", effects)}, piecer shown {scene.children[1].gameObject.activeSelf}, volume {scene.music.volume:0.00}, playing {scene.music.isPlaying}, button {scene.button.interactable}");
        }
    }
}
