using UnityEngine;
using EvriDor.Managers;

namespace EvriDor.Modules
{
    /// <summary>
    /// A floor: when the player leaves its trigger, the floor counts as passed.
    /// </summary>
    public class FloorCtrl : MonoBehaviour
    {
        void OnTriggerExit(Collider other)
        {
            WSingleton<TerrainManager>.Instance.InfiniteFloorCount++;
        }
    }
}
