/*
 * While playing, spins the model about its z axis at RotationSpeed degrees per second for each
 * unit of the player's target speed.
 */
using UnityEngine;

public class player_modelrotation : MonoBehaviour
{
    public float RotationSpeed = 10f;
    public player_controller playa;

    // Use this for initialization
    void Start()
    {
        playa = player_controller.PlayerTransform.GetComponent<player_controller>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!StateManager.IsPlaying())
        {
            return;
        }

        // Abs and -1 make the spin direction the same whichever way the player moves; only the
        // speed's size matters.
        transform.Rotate(0,0,RotationSpeed*Mathf.Abs(playa.ReturnCurrentTargetSpeed())*-1f*Time.deltaTime);

    }
}
