using System.IO;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class T6ProbeTests
    {
        readonly GameSession _game;
        public T6ProbeTests(GameSession game) { _game = game; }

        [Fact]
        public void Probe()
        {
            File.WriteAllText("/tmp/t6/probe/tree0.txt", _game.Tree());
            var view = _game.Toolbox.OverlayMainPanel.View;
            File.WriteAllText("/tmp/t6/probe/settingspath.txt", UnityEngine.HostLoop.PathOf(view.SettingsButton.gameObject));
        }
    }
}
