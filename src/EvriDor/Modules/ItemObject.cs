/*
 * Base component with three empty virtual hooks for ground items; subclasses override those they
 * need, and the rest do nothing.
 */
using UnityEngine;

namespace EvriDor.Modules
{
    /// <summary>
    /// Ground component
    /// </summary>
    public class ItemObject : MonoBehaviour
    {
        public virtual void MoveInGround()
        {
        }

        public virtual void OnChildTriggerEnter()
        {
        }

        public virtual void OnChildCollisionEnter()
        {
        }
    }
}
