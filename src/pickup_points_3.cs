/*
 * Point pickup whose graphics are child prefabs, one per tier, switched on and off instead of
 * pooled. SetItUp records position and floor, reads the points for the given tier from the
 * inspector Values array, sets PointValue, and shows the matching prefab. PerformBob, when
 * something calls it, sets the height from the recorded y plus the shared bob offset, but only
 * near the player's floor. Collecting the item adds the points, asks for a particle and a sound,
 * and hides the prefab.
 */
using UnityEngine;
using System.Xml.Serialization;

public class pickup_points_3 : pickup_base
{

    public PointValues PointValue;

    public int[] Values;
    public int _actualValue;

    Material actualMat;

    public GameObject[] thePrefabs;

    /// <summary>
    /// Floor of the recorded position, used only by PerformBob.
    /// </summary>
    public int _floor;

    public void SetItUp(int value)
    {

        EnableSetup();
        // The same value indexes both Values and thePrefabs, so it must be inside both arrays.
        SetValues(value);
        SetPointValue(value);
        EnableGraphics();
        SetMagnet();
        // Uses _pickupPosition, which EnableSetup has just set.
        _floor = MasterUtilities.PositionToFloor(_pickupPosition);
    }
    void OnEnable()
    {

    }

    public override void PickupAction()
    {
        events.AddPoints(_actualValue);

        events.RequestOneShotParticle(OneShotParticles.QuickAirLight, transform.position);
        events.RequestOneShotSFX(OneShotSFX.CoinPickup, transform.position);

        PickupDestruction();
    }
    public void SetPointValue(int val)
    {
        PointValue = (PointValues)val;
    }
    public void SetValues(int val)
    {
        _actualValue = Values[val];
    }
    public override void EnableGraphics()
    {
        SetMagnet();
        for (int i = 0; i < thePrefabs.Length; i++)
        {
            // Only the prefab whose index equals PointValue stays active. PointValue 2, for
            // example, shows thePrefabs[2] and hides the others.
            thePrefabs[i].SetActive(((int)PointValue) == i);

            thePrefabs[i].transform.localPosition = Vector3.zero;
            // activeInHierarchy is also false while the pickup itself is inactive, so in that case
            // PickupGraphics is not assigned.
            if (thePrefabs[i].activeInHierarchy)
            {
                PickupGraphics = thePrefabs[i];
            }

        }
    }
    public void PerformBob()
    {

        //the range of this conditinal will decide when it can start and stop bobbing
        if (_floor < player_controller.CurrentPlayerFloor)
        {
            // Floors below the player's current floor do not bob.
            return;
        }
        //the range of this conditinal will decide when it can start and stop bobbing
        if (_floor > player_controller.CurrentPlayerFloor + 5)
        {
            // The bob window is the player's floor to five floors above it; a player on floor 3
            // makes floors 3 to 8 bob.
            return;
        }

        Vector3 pos = transform.position;
        // Only y is replaced, measured from the recorded height, so x moves from the magnet are
        // kept.
        pos.y = _pickupPosition.y + level_pickup_masterbob.MasterBob;
        transform.position = pos;
    }

    public override void DisableGraphics()
    {
        // The null check makes repeated calls harmless.
        if (PickupGraphics != null)
        {
            PickupGraphics.SetActive(false);
            PickupGraphics = null;
        }
    }
    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 1, 0, 0.35f);
        Gizmos.DrawSphere(transform.position, 0.2f);
    }

}
