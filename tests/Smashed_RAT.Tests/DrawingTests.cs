using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Smashed_RAT.Engine;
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
            return collections.OrderBy(collection => collection.DisplayName);
        }
    }

    // The drawing tests share the process's first Game1, as ResourceManager's cache is static and a later
    // game would draw with this one's textures; their collection runs first (CollectionsByName).
    public class DrawnGame : IDisposable
    {
        public readonly Game1 Game = new Game1();

        public DrawnGame()
        {
            Game.RunOneFrame();
        }

        public GraphicsDevice Device => Game.GraphicsDevice;

        public Color[,] BackBuffer()
        {
            int width = Device.PresentationParameters.BackBufferWidth;
            Color[] data = new Color[width * Device.PresentationParameters.BackBufferHeight];
            Device.GetBackBufferData(data);
            Color[,] pixels = new Color[width, data.Length / width];
            for (int i = 0; i < data.Length; i++)
                pixels[i % width, i / width] = data[i];
            return pixels;
        }

        public void Dispose()
        {
            Game.Dispose();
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

        private static Color ColourOf(string texture)
        {
            Color[] pixel = new Color[1];
            ResourceManager.GetTexture(texture).GetData(0, new Rectangle(0, 0, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        [Fact]
        public void StartShowsThePlayerAtTheScreenCentreOnTheMap()
        {
            drawn.Game.RunOneFrame();
            Color[,] screen = drawn.BackBuffer();
            int x = screen.GetLength(0) / 2, y = screen.GetLength(1) / 2;

            Assert.Equal(ColourOf("Player"), screen[x + 1, y + 1]);
            // The player stands on the map's top-left corner: tiles below and right, the edge above and left.
            Assert.Contains(screen[x + 100, y + 100], tiles.Select(ColourOf));
            Assert.Equal(Color.CornflowerBlue, screen[x - 100, y - 100]);
        }
    }
}
