// Starts the game as its host would: builds the scene, then reads commands, one a line.
using System;
using System.IO;
using Example;
using UnityEngine;

var launcher = Array.IndexOf(args, "--launcher") >= 0;
var touch = Array.IndexOf(args, "--touch") >= 0;
var dataIndex = Array.IndexOf(args, "--data");
var seedIndex = Array.IndexOf(args, "--seed");
// Data goes under the folder given after --data, or else a GarbeRix folder in local application
// data, created before the scene is built.
Application.persistentDataPath = dataIndex >= 0 && dataIndex + 1 < args.Length
    ? args[dataIndex + 1]
    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GarbeRix");
Directory.CreateDirectory(Application.persistentDataPath);

var scene = Scene.Build(launcher, touch);
if (seedIndex >= 0 && seedIndex + 1 < args.Length) UnityEngine.Random.InitState(int.Parse(args[seedIndex + 1]));
var host = new Host(scene);
string line;
while ((line = Console.ReadLine()) != null)
{
    // Each line is echoed with a > prefix before its output, so the log reads as a transcript.
    Console.WriteLine("> " + line);
    if (!host.Run(line)) Console.WriteLine("unknown command: " + line);
}
