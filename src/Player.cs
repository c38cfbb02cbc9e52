using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The player's state, its Spine animation and the weapon it holds.
/// </summary>
public class Player : MonoBehaviour
{
    public enum PlayerStates { idle, hit, dead };

    public PlayerStates currentState = PlayerStates.idle;
    public SkeletonAnimation playerAnimation;
    // The weapon objects for the "weapenSelected" values "1", "2" and "3", in that order.
    public List<GameObject> weapons;

    public void SetCurrentState(PlayerStates state)
    {
        currentState = state;
        SetAnimation();
    }

    public void SetAnimation()
    {
        playerAnimation.AnimationName = currentState.ToString();
    }

    public void SetSelectedWeapon()
    {
        int selected = int.Parse(Constants.GetSelectedWeapon()) - 1;
        for (int i = 0; i < weapons.Count; i++)
        {
            weapons[i].SetActive(i == selected);
        }
    }
}
