/*
 * Checks DspStar and DspPlanet against the Galaxy test data. The tests cover the values taken at
 * construction, Update returning true only when something differs and writing that change into the
 * snapshot, and how veins, gas, stations, miners and land are summarised. Each test builds its own
 * data, so a mutation in one test never reaches another.
 */
using Xunit;

namespace dsp_mod_dsptracker_upload.Tests {

    public class ModelTests {
        [Fact]
        public void StarSnapshotTakesValuesAndUpdateTellsRename() {
            StarData s = Galaxy.Star();
            DspStar star = new DspStar(s);
            Assert.Equal(1, star.StarID);
            Assert.Equal("Alpha", star.Name);
            Assert.Equal(42, star.Seed);
            Assert.Equal(3, star.Type);
            Assert.Equal(4, star.Spectr);
            Assert.Equal(2.5f, star.Mass);
            Assert.Equal(new[] { 1.5, -2, 3 }, new[] { star.UniverseLocation.X, star.UniverseLocation.Y, star.UniverseLocation.Z });

            s.displayName = "Beta";
            Assert.True(star.Update(s));
            Assert.Equal("Beta", star.Name);
            // The same data a second time gives false, because Update compares against what it
            // stored.
            Assert.False(star.Update(s));
        }

        [Fact]
        public void PlanetSnapshotTakesCollectionsResourcesTransportsAndLand() {
            DspPlanet planet = new DspPlanet(Galaxy.Star().planets[0]);
            Assert.Equal(101, planet.PlanetID);
            Assert.Equal("Alpha", planet.StarName);
            Assert.Equal(1, planet.StarID);

            // Gas item 0 is dropped, so only 1120 remains, paired with the speed at the same
            // index, 0.8.
            DspCollection gas = Assert.Single(planet.Collections);
            Assert.Equal((1120, 0.8f), (gas.ItemID, gas.Speed));

            // For type 1, the amount 9000 comes from veinAmounts[1]. The three type-1 veins give
            // VeinCount 3, and the two that have a miner give tapped 2, even though one of them is
            // exhausted. Type 6 has one vein and no miner.
            Assert.Collection(planet.Resources,
                r => Assert.Equal((1, 9000L, 3, 2), (r.Type, r.Amount, r.VeinCount, r.VeinCountTapped)),
                r => Assert.Equal((6, 400L, 1, 0), (r.Type, r.Amount, r.VeinCount, r.VeinCountTapped)));

            // Only the interstellar station counts: its Demand store becomes the import and its
            // Supply store the export. The planetary station's store and the null slot add
            // nothing.
            DspTransportedItem import = Assert.Single(planet.Imports);
            Assert.Equal((1101, 5000L, 200L, 1), (import.ItemID, import.Max, import.Amount, import.StationCount));
            DspTransportedItem export = Assert.Single(planet.Exports);
            Assert.Equal((1102, 4000L, 300L, 1), (export.ItemID, export.Max, export.Amount, export.StationCount));

            // The land percent is dirty, and 2 of the heights 1, -1, 2, -3 are above 0, which
            // gives 0.5.
            Assert.Equal(0.5f, planet.LandPercent);

            PlanetData calculated = Galaxy.Star().planets[0];
            // With the flag clear, the stored landPercent is taken as it is.
            calculated.landPercentDirty = false;
            calculated.landPercent = 0.25f;
            Assert.Equal(0.25f, new DspPlanet(calculated).LandPercent);
        }

        [Fact]
        public void UpdateWritesBackChangesAndRemovals() {
            PlanetData p = Galaxy.Star().planets[0];
            DspPlanet planet = new DspPlanet(p);
            Assert.False(planet.Update(p));

            // Zeroing a type's total removes that resource entirely instead of keeping it with
            // amount 0.
            p.veinAmounts[6] = 0;
            Assert.True(planet.Update(p));
            Assert.Equal(1, Assert.Single(planet.Resources).Type);

            // A default store, with item 0, drops the export.
            p.factory.transport.stationPool[1].storage[1] = new StationStore();
            Assert.True(planet.Update(p));
            Assert.Empty(planet.Exports);
            Assert.Single(planet.Imports);

            // Without a factory the ore still comes from veinAmounts, but both vein counts become
            // -1.
            p.factory = null;
            Assert.True(planet.Update(p));
            DspResource ore = Assert.Single(planet.Resources);
            Assert.Equal((-1, -1), (ore.VeinCount, ore.VeinCountTapped));

            p.veinAmounts = null;
            Assert.True(planet.Update(p));
            Assert.Empty(planet.Resources);
            Assert.False(planet.Update(p));
        }

        [Fact]
        public void IdleMinersAreThoseWithNoOreLeft() {
            PlanetData p = Galaxy.Star().planets[0];
            DspPlanet planet = new DspPlanet(p);
            // At first only the miner on the exhausted vein is idle. Emptying vein 0 idles its
            // miner as well.
            Assert.Equal(1, planet.IdleMiners);

            p.factory.veinPool[0].amount = 0;
            Assert.True(planet.Update(p));
            Assert.Equal(2, planet.IdleMiners);
        }
    }
}
