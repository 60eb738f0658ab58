/*
 * Drives real keyboard and mouse-wheel input into Game1 and checks movement, zoom and quitting.
 * PlayedGame overrides Update to count updates with each key held and to record each new camera
 * zoom. Play runs the game on the calling thread while a helper thread sends input through xdotool
 * once the first Update has run. The tests turn those counts and zooms into expected player and
 * camera positions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Smashed_RAT.Engine;
using Xunit;

namespace Smashed_RAT.Tests
{
    // Game1 under Game.Run, the only way keys and the wheel reach it (through SDL), played by xdotool on
    // the X display. It records how many updates each key was held and each zoom the camera took.
    public class PlayedGame : Game1
    {
        public readonly Dictionary<Keys, int> UpdatesHeld = new Dictionary<Keys, int>();
        public readonly List<float> Zooms = new List<float>();
        /// <summary>
        /// Set by every Update, it tells the input thread that the window exists and is updating.
        /// </summary>
        private readonly ManualResetEventSlim running = new ManualResetEventSlim();

        public Vector2 PlayerPosition => Field<Player.Player>("player").Position;
        public Camera Camera => Field<Camera>("cam");

        private T Field<T>(string name)
        {
            // Reads Game1's private fields by reflection.
            return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        protected override void Update(GameTime gameTime)
        {
            // Keys are counted before base.Update moves the player, so each update that sees a key
            // down adds one step.
            foreach (Keys key in Keyboard.GetState().GetPressedKeys())
                UpdatesHeld[key] = UpdatesHeld.GetValueOrDefault(key) + 1;
            base.Update(gameTime);
            // Only changes are appended, so Zooms holds the starting zoom followed by each
            // distinct value in turn.
            if (Zooms.Count == 0 || Zooms[Zooms.Count - 1] != Camera.Zoom)
                Zooms.Add(Camera.Zoom);
            running.Set();
        }

        // Runs the game while xdotool plays the steps to its window and then holds Escape. True when
        // Escape ended the run; otherwise the run is ended after ten seconds.
        public bool Play(params string[] steps)
        {
            bool byEscape = true;
            ManualResetEventSlim ended = new ManualResetEventSlim();
            Thread player = new Thread(() =>
            {
                try
                {
                    running.Wait();
                    // The pointer is moved to the window's centre so that later wheel clicks land
                    // on the window.
                    Point centre = Window.ClientBounds.Center;
                    Xdotool($"mousemove {centre.X} {centre.Y} sleep 0.3");
                    foreach (string step in steps)
                        Xdotool(step + " sleep 0.3");
                    Xdotool("keydown Escape sleep 0.3 keyup Escape");
                }
                finally
                {
                    // This also runs if xdotool throws; when Run has not returned within ten
                    // seconds, the run counts as not ended by Escape and is stopped.
                    if (!ended.Wait(10000))
                    {
                        byEscape = false;
                        Exit();
                    }
                }
            });
            player.Start();
            Run();
            // Run has returned, so this releases the input thread's ten-second wait at once.
            ended.Set();
            player.Join();
            return byEscape;
        }

        private static void Xdotool(string commands)
        {
            Process.Start("xdotool", commands).WaitForExit();
        }
    }

    [Collection("2 Input")]
    public class InputTests
    {
        [Fact]
        public void WasdMovesThePlayerTenPixelsAnUpdateAndTheCameraFollows()
        {
            PlayedGame game = new PlayedGame();
            game.Play("keydown d sleep 0.5 keyup d", "keydown s sleep 0.5 keyup s", "keydown a sleep 0.2 keyup a", "keydown w sleep 0.2 keyup w");
            int Held(Keys key)
            {
                Assert.True(game.UpdatesHeld.ContainsKey(key), key + " never reached the game");
                return game.UpdatesHeld[key];
            }

            // Each update moves ten pixels, so holding D for 30 updates and A for 12 gives x =
            // 180.
            Vector2 moved = new Vector2(10 * (Held(Keys.D) - Held(Keys.A)), 10 * (Held(Keys.S) - Held(Keys.W)));
            Assert.Equal(moved, game.PlayerPosition);
            Assert.Equal(moved, game.Camera.Position);
        }

        [Fact]
        public void WheelDownZoomsInByATenthAndWheelUpStopsAtATenth()
        {
            PlayedGame game = new PlayedGame();
            // In X, button 5 is the wheel moving down and button 4 up.
            game.Play("click 5", "click 4", "click 4", "click --repeat 12 --delay 100 4");
            // Rounding absorbs float error from repeated tenths: 1 → 1.1 → 1 → 0.9.
            Assert.Equal(new[] { 1f, 1.1f, 1f, 0.9f }, game.Zooms.Take(4).Select(zoom => (float)Math.Round(zoom, 2)));
            // Twelve further steps would pass 0.1, so the final zoom must be held at exactly 0.1.
            Assert.Equal(0.1f, game.Zooms[game.Zooms.Count - 1]);
        }

        [Fact]
        public void EscapeEndsTheGame()
        {
            // With no steps, only the Escape press is sent, so the test passes only if Escape ends
            // the run within ten seconds.
            Assert.True(new PlayedGame().Play());
        }
    }
}
