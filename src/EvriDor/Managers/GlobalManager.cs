namespace EvriDor.Managers
{
    /// <summary>
    /// Game-wide manager.
    /// </summary>
    public class GlobalManager : WSingleton<GlobalManager>
    {
    }
}
