/*
 * Publishes the last instance to awaken in a static field for global access.
 */
using UnityEngine;

public class UI_middleCenterTransform : MonoBehaviour {

    public static UI_middleCenterTransform instance;

    #region Unity Methods
    private void Awake()
    {
        instance = this;
    }
    #endregion Unity Methods
}
