/*
 * Checks drawing by rendering into the game's back buffer and reading its pixels back. DrawnGame
 * starts a single Game1, and xUnit shares it with each DrawingTests test as a collection fixture.
 * Draw clears the buffer, runs a SpriteBatch callback and returns the pixels; tests compare them
 * with colours read from loaded textures. CollectionsByName sorts collections by display name, so
 * the numeric prefix sets their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Smashed_RAT.Engine;
using Smashed_RAT.UI;
using Xunit;
using Xunit.Abstractions;

// Games share one SDL and GL state, so the tests run one at a time, collection by collection.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Smashed_RAT.Tests.CollectionsByName", "Smashed_RAT.Tests")]

namespace Smashed_RAT.Tests
{
    public class CollectionsByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            // Sorting is by plain string order, so "1 Drawing" runs before "2 Input"; a tenth
            // collection named "10 …" would sort before "2 …".
            return collections.OrderBy(collection => collection.DisplayName);
        }
    }

    // The drawing tests share the process's first Game1, as ResourceManager's cache is static and a later
    // game would draw with this one's textures; their collection runs first (CollectionsByName). No game
    // is disposed: the next game's run loop would delete its GL context after its display is gone, and crash.
    public class DrawnGame
    {
        public readonly Game1 Game = new Game1();

        public DrawnGame()
        {
            // The first RunOneFrame initialises the game and loads its content, so the graphics
            // device and ResourceManager are ready before any test draws.
            Game.RunOneFrame();
        }

        public GraphicsDevice Device => Game.GraphicsDevice;

        // Draws on a back buffer cleared to black, as a game's Draw would, and gives its pixels.
        public Color[,] Draw(Action<SpriteBatch> draw, Matrix? transform = null)
        {
            Device.Clear(Color.Black);
            using (SpriteBatch spriteBatch = new SpriteBatch(Device))
            {
                // A null transform leaves SpriteBatch with the identity matrix, so sprites land at
                // their own pixel coordinates.
                spriteBatch.Begin(transformMatrix: transform);
                draw(spriteBatch);
                spriteBatch.End();
            }
            return BackBuffer();
        }

        public Color[,] BackBuffer()
        {
            int width = Device.PresentationParameters.BackBufferWidth;
            Color[] data = new Color[width * Device.PresentationParameters.BackBufferHeight];
            Device.GetBackBufferData(data);
            // The flat buffer is row by row, so index i sits at column i % width and row i /
            // width; with width 800, i = 1605 becomes pixel (5, 2).
            Color[,] pixels = new Color[width, data.Length / width];
            for (int i = 0; i < data.Length; i++)
                pixels[i % width, i / width] = data[i];
            return pixels;
        }
    }

    [CollectionDefinition("1 Drawing")]
    public class DrawingCollection : ICollectionFixture<DrawnGame>
    {
    }

    [Collection("1 Drawing")]
    public class DrawingTests
    {
        private static readonly string[] tiles = { "Dirt_1", "Dirt_2", "Dirt_3", "Dirt_4", "Dirt_5", "Mud_1", "Mud_2", "Water_1", "Water_2" };
        private readonly DrawnGame drawn;

        public DrawingTests(DrawnGame drawn)
        {
            this.drawn = drawn;
        }

        /// <summary>
        /// Only the top-left texel is read, so each comparison treats a texture as that one colour.
        /// </summary>
        private static Color ColourOf(string texture)
        {
            Color[] pixel = new Color[1];
            ResourceManager.GetTexture(texture).GetData(0, new Rectangle(0, 0, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        [Fact]
        public void StartShowsThePlayerAtTheScreenCentreOnTheMap()
        {
            // Another frame runs the game's own Draw, replacing whatever an earlier test left in
            // the back buffer.
            drawn.Game.RunOneFrame();
            Color[,] screen = drawn.BackBuffer();
            int x = screen.GetLength(0) / 2, y = screen.GetLength(1) / 2;

            // Checking (x + 1, y + 1) rather than the centre itself asserts that the player sprite
            // covers the pixel just below and right of the screen centre.
            Assert.Equal(ColourOf("Player"), screen[x + 1, y + 1]);
            // The player stands on the map's top-left corner: tiles below and right, the edge above and left.
            Assert.Contains(screen[x + 100, y + 100], tiles.Select(ColourOf));
            Assert.Equal(Color.CornflowerBlue, screen[x - 100, y - 100]);
        }

        [Fact]
        public void MapDrawsEveryGeneratedTileAtFiftyPixelSteps()
        {
            Color[] colours = tiles.Select(ColourOf).ToArray();
            Map map = new Map();
            Camera cam = null;
            // Init takes the camera by ref; the test starts it null and never reads it afterwards.
            map.Init(ref cam, drawn.Device);
            map.SetTileData(tiles.Select(ResourceManager.GetTexture).ToArray());

            // At half scale the whole grid fits on the screen, tile (i, j) covering 25 pixels from (25i, 25j).
            Color[,] screen = drawn.Draw(spriteBatch => map.Draw(spriteBatch, new GameTime()), Matrix.CreateScale(0.5f));
            // With an 800-by-480 viewport this samples 18 by 11 tiles, whose 450-by-275 area fits
            // on screen at half scale.
            int columns = drawn.Device.Viewport.Width / 50 + 2, rows = drawn.Device.Viewport.Height / 50 + 2;
            // Each sample is one tile's centre, 12 pixels into its 25-pixel square; IndexOf gives
            // -1 when the pixel matches no tile colour.
            int[] values = (from i in Enumerable.Range(0, columns)
                            from j in Enumerable.Range(0, rows)
                            select Array.IndexOf(colours, screen[25 * i + 12, 25 * j + 12])).ToArray();

            // Every sampled cell must show one of the nine tile textures.
            Assert.All(values, value => Assert.InRange(value, 0, 8));
            // Indices 7 and 8 are the water tiles, so at least one water tile must have been
            // generated.
            Assert.Contains(values, value => value >= 7);
            // The first pixel past the last column and the first past the last row must stay
            // black, so the grid ends exactly there.
            Assert.Equal(Color.Black, screen[25 * columns, 12]);
            Assert.Equal(Color.Black, screen[12, 25 * rows]);
        }

        [Fact]
        public void ResourceManagerKeepsEachLoadAndThrowsTheLoadErrorForAMissingName()
        {
            Texture2D texture = ResourceManager.GetTexture("basicPixel");
            SpriteFont font = ResourceManager.GetFont("12");

            Assert.Equal(1, texture.Width);
            Assert.NotNull(font);
            Assert.Same(texture, ResourceManager.GetTexture("basicPixel"));
            Assert.Same(font, ResourceManager.GetFont("12"));
            Assert.Throws<ContentLoadException>(() => ResourceManager.GetTexture("Missing"));
            Assert.Throws<ContentLoadException>(() => ResourceManager.GetFont("Missing"));
        }

        [Fact]
        public void BackgroundRectFillsItsRectangleAndButtonWritesItsTextOnIt()
        {
            Rectangle rect = new Rectangle(100, 50, 120, 40);
            Color[,] screen = drawn.Draw(spriteBatch => new BackgroundRect(rect, Color.Red).Draw(spriteBatch));
            // Rectangle.Contains excludes the right and bottom edges, so this requires red on
            // exactly the 120-by-40 area and black everywhere else.
            Assert.Equal(0, Count(screen, (x, y, pixel) => pixel != (rect.Contains(x, y) ? Color.Red : Color.Black)));

            screen = drawn.Draw(spriteBatch => new Button("Play", 12, rect, Color.Red).Draw(spriteBatch));
            // The bottom-right pixel stays red, showing the text does not cover the whole button.
            Assert.Equal(Color.Red, screen[rect.Right - 1, rect.Bottom - 1]);
            // Some white text must appear inside, but on at most half the button's 4800 pixels.
            Assert.InRange(Count(screen, (x, y, pixel) => rect.Contains(x, y) && pixel == Color.White), 1, rect.Width * rect.Height / 2);
            Assert.Equal(0, Count(screen, (x, y, pixel) => !rect.Contains(x, y) && pixel != Color.Black));
        }

        private static int Count(Color[,] screen, Func<int, int, Color, bool> match)
        {
            int count = 0;
            for (int x = 0; x < screen.GetLength(0); x++)
                for (int y = 0; y < screen.GetLength(1); y++)
                    if (match(x, y, screen[x, y]))
                        count++;
            return count;
        }
    }
}
