namespace EvriDor.Game
{
    /// <summary>
    /// The data tables; each is read from Resources/Data/[name].csv into the class of that name.
    /// </summary>
    public enum GameDataType
    {
        Level,
        Prop,
        Obstacle
    }

    /// <summary>
    /// A level. The placement fields hold one '|' field per floor and one ';' field per ground;
    /// FogPlacement holds "1" (fog below the floor) or "0" for every floor but the last.
    /// </summary>
    public class Level
    {
        public string ID;
        public int FloorAmount;
        public string BgFileName;
        public string GroundType;
        public string GroundRotation;
        public string EventID;
        public string PropPlacement;
        public string ObstaclePlacement;
        public string FogPlacement;
    }

    public class Prop
    {
        public string ID;
        public int PropType;
    }

    public class Obstacle
    {
        public string ID;
        public int ObstacleType;
    }

    /// <summary>
    /// Ground prefabs, by the number that Level.GroundType holds.
    /// </summary>
    public enum GroundType
    {
        ground_01,
        ground_02,
        ground_03
    }

    public enum PropType
    {
        Prop_GirlBall,
        Prop_Star
    }

    public enum ObstacleType
    {
        Obstacle_Spike,
        Obstacle_Saw
    }

    public enum FogType
    {
        Fog_Adjusted
    }
}
