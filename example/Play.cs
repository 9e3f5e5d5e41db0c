using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's part: input lines into key presses and frames, and the screen as text.</summary>
public static class Play
{
    /// <summary>Key names (KeyCode) and an optional number of seconds: the keys go down, stay held that
    /// long (one frame when no number is given), then go up. A number alone waits that long.</summary>
    public static void Line(string line)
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
        keys.ForEach(Input.Release);
        if (!Engine.quit)
            Engine.Frame();
    }

    /// <summary>The scene's name, then each active object that shows something: a text (and its colour
    /// unless white), an enabled
    /// image's fill, a sprite's position and alpha.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder($"== {SceneManager.GetActiveScene().name} ==\n");
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
                continue;
            var text = go.GetComponent<Text>();
            if (text && text.enabled)
                screen.Append($"{go.name}: \"{text.text.TrimEnd('\r')}\"{(text.color.Equals(Color.white) ? "" : " " + text.color)}\n");
            var image = go.GetComponent<Image>();
            if (image && image.enabled)
                screen.Append($"{go.name}: fill {image.fillAmount:0.00} alpha {image.color.a:0.00}\n");
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite && sprite.enabled)
                screen.Append($"{go.name}: at ({go.transform.position.x:0.00}, {go.transform.position.y:0.00}) alpha {sprite.color.a:0.00}\n");
        }
        return screen.ToString();
    }
}
