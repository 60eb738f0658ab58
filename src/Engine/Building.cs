using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Smashed_RAT.Engine
{
    //This is a generic Building class. Used for the house, traps, or anything put in to the grid where tanks will collide with.
    public class Building
    {
        /// <summary>
        /// Position has no setter, so a building stays where its constructor placed it. Texture is
        /// stored but never drawn here.
        /// </summary>
        protected Vector2 position;
        protected Texture2D texture;
        public Vector2 Position
        {
            get
            {
                return position;
            }
        }

        //Constructor
        public Building(Vector2 pos, Texture2D tex){position = pos; texture = tex;}
    }
}
