using UnityEngine;

public class player_modelbob : MonoBehaviour
{
    public float Amplitude = 0.1f;
    public float Speed = 0.1f;
    private Vector3 StartingPos;

    // Use this for initialization
    void Start()
    {
        StartingPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // PingPong keeps the offset between 0 and Amplitude, so the model only bobs upward from
        // its start.
        transform.localPosition = StartingPos + (Vector3.up*(Mathf.PingPong(Time.time*Speed, Amplitude)));
    }
}
