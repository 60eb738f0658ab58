using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Smashed_RAT.Engine
{
    //This class brings in the ability to zoom into the game world.
    public class Camera
    {
        /// <summary>
        /// Kept at 0.1 or above by the Zoom setter. It starts at 1, which means no scaling.
        /// </summary>
        protected float zoom; //The player's camera zoom.
        public Matrix transform;

        //Where the camera is.
        public Vector2 pos; 
        protected float rotation; //angle at which the camera is rotated.
        private float mouseWheelLast; //The last position the scrollwhell. Used to remember the direction it as rolled

        //Gets the cameras zoom
        public float Zoom
        {
            get
            {
                return zoom;
            }

            //Sets the camera zoom. ie 0.5f is twice as far away. 2f is twice as zoomed in. 
            set
            {
                zoom = value;
                // The lower limit stops the scale reaching zero or going negative, which would
                // collapse or mirror the view.
                if (zoom < 0.1f) zoom = 0.1f;
            }
        }

        //Rotation in radians.
        public float Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        //Position in screen pixels
        public Vector2 Position
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value; 
            }
        }

        //Constructor initalizes the camera's inital positon and rotation
        public Camera()
        {
            zoom = 1.0f;
            rotation = 0.0f;
            pos = Vector2.Zero;
            // Starting from the current wheel value means a value left over from before does not
            // zoom on the first update.
            mouseWheelLast = Mouse.GetState().ScrollWheelValue;
        }

        //Gets the transform. The end user needs this to call SpriteBatch.Begin()
        public Matrix getTransform(GraphicsDevice graphics)
        {
            // Order matters: move the world so pos is at the origin, rotate, scale, then shift the
            // origin to the screen centre. For example, on an 800x600 viewport pos ends up drawn
            // at (400,300).
            transform =
              Matrix.CreateTranslation(new Vector3(-pos.X, -pos.Y, 0)) *
                                         Matrix.CreateRotationZ(Rotation) *
                                         Matrix.CreateScale(new Vector3(Zoom, Zoom, 1)) *
                                         Matrix.CreateTranslation(new Vector3(graphics.Viewport.Width * 0.5f, graphics.Viewport.Height * 0.5f, 0));
            return transform;
        }

        //Updates the camera if the player has zoomed in. This may be removed later depending on if its used in the final version.
        public void Update()
        {
            // Each wheel step changes the zoom by 0.1. From 1, rolling down gives 1.1, and rolling
            // up gives 0.9, down to the setter's floor of 0.1.
            if (Mouse.GetState().ScrollWheelValue != mouseWheelLast) //If the value has changed
            {
                //Going in to a 'zoom' sorta like in dark souls when when you use the bow
                if (Mouse.GetState().ScrollWheelValue < mouseWheelLast)
                    Zoom += 0.1f;
                else
                    Zoom -= 0.1f;

                // Stored after every change so that only the next difference counts, not the
                // running total.
                mouseWheelLast = Mouse.GetState().ScrollWheelValue;
            }
        }
    }
}
