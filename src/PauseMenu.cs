using System;
using UnityEngine;

/// <summary>
/// On the main camera; AI_MAIN only looks it up.
/// </summary>
[Serializable]
public class PauseMenu : MonoBehaviour
{
}
