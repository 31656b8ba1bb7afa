// Does the game's part on the stand-ins: builds a small galaxy, runs two upload passes against the
// tracker stand-in on loopback and prints what the tracker received.
using System;
using System.Collections.Generic;
using dsp_mod_dsptracker_upload;
using org.flame.SimpleJson;

// Builds a one-star galaxy of three planets, points a Plugin at a tracker server on loopback, runs
// UpdateAll twice and prints each post the server recorded and the metrics each pass returned.
// Between the passes one planet is renamed and one vein is emptied, so the second pass has a name
// change and a resource change to carry.
StarData sun = new StarData { id = 1, displayName = "Sol", uPosition = new VectorLF3 { x = 10, y = 0, z = -4 }, luminosity = 1, typeString = "Main sequence", planetCount = 3 };
// Home is the only planet with a factory: two veins, each with a miner that an entity points to,
// and one interstellar station supplying item 1101 and demanding 1120. Its land percent is dirty,
// and 3 of its 4 heights are above 0, which CalcLandPercent turns into 0.75.
PlanetData home = new PlanetData {
    id = 101, star = sun, displayName = "Home", index = 1, typeString = "Ocean", waterItemId = 1000,
    veinAmounts = new long[] { 0, 12000, 5000 },
    factory = new PlanetFactory {
        veinPool = new[] {
            new VeinData { type = 1, amount = 12000, minerCount = 1, minerId0 = 1 },
            new VeinData { type = 2, amount = 5000, minerCount = 1, minerId0 = 2 }
        },
        entityPool = new[] { new EntityData { id = 5, minerId = 1 }, new EntityData { id = 6, minerId = 2 } },
        transport = new PlanetTransport {
            stationPool = new[] {
                new StationComponent { isStellar = true, storage = new[] {
                    new StationStore { itemId = 1101, count = 800, max = 5000, remoteLogic = ELogisticStorage.Supply },
                    new StationStore { itemId = 1120, count = 100, max = 2000, remoteLogic = ELogisticStorage.Demand }
                } }
            }
        }
    },
    landPercentDirty = true, heights = new[] { 3f, -1f, 2f, 1f }
};
// Rock has no factory, so veinAmounts is its only ore data: 7000 of type 3.
PlanetData rock = new PlanetData { id = 102, star = sun, displayName = "Rock", index = 2, typeString = "Barren", veinAmounts = new long[] { 0, 0, 0, 7000 } };
// Gas items and speeds pair up by index: 1120 at 0.9 and 1121 at 0.2.
PlanetData giant = new PlanetData {
    id = 103, star = sun, displayName = "Giant", index = 3, typeString = "Gas giant",
    gasItems = new[] { 1120, 1121 }, gasSpeeds = new[] { 0.9f, 0.2f }
};
// The planets are attached only now because each one already refers back to sun.
sun.planets = new[] { home, rock, giant };
StarData[] galaxy = { sun };

using TrackerServer tracker = new TrackerServer("127.0.0.1");
Plugin plugin = new Plugin(tracker.Address);
Console.WriteLine("Tracker stand-in at " + tracker.Address);

Pass("first pass");
rock.displayName = "Rockhold";
// Both the per-type total and the vein's own amount are emptied for vein type 2, so the summary
// and the vein pool stay consistent.
home.veinAmounts[2] = 0;
home.factory.veinPool[1].amount = 0;
Pass("second pass, after a rename and an exhausted vein");

void Pass(string name) {
    DspUpdateMetrics metrics = plugin.UpdateAll(galaxy);
    Console.WriteLine("== " + name);
    // Key is the request path and Value the JSON body. Draining the queue here keeps the second
    // pass from printing the first pass's posts again.
    while (tracker.Received.TryDequeue(out KeyValuePair<string, string> post)) {
        Console.WriteLine("POST " + post.Key + " " + post.Value);
    }
    Console.WriteLine("metrics returned: " + Json.Serialize(metrics));
}
