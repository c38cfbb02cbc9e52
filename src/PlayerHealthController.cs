using UnityEngine;

/// <summary>
/// The player's health from 1 down to 0, shown on the level's health slider. Emptied, the player
/// dies and the level offers the revive.
/// </summary>
public class PlayerHealthController : MonoBehaviour
{
    public float health = 1;
    public float knockBackSpeed = 5;

    public void CompletePlayerHealth()
    {
        health = 1;
        SceneManger.sceneMangerSingleTone.playerHealthSlider.value = health;
    }

    /// <summary>
    /// isLeft means the hit came from the player's left, so the player is knocked to the right.
    /// </summary>
    public void DecreaseHealthOnChainAndSawHit(bool isLeft, float damage)
    {
        if (health <= 0)
        {
            return;
        }
        health = health - damage;
        SceneManger.sceneMangerSingleTone.playerHealthSlider.value = health;
        Player player = GetComponent<Player>();

        if (health <= 0)
        {
            player.SetCurrentState(Player.PlayerStates.dead);
            GetComponent<TimeBody>().canRecord = false;
            SceneManger.sceneMangerSingleTone.SaveMe();
        }
        else
        {
            player.SetCurrentState(Player.PlayerStates.hit);
            GetComponent<Rigidbody2D>().velocity = new Vector2(isLeft ? knockBackSpeed : -knockBackSpeed, knockBackSpeed);
        }
    }
}
