// Stand-in for the Windows UWP app model that Program.Main starts the game through. That host
// does not run here: Run creates the game and runs it in MonoGame's DesktopGL window instead.
using Microsoft.Xna.Framework;

namespace MonoGame.Framework
{
    public class GameFrameworkViewSource<T> where T : Game, new()
    {
    }
}

namespace Windows.ApplicationModel.Core
{
    public static class CoreApplication
    {
        public static void Run<T>(MonoGame.Framework.GameFrameworkViewSource<T> viewSource) where T : Game, new()
        {
            using (T game = new T())
                game.Run();
        }
    }
}
