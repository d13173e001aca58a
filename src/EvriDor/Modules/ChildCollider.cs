using UnityEngine;

namespace EvriDor.Modules
{
    /// <summary>
    /// A collider inside a ground part that passes its hits on to the ItemObject of its parents.
    /// </summary>
    public class ChildCollider : MonoBehaviour
    {
        private ItemObject floorScript;

        /// <summary>
        /// Finds and keeps the nearest ItemObject above this object.
        /// </summary>
        public void GetFloorScript()
        {
            for (Transform parent = transform.parent; parent != null && floorScript == null; parent = parent.parent)
            {
                floorScript = parent.GetComponent<ItemObject>();
            }
        }

        void OnTriggerEnter(Collider other)
        {
            floorScript.OnChildTriggerEnter();
        }

        void OnCollisionEnter(Collision collision)
        {
            floorScript.OnChildCollisionEnter();
        }
    }
}
