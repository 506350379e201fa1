using System;
using UnityEngine;

/// <summary>
/// A spawn point: AI_MAIN sends InstantZombie, which puts a climbing zombie here.
/// </summary>
[Serializable]
public class instant_zombie : MonoBehaviour
{
    public Transform zombie;

    public virtual void InstantZombie()
    {
        Instantiate(zombie, transform.position, transform.rotation);
    }
}
