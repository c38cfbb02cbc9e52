using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the player's recent positions, newest first, for the revive to go back to.
/// </summary>
public class TimeBody : MonoBehaviour
{
    public bool canRecord = true;
    public float recordTime = 5f;
    public List<PointsInTime> PointsInTime = new List<PointsInTime>();

    void Update()
    {
        if (canRecord)
        {
            if (PointsInTime.Count > recordTime / Time.deltaTime)
            {
                PointsInTime.RemoveAt(PointsInTime.Count - 1);
            }
            PointsInTime.Insert(0, new PointsInTime(transform.position));
        }
    }
}
