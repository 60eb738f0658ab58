/*
 * Fills a grid of random tile values: every cell gets a ground value from 0 to 4, then two random
 * walks paint road values of 7 or 8 over it. One shared Random drives both Init and the step
 * helper.
 */
using System;
using Microsoft.Xna.Framework;

namespace Smashed_RAT.Engine
{
    //Static class that generates maps for in-game
    public static class Terrain_Generator
    {
        private static Random r;

        /// <summary>
        /// this generates tile data based of screen size.
        /// </summary>
        /// <param name="screenSize"></param>
        /// <returns></returns>
        public static int[,] Init(Vector2 screenSize)
        {
            // One cell per 50 pixels plus two, so 800x480 gives 18 by 11.
            int[,] tileData = new int[(int)(screenSize.X / 50) + 2, (int)(screenSize.Y / 50) + 2];
            r = new Random();

            for (int i = 0; i < tileData.GetLength(0); i++)
                for (int j = 0; j < tileData.GetLength(1); j++)
                    tileData[i, j] = r.Next(5);
            for (int i = 0; i < 2; i++)
            {
                Vector2 roadStart = new Vector2(r.Next(tileData.GetLength(0) -1), r.Next(tileData.GetLength(1) -1));
                tileData[(int)roadStart.X,(int)roadStart.Y] = 7;

                Vector2 curTile = roadStart;

                // Each step spends 0 to 5 of a budget of 100, so a walk takes at least 20 steps.
                for (int roadLengthLeft = 100; roadLengthLeft > 0; roadLengthLeft -= r.Next(6))
                {
                    curTile += randSingleDirection();
                    try
                    {
                        // A step off the grid throws and is skipped, and the walk may come back
                        // onto the grid.
                        tileData[(int)curTile.X, (int)curTile.Y] = r.Next(7, 9);
                    }
                    catch
                    {
                    }

                }
            }
            return tileData;
        }

        private static Vector2 randSingleDirection()
        {
            int xV = r.Next(-1, 2);
            int yV = r.Next(-1, 2);
            return new Vector2(xV, yV);
        }
    }
}
