namespace dsp_mod_dsptracker_upload.Tests {

    // Stand-in game data that the tests build.
    public static class Galaxy {
        public static StarData Star() {
            StarData star = new StarData {
                id = 1, displayName = "Alpha", uPosition = new VectorLF3 { x = 1.5, y = -2, z = 3 },
                seed = 42, luminosity = 1.2f, type = 3, typeString = "Main sequence", spectr = 4,
                mass = 2.5f, radius = 1.1f, planetCount = 1
            };
            star.planets = new[] { Planet(star) };
            return star;
        }

        // A loaded planet: a tapped and an untapped ore vein of type 1, an exhausted one that a
        // second miner sits on, a type-6 vein, an interstellar station beside a planetary one and
        // an empty slot, gas items, and a dirty land percent over half land.
        public static PlanetData Planet(StarData star) {
            return new PlanetData {
                id = 101, star = star, displayName = "Alpha I", index = 1,
                gasItems = new[] { 0, 1120 }, gasSpeeds = new[] { 0.5f, 0.8f },
                veinAmounts = new long[] { 0, 9000, 0, 0, 0, 0, 400 },
                factory = new PlanetFactory {
                    veinPool = new[] {
                        new VeinData { type = 1, amount = 6000, minerCount = 1, minerId0 = 1 },
                        new VeinData { type = 1, amount = 3000 },
                        new VeinData { type = 1, amount = 0, minerCount = 1, minerId0 = 2 },
                        new VeinData { type = 6, amount = 400 },
                    },
                    entityPool = new[] {
                        new EntityData(), new EntityData { id = 7, minerId = 1 }, new EntityData { id = 8, minerId = 2 }
                    },
                    transport = new PlanetTransport {
                        stationPool = new[] {
                            null,
                            new StationComponent { isStellar = true, storage = new[] {
                                new StationStore { itemId = 1101, count = 200, max = 5000, remoteLogic = ELogisticStorage.Demand },
                                new StationStore { itemId = 1102, count = 300, max = 4000, remoteLogic = ELogisticStorage.Supply }
                            } },
                            new StationComponent { isStellar = false, storage = new[] {
                                new StationStore { itemId = 1103, count = 10, max = 100, remoteLogic = ELogisticStorage.Supply }
                            } }
                        }
                    }
                },
                landPercentDirty = true, heights = new[] { 1f, -1f, 2f, -3f }
            };
        }
    }
}
