namespace EvriDor.Modules
{
    /// <summary>
    /// A ground part; an enabled ground carries the event of its place in the level.
    /// </summary>
    public class Ground : ItemObject
    {
        public string EventID { get; private set; }

        public void SetEventID(string eventID)
        {
            EventID = eventID;
        }
    }
}
