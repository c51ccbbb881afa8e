/*
 * Gives each test an isolated game: a new temporary save folder named through SAVE_DIR, a reset
 * engine, freshly initialised and loaded player data, and a captured console whose text Output
 * returns. TIME_URL points at a helper time server. The server starts once per test run on a free
 * loopback port and is killed when the process exits. Environment variables, the console, the
 * engine and the server are all process-wide, which is why the assembly attribute turns off
 * parallel tests.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each test: a fresh save folder and engine; the start's scenes; a TimeServer on 127.0.0.1
    // where the job needs the clock.
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// Shared by every test; it is started lazily by TimeServerPort and outlives the single
        /// test that started it.
        /// </summary>
        private static Process timeServer;
        protected readonly string saveDir;
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        protected GameTest()
        {
            // The "N" format gives 32 hex digits with no hyphens, so no two tests share a folder.
            saveDir = Path.Combine(Path.GetTempPath(), "tapgame-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("SAVE_DIR", saveDir);
            // Reading TimeServerPort here starts the server during the first test, so the URL
            // always names a port that is listening.
            Environment.SetEnvironmentVariable("TIME_URL", "http://127.0.0.1:" + TimeServerPort + "/");
            // The engine and the save folder are cleared before Init and Load, so nothing saved by
            // an earlier test is read back.
            Engine.Reset();
            ES2.DeleteDefaultFolder();
            PlayerDataModel.Init();
            PlayerData.GetInstance().Load();
            // This is redirected last, so messages from the setup above don't appear in Output.
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Engine.Reset();
            // Removal is best effort: an IOException is ignored, but any other exception fails the
            // test.
            try { Directory.Delete(saveDir, true); } catch (IOException) { }
        }

        // Everything the game printed so far.
        protected string Output
        {
            get { return output.ToString(); }
        }

        protected static int TimeServerPort
        {
            get
            {
                if (timeServer == null)
                {
                    // Port 0 lets the system pick a free port, and the probe is stopped so the
                    // server can bind that port.
                    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    string dll = Path.Combine(AppContext.BaseDirectory, "TimeServer.dll");
                    timeServer = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { RedirectStandardOutput = true });
                    // This blocks until the server prints its first line, so no test asks for the
                    // time before the server is listening.
                    timeServer.StandardOutput.ReadLine();
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => timeServer.Kill();
                }
                return port;
            }
        }
        private static int port;

        // Runs the start's commands, one a line.
        protected void Run(params string[] lines)
        {
            foreach (string line in lines) Host.Commands.Run(line);
        }

        protected void Start()
        {
            Host.Program.Start();
        }

        protected T Find<T>(string name) where T : Component
        {
            return Engine.Lookup(name, false).GetComponent<T>();
        }

        protected static PlayerDataModel P
        {
            get { return PlayerDataModel.GetInstance(); }
        }

        // The text on an object (by name or path), and whether it is shown.
        protected static string Text(string name)
        {
            return Engine.Lookup(name, false).GetComponent<UnityEngine.UI.Text>().text;
        }

        protected static bool Shown(string name)
        {
            // This is false if the object or any of its parents is inactive; activeSelf would
            // ignore the parents.
            return Engine.Lookup(name, false).activeInHierarchy;
        }
    }
}
