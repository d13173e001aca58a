using EvriDor.Managers;

namespace EvriDor.Game
{
    /// <summary>
    /// The game's start: builds the level of the current game mode.
    /// </summary>
    public class GameController : WSingleton<GameController>
    {
        public enum GameMode
        {
            Story,
            Infinite
        }

        public GameMode CurrentGameMode { get; set; }

        void Start()
        {
            if (CurrentGameMode == GameMode.Story)
            {
                WSingleton<TerrainManager>.Instance.CreateStoryLevel();
            }
            else
            {
                WSingleton<TerrainManager>.Instance.CreateInfiniteLevel();
            }
        }
    }
}
