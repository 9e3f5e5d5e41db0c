// The start: loads a scene (MainMenu unless named), then plays each line of stdin and prints the screen
// (also while held keys are still down).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
Engine.Frame();
Console.Write(Play.Screen());
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    Play.Line(line, () => Console.Write(Play.Screen()));
    Console.Write(Play.Screen());
}
