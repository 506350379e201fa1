using System;
using UnityEngine;

/// <summary>
/// On the player; AI_MAIN only turns it off when the player dies.
/// </summary>
[Serializable]
public class my_MSP : MonoBehaviour
{
}
