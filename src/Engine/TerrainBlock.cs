using Microsoft.Xna.Framework;

namespace Smashed_RAT.Engine
{
    //This class keeps track of a chunk of the 'maggot farm'
    public class TerrainBlock
    {
        /// <summary>
        /// The size depends on the constructor used. The Map builds blocks from generator output,
        /// which is sized to the screen, not fixed at 128.
        /// </summary>
        private int[,] tileData; //Tile data is a 128x128 grid of terrain save data, this allows us to load it up dynamically to allow for really large maps
        private Vector2 xyCord; //Used index maps

        //Returns the tile data
        public int[,] TileData
        {
            get
            {
                return tileData;
            }
        }

        //Generates an empty 128x128 nxn grid.
        public TerrainBlock()
        {
            tileData = new int[128, 128];
        }

        //Generates a TerrainBlock based off of a given grid
        public TerrainBlock(int[,] tileData)
        {
            // The array is stored by reference, so changes made by the caller show up here.
            this.tileData = tileData;
        }
    }
}
