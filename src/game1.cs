/*
 * Starts the game as a core application view and runs its loop. Initialize builds the map, camera
 * and player and hands the content manager to ResourceManager; LoadContent then gives the map nine
 * tile textures. Each Update checks Escape, applies wheel zoom and key movement, then points the
 * camera at the player. Draw renders the map and then the player through the camera's transform.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Smashed_RAT.Engine;

namespace Smashed_RAT
{
    public static class Program
    {
        static void Main()
        {
            var viewSource = new MonoGame.Framework.GameFrameworkViewSource<Game1>();

            Windows.ApplicationModel.Core.CoreApplication.Run(viewSource);
        }
    }
    public class Game1 : Game
    {
        private GraphicsDeviceManager _graphics;
        private SpriteBatch _spriteBatch;
        private Camera cam;
        private Player.Player player;
        private Building houseToCenter;
        private Map map;
        private bool defenseMode = false;

        public Game1()
        {
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            map = new Map();
            cam = new Camera();
            player = new Player.Player();
            // base.Initialize runs LoadContent, whose texture lookups need this content manager
            // set first.
            ResourceManager.SetContent(Content);
            map.Init(ref cam, GraphicsDevice);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);

            Texture2D[] textures = new Texture2D[9];

            // The array index is the tile value from Terrain_Generator: 0 to 4 load Dirt_1 to
            // Dirt_5, 5 and 6 load Mud_1 and Mud_2, 7 and 8 load Water_1 and Water_2.
            for (int i = 0; i < textures.Length; i++)
            {
                if (i <= 4)
                {
                    textures[i] = ResourceManager.GetTexture("Dirt_" + (i + 1));
                }
                else if (i == 5 || i == 6)
                {
                    textures[i] = ResourceManager.GetTexture("Mud_" + (i - 4));
                }
                else if (i == 7 || i == 8)
                {
                    textures[i] = ResourceManager.GetTexture("Water_" + (i - 6));
                }
    
            }
            map.SetTileData(textures);
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();

            cam.Update();
            player.Update();

            if (defenseMode)
            {
                cam.Position = houseToCenter.Position;
            }
            else
            {
                cam.Position = player.Position;
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // Immediate mode draws in call order, so the player lands over the map; the transform
            // puts the camera position at the viewport centre.
            _spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, cam.getTransform(GraphicsDevice));
            map.Draw(_spriteBatch, gameTime);
            player.Draw(_spriteBatch);

            _spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
