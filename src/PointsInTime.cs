using UnityEngine;

/// <summary>
/// One recorded rewind point of the player.
/// </summary>
public class PointsInTime
{
    public Vector3 Position;

    public PointsInTime(Vector3 position)
    {
        Position = position;
    }
}
