/*
 * A hazard strip that, during play, drains the player's oxygen and advances a warning timer each
 * frame the player stands inside its box. The box is rebuilt from the object's position on every
 * enable, and all cloud graphics start hidden. Each frame the graphics are shown or hidden by
 * comparing the player's floor with the hazard's floor. SetHazardSize lays out one cloud graphic
 * per three units of width by copying the main graphic.
 */
using UnityEngine;

public class hazard_v2 : MonoBehaviour
{
    public float HazardWidth;
    private float HazardHeight = 1.5f;
    public float OxygenDrain = 0.5f;
    public GameObject HazardGraphics;

    public AABB collisionBox;
    int _myFloor;

    public GameObject[] AdditionalClouds;

    void Awake()
    {
    }


    void OnEnable()
    {


        // The width comes from HazardWidth and the height is fixed at 1.5. Because this runs on
        // every enable, the box follows the object's position at that moment.
        collisionBox = new AABB(transform.position.x, transform.position.y, HazardWidth, HazardHeight);
        HazardGraphics.SetActive(false);
        if (AdditionalClouds.Length > 0)
        {
            for (int i = 0; i < AdditionalClouds.Length; i++)
            {
                AdditionalClouds[i].SetActive(false);

            }
        }
    }


    bool IsPlayerInBounds()
    {
        return collisionBox.IsPointContained(player_controller.PlayerPositionAdjusted.x,player_controller.PlayerPositionAdjusted.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (StateManager.IsPlaying())
        {
            if (IsPlayerInVisualRange())
            {
                // Checking activeSelf first means SetActive runs only when visibility flips, not
                // every frame.
                if (!HazardGraphics.activeSelf)
                {
                    HazardGraphics.SetActive(true);
                    if (AdditionalClouds.Length > 0)
                    {
                        for (int i = 0; i < AdditionalClouds.Length; i++)
                        {
                            AdditionalClouds[i].SetActive(true);

                        }
                    }
                }
            }
            else
            {
                if (HazardGraphics.activeSelf)
                {
                    HazardGraphics.SetActive(false);
                    if (AdditionalClouds.Length > 0)
                    {
                        for (int i = 0; i < AdditionalClouds.Length; i++)
                        {
                            AdditionalClouds[i].SetActive(false);

                        }
                    }
                }
            }
            // Drain uses the box, not the visual range, so clouds can be visible while no oxygen
            // is lost.
            if (IsPlayerInBounds())
            {
                player_oxygen.Oxy.ReduceOxygen(OxygenDrain);
                hint_toxic_cloud_warning.instance.UptickWarningTimer(Time.deltaTime);
            }

        }
    }

    public bool IsPlayerInVisualRange()
    {
        // The player must be less than 10 floors below and less than 5 floors above the hazard.
        // With the hazard on floor 20, floors 11 through 24 count.
        return player_controller.CurrentPlayerFloor > MasterUtilities.PositionToFloor(transform.position) -10 && player_controller.CurrentPlayerFloor < MasterUtilities.PositionToFloor(transform.position) +5;

    }

    public void SetHazardSize()
    {
        if (AdditionalClouds.Length > 0)
        {
            foreach (var additionalCloud in AdditionalClouds)
            {
                // Earlier copies are removed first, so resizing again does not stack old clouds.
                DestroyImmediate(additionalCloud);
            }
            AdditionalClouds = new GameObject[0];
        }
        // Widths are rounded up to whole clouds. A width of 7 gives 3 clouds: the original plus
        // copies at x 4.5 and 7.5.
        int cloudCount = Mathf.CeilToInt(HazardWidth / 3f);
        HazardGraphics.transform.localPosition = new Vector3(1.5f, 0.12f, 0);
        if (cloudCount >1)
        {
            AdditionalClouds = new GameObject[cloudCount-1];
            for (int i = 1; i < cloudCount; i++)
            {
             var cloud=   Instantiate(HazardGraphics);
                cloud.transform.parent = transform;
                AdditionalClouds[i - 1] = cloud;
                cloud.transform.localPosition = new Vector3(3*i +1.5f, 0.12f, 0);
            }
        }

    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1,0,0,0.5f);
        // Draws a box of width by 1.5 whose lower-left corner sits at the object's position.
        Gizmos.DrawCube(transform.position + new Vector3(HazardWidth / 2f, HazardHeight / 2f, 0), new Vector3(HazardWidth, HazardHeight, 1));
    }


}
