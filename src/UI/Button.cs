using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Smashed_RAT.UI
{
    public class Button : BackgroundRect
    {
        protected string text; //String displayed in the middle of a button
        protected int fontPoint; //Font size of the button

        /// <summary>
        /// Uses the base default of a black 10x10 rectangle at the origin.
        /// </summary>
        public Button(string text, int fontPoint)
        {
            this.text = text;
            this.fontPoint = fontPoint;
        }
        public Button(string text, int fontPoint,Rectangle rect) : base(rect)
        {
            this.text = text;
            this.fontPoint = fontPoint;
        }
        public Button(string text, int fontPoint, Rectangle rect, Color color) : base(rect,color)
        {
            this.text = text;
            this.fontPoint = fontPoint;
        }

        /// <summary>
        /// This hides BackgroundRect.Draw rather than overriding it, so a Button held as a
        /// BackgroundRect draws without its text.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // The font key is the point size as a string, for example 12 gives Fonts\12. The text
            // is drawn at the top-left corner in white, over the rectangle's colour.
            spriteBatch.DrawString(Engine.ResourceManager.GetFont(fontPoint + ""), text, new Vector2(rect.X,rect.Y), Color.White);

        }


    }
}
