/*
 * Keeps one snapshot per star id and per planet id across calls. UpdateAll walks each star and
 * then its planets; a new id gets a snapshot that is posted at once, and a known id is updated and
 * posted only when Update returns true. Every pass counts adds, updates, changes and posts in a
 * metrics object, posts it last and returns it. Each post blocks until its response arrives, and a
 * failing status throws out of UpdateAll, so that pass's metrics are never posted.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using org.flame.SimpleJson;

namespace dsp_mod_dsptracker_upload {

    /// <summary>
    /// The class that the game's mod loader creates: each pass snapshots the galaxy and posts what
    /// is new or changed to the tracker API at the address it is given.
    /// </summary>
    public class Plugin {
        /// <summary>
        /// A single HttpClient shared by every Plugin instance and every pass.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        private readonly string apiAddress;
        /// <summary>
        /// Entries are added but never removed, so a star missing from a later pass keeps its
        /// snapshot.
        /// </summary>
        private readonly Dictionary<int, DspStar> stars = new Dictionary<int, DspStar>();
        private readonly Dictionary<int, DspPlanet> planets = new Dictionary<int, DspPlanet>();

        public Plugin(string apiAddress) {
            this.apiAddress = apiAddress.TrimEnd('/');
        }

        public DspUpdateMetrics UpdateAll(StarData[] starData) {
            // The clock starts in Unix milliseconds, the same unit that EndTime gets at the end of
            // the pass.
            DspUpdateMetrics metrics = new DspUpdateMetrics(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());

            foreach (StarData s in starData) {
                DspStar star;
                if (!stars.TryGetValue(s.id, out star)) {
                    // The snapshot is stored before it is posted, so if this post throws, a later
                    // pass treats the id as known and reposts it only when Update finds a change.
                    stars[s.id] = star = new DspStar(s);
                    metrics.StarAdds++;
                    PostStar(star, metrics);
                } else {
                    metrics.StarUpdates++;
                    if (star.Update(s)) {
                        metrics.StarUpdatesChanged++;
                        PostStar(star, metrics);
                    }
                }

                // A star is posted before its planets, which gives the order stars, planets, then
                // metrics.
                foreach (PlanetData p in s.planets) {
                    DspPlanet planet;
                    if (!planets.TryGetValue(p.id, out planet)) {
                        planets[p.id] = planet = new DspPlanet(p);
                        metrics.PlanetAdds++;
                        PostPlanet(planet, metrics);
                    } else {
                        metrics.PlanetUpdates++;
                        if (planet.Update(p)) {
                            metrics.PlanetUpdatesChanged++;
                            PostPlanet(planet, metrics);
                        }
                    }
                }
            }

            // EndTime is set before the metrics are posted. The metrics post is not counted in the
            // metrics it carries.
            metrics.EndTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Post("metrics", metrics);
            return metrics;
        }

        private void PostStar(DspStar star, DspUpdateMetrics metrics) {
            Post("stars", star);
            metrics.APIStarPosts++;
        }

        private void PostPlanet(DspPlanet planet, DspUpdateMetrics metrics) {
            Post("planets", planet);
            metrics.APIPlanetPosts++;
        }

        private void Post(string path, object model) {
            StringContent content = new StringContent(Json.Serialize(model), Encoding.UTF8, "application/json");
            // GetResult blocks the caller until the response arrives. EnsureSuccessStatusCode
            // throws on any non-success status, and using disposes the response either way.
            using (HttpResponseMessage response = client.PostAsync(apiAddress + "/" + path, content).GetAwaiter().GetResult()) {
                response.EnsureSuccessStatusCode();
            }
        }
    }
}
