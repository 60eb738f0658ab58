using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Smashed_RAT.Engine
{
    //This class handles the world that the player will play in.
    public class Map
    {
        private List<TerrainBlock> blocks; //A collection of Map blocks

        /// <summary>
        /// Set to zero at Init but not read anywhere in this class.
        /// </summary>
        private Vector2 playerWorldCord; //i.e what chunk the player is in.

        private Texture2D[] tileTextures; //The textures that the tiles are. 

        //Just in case.
        public Map()
        {

        }

        //Initalize the map with a tile map the same size as the players screen.
        public void Init(ref Camera cam, GraphicsDevice device)
        {
            blocks = new List<TerrainBlock>();
            // A single block is created, sized to the viewport as it is at Init. Later changes to
            // the window do not resize it.
            blocks.Add(new TerrainBlock(Terrain_Generator.Init(new Vector2(device.Viewport.Width,device.Viewport.Height))));
            playerWorldCord = Vector2.Zero;
        }


        //Allows us to draw the map, *remember* we pass it back to the 'game' end, and thus we have to wrap it around a spritebatch.
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // SetTileData must have been called first, and every tile value must be a valid index
            // into tileTextures. The generator produces values from 0 to 8, so nine textures are
            // needed.
            foreach (TerrainBlock b in blocks)
                for (int i = 0; i < b.TileData.GetLength(0); i++)
                    for (int j = 0; j < b.TileData.GetLength(1); j++)
                        spriteBatch.Draw(tileTextures[b.TileData[i, j]], new Vector2(i*50,j*50), Color.White);
        }

        public void SetTileData(Texture2D[] tileData)
        {
            tileTextures = tileData;
        }

    }
}
