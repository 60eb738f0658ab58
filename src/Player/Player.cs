using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Smashed_RAT.Player
{
    public class Player
    {
        protected Vector2 pos;
        protected Texture2D texture;
        public Vector2 Position
        {
            get
            {
                return pos;
            }
        }

        public Player()
        {
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The texture is fetched by name every frame. A failed load throws from GetTexture.
            spriteBatch.Draw(Engine.ResourceManager.GetTexture("Player"), pos, Color.White);
        }

        //Handles the player's movement.
        public void Update()
        {
            //Doing some basic logic to handle stuff.
            if (Keyboard.GetState().IsKeyDown(Keys.W))
                pos.Y -= 10;
            else if (Keyboard.GetState().IsKeyDown(Keys.S))
                pos.Y += 10;

            // Movement is a fixed 10 pixels per update, independent of GameTime.
            if (Keyboard.GetState().IsKeyDown(Keys.A))
                pos.X -= 10;
            else if (Keyboard.GetState().IsKeyDown(Keys.D))
                pos.X += 10;

        }


    }
}
