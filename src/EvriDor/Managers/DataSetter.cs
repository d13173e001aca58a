namespace EvriDor.Managers
{
    /// <summary>
    /// Ranges of the endless sessions (each max is excluded). A session takes at least the five
    /// look-ahead floors and at most FloorAmount - 1 floors of every level, and base levels stay
    /// within the shipped levels.
    /// </summary>
    public class DataSetter : WSingleton<DataSetter>
    {
        public int baseLevelIdRangeMin = 1;
        public int baseLevelIdRangeMax = 4;
        public int intervalNumRangeMin = 1;
        public int intervalNumRangeMax = 3;
        public int sessionFloorAmountRangeMin = 6;
        public int sessionFloorAmountRangeMax = 8;
    }
}
