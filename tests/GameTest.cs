using System;
using System.IO;
using System.Reflection;
using Panel.Player;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Panel.Tests
{
    /// <summary>
    /// A job test: the player's scenes on a fresh engine, driven by the player's commands, with
    /// what the game and the stand-ins print kept in Output.
    /// </summary>
    public abstract class GameTest : EngineTest, IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly StringWriter errors = new StringWriter();
        readonly TextWriter console = Console.Out, error = Console.Error;

        protected GameTest()
        {
            HomeViewController.IsShowLastTutorial = false;
            Console.SetOut(output);
            Console.SetError(errors);
            Commands.Out = output;
        }

        /// <summary>
        /// A script that threw during the job (the engine prints it and goes on) fails the test.
        /// </summary>
        public void Dispose()
        {
            Console.SetOut(console);
            Console.SetError(error);
            Commands.Out = console;
            Xunit.Assert.Equal("", errors.ToString());
            Xunit.Assert.DoesNotContain("error:", Output);
        }

        protected string Output { get { return output.ToString(); } }

        protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>Starts the game at a scene, as the player does, and lets it settle.</summary>
        protected static void Start(string scene)
        {
            Commands.Start(scene);
            Run("wait 0.5");
        }

        /// <summary>Runs player commands, one a line.</summary>
        protected static void Run(params string[] lines)
        {
            foreach (var line in lines) Commands.Run(line);
        }

        /// <summary>The game was restarted: a new engine on the same save folder.</summary>
        protected static void Restart(string scene)
        {
            Host.Reset();
            Start(scene);
        }

        protected static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }
}
