using System;
using System.IO;
using System.Linq;
using GarbeRix;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The example's scene and host, with what they print captured.</summary>
    public sealed class Play : IDisposable
    {
        public readonly Host Host;
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _out = new StringWriter();

        public Play(string data = null, bool launcher = false, bool touch = false)
        {
            Application.persistentDataPath = data ?? Directory.CreateTempSubdirectory().FullName;
            Console.SetOut(_out);
            var scene = Scene.Build(launcher, touch);
            UnityEngine.Random.InitState(1);
            Host = new Host(scene);
            Started = Printed();
        }

        /// <summary>What the start printed.</summary>
        public readonly string Started;

        public Scene Scene => Host.Scene;

        /// <summary>Runs the commands and returns what was printed since the last run.</summary>
        public string Run(params string[] lines)
        {
            foreach (var line in lines) Assert.True(Host.Run(line), line);
            return Printed();
        }

        private string Printed()
        {
            var text = _out.ToString();
            _out.GetStringBuilder().Clear();
            return text;
        }

        public Game Game => Scene.RunTimeData.CurrentGame;

        public string Label(string name) =>
            UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshProUGUI>().FirstOrDefault(l => l.name == name)?.text;

        /// <summary>Presses on the bottom frog, aims at the world point and lets go.</summary>
        public string Shoot(Vector3 target)
        {
            var point = Scene.EntryPoint.AssetCollection.Camera.WorldToScreenPoint(target);
            var at = $"{(int)point.x} {(int)point.y}";
            return Run("mouse down 270 90", "mouse move " + at, "mouse up " + at);
        }

        public void Dispose() => Console.SetOut(_console);
    }
}
