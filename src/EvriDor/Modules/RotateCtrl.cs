using UnityEngine;

namespace EvriDor.Modules
{
    /// <summary>
    /// Turns its object about Y by the horizontal mouse movement while the left button is held.
    /// </summary>
    public class RotateCtrl : MonoBehaviour
    {
        public float rotateSpeed = 5;

        void Update()
        {
            if (Input.GetMouseButton(0))
            {
                transform.Rotate(0, Input.GetAxis("Mouse X") * rotateSpeed, 0);
            }
        }
    }
}
