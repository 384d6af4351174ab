using System.Linq;
using Assets.Entities;
using Xunit;

namespace Game.Tests
{
    // Farming jobs, through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class FarmingJobsTests
    {
        readonly GameSession _game;

        public FarmingJobsTests(GameSession game)
        {
            _game = game;
        }

        // D1: the planting toolbar's seed dragged onto an empty bed.
        [Fact]
        public void PlantingABedSpendsTheSeedsAndStartsItsTimerOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var bed = toolbox.DynamicData.BedItems.Rows.Values.First(b => b.CurrentPlanterable == null);
            var seeds = bed.BedType.PlanterableTypes[0];
            var seed = seeds.RequiredResources[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(seed, true);

            // What the dragged seed sets, then what the bed's trigger calls.
            toolbox.UserInterfacesManagerController.CurrentRecipe = seeds;
            bed.Plant(null);
            _game.RunUntil(() => bed.StartTime > 0, 20);

            Assert.NotNull(bed.CurrentPlanterable);
            Assert.Equal(before - seed.Count, toolbox.RequirementsManager.CalculateOwnedCount(seed, true));
        }
    }
}
