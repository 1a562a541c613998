using System;
using UnityEngine;

/// <summary>
/// The map's view of the mission: an arrow from the takeoff airport to the destination.
/// </summary>
[Serializable]
public class MapCamera : MonoBehaviour
{
    public GameObject arrow;

    /// <summary>
    /// Lays the arrow on the takeoff starting point, pointing level at the destination's finish
    /// point.
    /// </summary>
    public virtual void MissionChanged()
    {
        Transform from = GameObject.Find("Airport" + Game.takeoffAirport + "StartingPoint").transform;
        Transform to = GameObject.Find("Airport" + Game.destinationAirport + "FinishPoint").transform;
        Vector3 direction = to.position - from.position;
        direction.y = 0;
        arrow.SetActive(true);
        arrow.transform.position = from.position;
        arrow.transform.rotation = Quaternion.LookRotation(direction);
    }

    /// <summary>
    /// The game-over map shows no mission.
    /// </summary>
    public virtual void HideArrow()
    {
        arrow.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
