/*
 * Each time the object is enabled, loads the prefab named by the profile's last selected model
 * from Resources/PlayerModels and attaches a new instance as a child at its local origin.
 */
using UnityEngine;

public class player_model_loader : MonoBehaviour {

    void OnEnable()
    {
        GameObject model = Instantiate(Resources.Load<GameObject>("PlayerModels/" + profile_manager.PlayerProfile.Models.LastModelSelected));
        model.transform.parent = transform;
        model.transform.localPosition = Vector3.zero;
    }
}
