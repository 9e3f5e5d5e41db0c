using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's part: input lines into key presses and frames, and the screen as text.</summary>
public static class Play
{
    /// <summary>Key names (KeyCode) and an optional number of seconds: the keys go down, stay held that
    /// long (one frame when no number is given), then go up. A number alone waits that long.
    /// When keys are held for a number of seconds, held is called before they go up.</summary>
    public static void Line(string line, Action held = null)
    {
        var keys = new List<KeyCode>();
        float seconds = 0;
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
                seconds = s;
            else if (Enum.TryParse(word, true, out KeyCode key))
                keys.Add(key);
            else
                Console.WriteLine("Unknown key: " + word);
        if (keys.Count == 0)
        {
            Engine.Run(seconds);
            return;
        }
        keys.ForEach(Input.Press);
        Engine.Run(Math.Max(seconds, Engine.FrameTime));
        if (seconds > 0 && !Engine.quit)
            held?.Invoke();
        keys.ForEach(Input.Release);
        if (!Engine.quit)
            Engine.Frame();
    }

    /// <summary>The scene's name, then each active object that shows something: a text (its colour unless
    /// white, its position and its size unless 1), an enabled image's fill, a sprite's position, alpha and
    /// facing, a camera's position and viewport, an animator's state; last the music while it exists.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder($"== {SceneManager.GetActiveScene().name} ==\n");
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
                continue;
            int start = screen.Length;
            var text = go.GetComponent<Text>();
            if (text && text.enabled)
                screen.Append($"{go.name}: \"{text.text.TrimEnd('\r')}\"{(text.color.Equals(Color.white) ? "" : " " + text.color)}"
                    + $" at {At(go)}{(go.transform.localScale.x == 1 ? "" : $" size {go.transform.localScale.x:0.##}")}\n");
            var image = go.GetComponent<Image>();
            if (image && image.enabled)
                screen.Append($"{go.name}: fill {image.fillAmount:0.00} alpha {image.color.a:0.00}\n");
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite && sprite.enabled)
                screen.Append($"{go.name}: at {At(go)} alpha {sprite.color.a:0.00}{(FacesLeft(go.transform) ? " facing left" : "")}\n");
            var camera = go.GetComponent<Camera>();
            if (camera && camera.enabled)
                screen.Append($"{go.name}: at {At(go)} rect ({camera.rect.x:0.00}, {camera.rect.y:0.00}, {camera.rect.width:0.00}, {camera.rect.height:0.00})\n");
            var animator = go.GetComponent<Animator>();
            if (!animator)
                continue;
            var state = !animator.enabled ? "still" : string.Join(" ", animator.TrueBools.DefaultIfEmpty("idle"))
                + (animator.speed == 1 ? "" : $" speed {animator.speed:0.##}");
            if (screen.Length > start)
                screen.Insert(screen.Length - 1, " " + state);
            else
                screen.Append($"{go.name}: {state}\n");
        }
        if (Music.instance)
            screen.Append($"Music: volume {Music.instance.music.volume:0.00}, effects {Music.instance.sfxVolume:0.00}\n");
        return screen.ToString();
    }

    static string At(GameObject go) => $"({go.transform.position.x:0.00}, {go.transform.position.y:0.00})";

    static bool FacesLeft(Transform t) => t != null && (t.localScale.x < 0) != FacesLeft(t.parent);
}
