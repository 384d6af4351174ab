using System.Linq;
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // World jobs (garbage, field chests, decorations), through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class WorldJobsTests
    {
        const string Toolbar = "UI Root/DialogsParent/";

        readonly GameSession _game;

        public WorldJobsTests(GameSession game)
        {
            _game = game;
        }

        // H3: the destroy toolbar of a touched garbage spends the toll and lights it on the server's answer.
        [Fact]
        public void BurningGarbageSpendsTheTollAndLightsIt()
        {
            var toolbox = _game.Toolbox;
            var garbage = toolbox.DynamicData.GarbageItems.Rows.Values.First(g => g.CurrentState == GarbageState.TextOnly);
            var toll = garbage.GarbageType.TollForDestroy[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            Push(garbage.Position);
            _game.Host(Start.Program.Click(Toolbar + "BasicActionToolbar(Clone)/Button"));
            _game.RunUntil(() => garbage.CurrentState == GarbageState.Burning, 20);

            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
        }

        // H3: the speed-up toolbar of a burning garbage, confirmed, spends crystals and burns it down.
        [Fact]
        public void SpeedingUpBurningGarbageSpendsCrystalsAndBurnsItDown()
        {
            var toolbox = _game.Toolbox;
            var garbage = Garbage(GarbageState.Burning);
            var crystals = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType);
            var before = crystals.Count;
            var cost = toolbox.AdminData.GameConstant.CalculateBoostCost(garbage.TimeToFinish);

            Push(garbage.Position);
            _game.Host(Start.Program.Click(Toolbar + "BasicBoostToolbar(Clone)/Button/_button"));
            _game.Host(Start.Program.Click(Toolbar + "BasicBoostToolbar(Clone)/Button/_button"));
            _game.RunUntil(() => garbage.CurrentState == GarbageState.BurnedDown, 20);

            Assert.True(cost > 0);
            Assert.Equal(before - cost, crystals.Count);
        }

        // H3: a touch on burnt-down garbage gathers the ash: the garbage goes and its reward drops.
        [Fact]
        public void GatheringTheAshRemovesTheGarbageAndDropsItsReward()
        {
            var toolbox = _game.Toolbox;
            var garbage = Garbage(GarbageState.BurnedDown);
            var reward = garbage.RewardForDestroy[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);

            Push(garbage.Position);
            _game.RunUntil(() => !toolbox.DynamicData.GarbageItems.Rows.ContainsKey(garbage.Id), 20);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 20);
        }

        // H5: a touch on a field chest opens it on the server's answer: it goes and its reward drops.
        [Fact]
        public void TouchingAFieldChestOpensItAndDropsItsReward()
        {
            var toolbox = _game.Toolbox;
            var chest = toolbox.DynamicData.ChestItems.Rows.Values.First();
            var reward = chest.RewardResources[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            try
            {
                Push(chest.Position);
                _game.RunUntil(() => !toolbox.DynamicData.ChestItems.Rows.ContainsKey(chest.Id), 20);
                _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 20);
            }
            finally
            {
                toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // H5: a chest whose reward the storage can't hold stays shut, and the storage-full warning shows.
        [Fact]
        public void AChestWhoseRewardDoesNotFitStaysShut()
        {
            var toolbox = _game.Toolbox;
            var chest = toolbox.DynamicData.ChestItems.Rows.Values.First();
            var crop = chest.RewardResources.First(r => r.ResourceType.WeightInStock > 0);
            var storage = toolbox.PlayerObserverData.ResourceItems.GetResourceHoldingStorageItem(crop.ResourceType);
            var item = toolbox.PlayerObserverData.ResourceItems.Find(crop.ResourceType);
            var owned = item.Count;
            item.Count += storage.CurrentLevelCapasity - storage.CurrentOccupancy;
            try
            {
                Push(chest.Position);

                Assert.True(toolbox.DynamicData.ChestItems.Rows.ContainsKey(chest.Id));
                Assert.Contains("PopupPanelWarning(Clone)", _game.Tree());
            }
            finally
            {
                item.Count = owned;
                toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // H11: the moving toolbar's hide button puts a decoration into the storage.
        [Fact]
        public void HidingADecorationPutsItIntoTheStorage()
        {
            var decoration = Decoration();
            var cell = new Assets.Common.Vector3(decoration.Position);

            try
            {
                Hold(cell);
                _game.Host(Start.Program.Click(Toolbar + "MovingToolbar(Clone)/HideButton"));
                _game.Wait(1);

                Assert.True(decoration.IsHidedInStorage);
            }
            finally
            {
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        LogicGrid Grid
        {
            get { return (_game.Toolbox.SceneController.Item as SceneItem).Type.BuildingsGrid; }
        }

        GameObject Object(Assets.Common.Vector3 cell)
        {
            GameObject found;
            Grid.GameObjectsOnOccupedCells.TryGetValue(cell, out found);
            return found;
        }

        // A decoration standing on the field (the field's controllers hold DynamicData's items).
        DecorationItem Decoration()
        {
            return _game.Toolbox.DynamicData.DecorationItems.Rows.Values.First(d => !d.IsHidedInStorage);
        }

        // A long touch on the object standing on the cell: the object is held and the moving toolbar opens.
        void Hold(Assets.Common.Vector3 cell)
        {
            var target = Object(cell);
            var camera = _game.Toolbox.UserInterfacesManagerController.MainCamera;
            Assert.True(target.GetComponentInChildren<InputListener>().InputEvent(new LongPushEvent(camera.WorldToScreenPoint(target.transform.position))));
            _game.RunUntil(() => HostLoop.FindByPath(Toolbar + "MovingToolbar(Clone)/HideButton") != null && HostLoop.FindByPath(Toolbar + "MovingToolbar(Clone)/HideButton").activeInHierarchy, 10);
        }

        // A garbage in the given state, brought there as the player does where none is.
        GarbageItem Garbage(int state)
        {
            var rows = _game.Toolbox.DynamicData.GarbageItems.Rows.Values;
            var garbage = rows.FirstOrDefault(g => g.CurrentState == state) ?? rows.First(g => g.CurrentState < state);
            if (garbage.CurrentState == GarbageState.TextOnly)
            {
                garbage.StartBurning();
                _game.RunUntil(() => garbage.CurrentState == GarbageState.Burning, 20);
            }
            if (state == GarbageState.BurnedDown && garbage.CurrentState == GarbageState.Burning)
            {
                garbage.BoostBurning();
                _game.RunUntil(() => garbage.CurrentState == GarbageState.BurnedDown, 20);
            }
            return garbage;
        }

        // A touch on the object standing on the cell, as the input source hands it to the object's listener.
        void Push(Assets.Common.Vector3 cell)
        {
            var target = Object(cell);
            Assert.True(target.GetComponentInChildren<InputListener>().InputEvent(new PushEvent(Camera.main.WorldToScreenPoint(target.transform.position))));
            _game.Wait(2);
        }
    }
}
