using System;
using UnityEngine;

/// <summary>
/// The player's health: AI_script's attacks take damage off life, which AI_MAIN reads for the HUD
/// and the death menu.
/// </summary>
[Serializable]
public class AnimationController_1 : MonoBehaviour
{
    public int life = 100;

    public virtual void ApplyDamagePlayer(int damage_player)
    {
        life -= damage_player;
    }
}
