/*
 * Drives one scripted round through Engine. It registers the scenes and loads the menu, then
 * alternates input with frame steps and prints a Report line after each stage. The input is
 * clicks, held keys and fields set directly. The last two loops step until a script changes the
 * scene, then until one sets quit.
 */
using System;
using System.Linq;
using UnityEngine;

// Plays the engine's part: registers the scenes, then plays one round as a user would.
Scenes.Register();
Engine.Load("Menu");
Engine.Step();
Report("menu");

Scenes.ClickOn(Scenes.Find<PlayGame>().transform.position);
Report("clicked Play");

Scenes.Hold(0.5f, KeyCode.W);
Report("walked into the collectable");

Engine.Run(2);
Scenes.ClickOn(Scenes.Find<EnemySpawnManager>().Enemies[0].position);
Engine.Run(1);
Report("clicked an enemy");

Scenes.Hold(1.5f, KeyCode.W);
Report("walked into the basin's band");

Scenes.Hold(1, KeyCode.S);
Scenes.Find<Basin>().animOver = true;
Engine.Step();
Report("washed");

Scenes.Find<FadeScript>().fadeIn = true;
Engine.Run(1);
Report("faded in");

while (Engine.scene == "MainScene")
{
    Engine.Step();
}
Report("round over");

while (!Engine.quit)
{
    Engine.Step();
}
Report("quit");

// One line with what the step changed.
static void Report(string step)
{
    Movement player = Scenes.Find<Movement>();
    string line = "> " + step + ": scene " + Engine.scene;
    // When the scene has no Movement, Find gives null, so the line shows only the scene name.
    if (player != null)
    {
        EnemySpawnManager spawner = Scenes.Find<EnemySpawnManager>();
        line += ", position " + player.transform.position + ", speed " + player.speed
            + ", enemies listed " + spawner.Enemies.Count + " (" + spawner.Enemies.Count(e => e.gameObject.activeSelf) + " active)"
            + ", alpha " + Scenes.Find<FadeScript>().GetComponent<Renderer>().material.color.a;
    }
    Console.WriteLine(line);
}
