/*
 * Runs two passes against a tracker server on loopback and checks which paths were posted and in
 * what order, the JSON keys in the bodies, and the counts in the returned metrics.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace dsp_mod_dsptracker_upload.Tests {

    public class UploadTests {
        [Fact]
        public void PassesPostNewAndChangedModelsAndCountThem() {
            StarData star = Galaxy.Star();
            using TrackerServer tracker = new TrackerServer("127.0.0.1");
            Plugin plugin = new Plugin(tracker.Address);

            DspUpdateMetrics first = plugin.UpdateAll(new[] { star });
            List<KeyValuePair<string, string>> posts = tracker.Received.ToList();
            Assert.Equal(new[] { "/stars", "/planets", "/metrics" }, posts.Select(p => p.Key));
            // Bodies use the JsonName keys, such as "name", "planetID" and "veinCountTapped".
            Assert.Equal("Alpha", (string)JObject.Parse(posts[0].Value)["name"]);
            JObject planet = JObject.Parse(posts[1].Value);
            Assert.Equal(101, (int)planet["planetID"]);
            Assert.Equal(2, (int)planet["resources"][0]["veinCountTapped"]);
            // The posted metrics already count the planet post, because that post happens before
            // the metrics are sent.
            Assert.Equal(1, (int)JObject.Parse(posts[2].Value)["apiPlanetPosts"]);
            Assert.Equal((1UL, 1UL, 1UL, 1UL), (first.StarAdds, first.PlanetAdds, first.APIStarPosts, first.APIPlanetPosts));
            Assert.True(first.EndTime >= first.StartTime);

            star.planets[0].displayName = "Alpha Prime";
            DspUpdateMetrics second = plugin.UpdateAll(new[] { star });
            // Both ids are known now, so each counts one update. Only the planet changed, so it is
            // the only model reposted.
            Assert.Equal((0UL, 0UL, 1UL, 1UL), (second.StarAdds, second.PlanetAdds, second.StarUpdates, second.PlanetUpdates));
            Assert.Equal((0UL, 1UL, 0UL, 1UL), (second.StarUpdatesChanged, second.PlanetUpdatesChanged, second.APIStarPosts, second.APIPlanetPosts));
            // ToList reads Received without emptying it, so the three posts from the first pass
            // are skipped.
            posts = tracker.Received.Skip(3).ToList();
            Assert.Equal(new[] { "/planets", "/metrics" }, posts.Select(p => p.Key));
            Assert.Equal("Alpha Prime", (string)JObject.Parse(posts[0].Value)["name"]);
        }
    }
}
