using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Smashed_RAT.UI
{
    //This class draws a rectangle that is simply colored. 
    public class BackgroundRect
    {
        /// <summary>
        /// Drawn by stretching the one-pixel basicPixel texture over this rectangle and tinting it
        /// with the colour.
        /// </summary>
        protected Rectangle rect; //Bounding box.
        protected Color color; //Color of the rect.

        //Constructor to draw a black rectangle at 0,0 with the size of 10x10
        public BackgroundRect()
        {
            rect = new Rectangle(0, 0, 10, 10);
            color = Color.Black;
        }

        //Constructor to draw a bakc rect of any size at any position.
        public BackgroundRect(Rectangle rect )
        {
            this.rect = rect;
            color = Color.Black;
        }

        //Allows us to draw a differently colored rect at any location.
        public BackgroundRect(Rectangle rect, Color color)
        {
            this.rect = rect;
            this.color = color;
        }

        //Draws the rect
        public void Draw(SpriteBatch spriteBatch)
        {
            // The texture is looked up again on every draw, and a failed load throws.
            spriteBatch.Draw(Engine.ResourceManager.GetTexture("basicPixel"), rect, color);
        }
    }
}
