// Plain stand-in for the game: public fields only, just those the mod reads, so that the mod
// builds and runs without the game. Enums that the mod only casts to int are plain ints here.

public struct VectorLF3 {
    public double x;
    public double y;
    public double z;
}

public class StarData {
    public int id;
    public string displayName;
    public VectorLF3 uPosition;
    public int seed;
    public float luminosity;
    public float color;
    public int type;
    public string typeString;
    public int spectr;
    public float dysonLumino;
    public float mass;
    public float age;
    public float lifetime;
    public float temperature;
    public float radius;
    public int planetCount;
    public PlanetData[] planets;
}

public class PlanetData {
    public int id;
    public StarData star;
    public string displayName;
    public int seed;
    public int index;
    public int type;
    public string typeString;
    public float windStrength;
    public int waterItemId;
    public float luminosity;
    public int singularity;
    public int orbitAround;
    public int[] gasItems;
    public float[] gasSpeeds;
    public long[] veinAmounts;
    public PlanetFactory factory;
    public float landPercent;
    public bool landPercentDirty;
    // Stand-in terrain: one height a sample, sea level at 0.
    public float[] heights;
}

public class PlanetFactory {
    public VeinData[] veinPool;
    public EntityData[] entityPool;
    public PlanetTransport transport;
}

public class PlanetTransport {
    public StationComponent[] stationPool;
}

public class StationComponent {
    public bool isStellar;
    public StationStore[] storage;
}

public struct VeinData {
    public int type;
    public int amount;
    public int minerCount;
    public int minerId0;
    public int minerId1;
    public int minerId2;
    public int minerId3;
}

public struct EntityData {
    public int id;
    public int minerId;
}

public struct StationStore {
    public int itemId;
    public int count;
    public int max;
    public ELogisticStorage remoteLogic;
}

public enum ELogisticStorage { None, Supply, Demand }

public static class PlanetAlgorithm {
    // The share of height samples above sea level.
    public static void CalcLandPercent(PlanetData planet) {
        int land = 0;
        int samples = planet.heights == null ? 0 : planet.heights.Length;
        for (int i = 0; i < samples; i++) {
            if (planet.heights[i] > 0) {
                land++;
            }
        }
        planet.landPercent = samples == 0 ? 0 : (float)land / samples;
        planet.landPercentDirty = false;
    }
}
