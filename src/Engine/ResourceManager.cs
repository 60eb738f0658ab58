using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Smashed_RAT.Engine
{
    // A resource manager to help load fonts and textures
    public static class ResourceManager
    {
        private static ContentManager content;

        //Spriteinfo
        private static Dictionary<string, SpriteFont> fonts = new Dictionary<string, SpriteFont>();

        //Textures 
        private static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        //Initalizes the resource manager with the right content.
        public static void SetContent(ContentManager contentManager)
        {
            content = contentManager;
        }

        /// <summary>
        /// A failed load is thrown on to the caller with its cause, and nothing is cached. A missing
        /// font is therefore retried on every later request.
        /// </summary>
        public static void LoadFont(string fileName)
        {
            //Check if it exists
            if (fonts.ContainsKey(fileName))
                return;

            // SetContent must have run first. Fonts are looked up under a Fonts folder and
            // cached by the bare name.
            fonts.Add(fileName, content.Load<SpriteFont>("Fonts\\" + fileName));
        }

        public static SpriteFont GetFont(string fileKey)
        {
            if (fonts.ContainsKey(fileKey))
                return fonts[fileKey];
            else
            {
                LoadFont(fileKey);
                // LoadFont has thrown if the load failed, so the key is here.
                return fonts[fileKey];
            }
        }

        public static void LoadTexture(string fileName)
        {
            //Check if it exists
            if (textures.ContainsKey(fileName))
                return;

            // Textures are looked up under a Textures folder, and a repeat name is skipped by
            // the check above.
            textures.Add(fileName, content.Load<Texture2D>("Textures\\" + fileName));
        }

        public static Texture2D GetTexture(string fileKey)
        {
            if (textures.ContainsKey(fileKey))
                return textures[fileKey];
            else
            {
                LoadTexture(fileKey);
                // As with fonts, a texture that failed to load has thrown in LoadTexture and
                // is retried on the next call.
                return textures[fileKey];
            }
        }
    }
}
