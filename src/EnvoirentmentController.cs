using UnityEngine;

/// <summary>
/// A level's targets: the coins to collect and the enemies to kill for its stars.
/// </summary>
public class EnvoirentmentController : MonoBehaviour
{
    public int coinsNumber;
    public int enemiesNumber;
}
