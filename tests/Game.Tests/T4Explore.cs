using System.IO;
using Xunit;
namespace Game.Tests
{
    [Collection("game")]
    public class T4Explore
    {
        readonly GameSession _game;
        public T4Explore(GameSession game) { _game = game; }
        [Fact]
        public void Dump()
        {
            _game.Wait(1);
            File.WriteAllText("/tmp/t4/tree.txt", _game.Tree());
        }
    }
}
