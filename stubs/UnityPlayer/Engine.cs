// Stands in for the Unity player (the engine's part of running the game), not the engine: it
// creates Main as the engine does, runs its frames and turns commands into the engine's events.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using UnityEngine;

namespace UnityPlayer
{
    /// <summary>
    /// One run of the game. Frame() runs one frame at the game's rate; Run(commandLine) carries out
    /// one command between frames and returns what it printed.
    /// </summary>
    public sealed class Engine
    {
        /// <summary>
        /// Set when Application.quitting fires (Main.exit or the quit command).
        /// </summary>
        public bool stopped;

        private Main main;

        private List<DrawRecord.Entry> drawn = new List<DrawRecord.Entry>();

        private readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        private long due;

        public void Start()
        {
            Application.quitting += () => this.stopped = true;
            this.main = new GameObject("Main").AddComponent<Main>();
            this.call(this.main.Start);
        }

        /// <summary>
        /// Waits for the frame's turn at Application.targetFrameRate (30 when unset), then runs
        /// Update and a repaint, and keeps what the repaint drew.
        /// </summary>
        public void Frame()
        {
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            long wait = this.due - this.clock.ElapsedMilliseconds;
            if (wait > 0)
            {
                Thread.Sleep((int)wait);
            }
            // A late frame moves the schedule on instead of rushing the frames it missed.
            this.due = Math.Max(this.due, this.clock.ElapsedMilliseconds) + 1000 / rate;
            this.call(this.main.Update);
            DrawRecord.NewFrame();
            this.send(new Event { type = EventType.Repaint });
            this.drawn = new List<DrawRecord.Entry>(DrawRecord.entries);
        }

        /// <summary>
        /// Commands: key K, down K, up K (K a KeyCode name), type TEXT, click X Y (screen pixels),
        /// wait N (frames), screen ("x y text" for each text the last frame drew), quit. A key or
        /// click is held for one frame, so the game's update sees it.
        /// </summary>
        public string Run(string commandLine)
        {
            string line = commandLine.TrimStart();
            int space = line.IndexOf(' ');
            string name = space < 0 ? line.TrimEnd() : line.Substring(0, space);
            string arg = space < 0 ? string.Empty : line.Substring(space + 1);
            StringBuilder output = new StringBuilder();
            switch (name)
            {
                case "":
                    break;
                case "key":
                case "down":
                case "up":
                    if (!Enum.TryParse(arg.Trim(), true, out KeyCode key) || !Enum.IsDefined(key))
                    {
                        output.AppendLine("unknown key: " + arg);
                        break;
                    }
                    // A printable key types the character of its KeyCode value; the key-up has none.
                    char typed = (int)key >= 32 && (int)key <= 126 ? (char)key : '\0';
                    if (name != "up")
                    {
                        this.send(new Event { type = EventType.KeyDown, keyCode = key, character = typed });
                    }
                    if (name == "key")
                    {
                        this.Frame();
                    }
                    if (name != "down")
                    {
                        this.send(new Event { type = EventType.KeyUp, keyCode = key });
                    }
                    break;
                case "type":
                    foreach (char c in arg)
                    {
                        KeyCode code = (KeyCode)char.ToLowerInvariant(c);
                        if (!Enum.IsDefined(code))
                        {
                            code = KeyCode.None;
                        }
                        this.send(new Event { type = EventType.KeyDown, keyCode = code, character = c });
                        this.Frame();
                        this.send(new Event { type = EventType.KeyUp, keyCode = code, character = c });
                    }
                    break;
                case "click":
                    string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Vector2 at = new Vector2(int.Parse(xy[0]), int.Parse(xy[1]));
                    this.send(new Event { type = EventType.MouseDown, mousePosition = at });
                    this.Frame();
                    this.send(new Event { type = EventType.MouseUp, mousePosition = at });
                    break;
                case "wait":
                    for (int i = int.Parse(arg.Trim()); i > 0 && !this.stopped; i--)
                    {
                        this.Frame();
                    }
                    break;
                case "screen":
                    foreach (DrawRecord.Entry entry in this.drawn)
                    {
                        if (entry.text != null)
                        {
                            output.AppendLine((int)entry.rect.x + " " + (int)entry.rect.y + " " + entry.text);
                        }
                    }
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    output.AppendLine("unknown command: " + name);
                    break;
            }
            return output.ToString();
        }

        private void send(Event e)
        {
            Event.current = e;
            this.call(this.main.OnGUI);
        }

        /// <summary>
        /// As the engine does, an exception in a callback is logged and the run goes on.
        /// </summary>
        private void call(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }
    }
}
