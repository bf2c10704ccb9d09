using UnityEngine;

namespace JALVOTOR.ImageEffects
{
    /// <summary>
    /// Base of the camera image effects; switched on and off through enabled. It draws nothing here.
    /// </summary>
    public class PostProcessBase : MonoBehaviour
    {
    }
}
