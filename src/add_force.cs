using System;
using UnityEngine;

/// <summary>
/// Throws the attached rigidbody forward from the player with a force range set by which gun is
/// held.
/// </summary>
[Serializable]
public class add_force : MonoBehaviour
{
    public int force=1;
    public GameObject player;
    public GameObject gun_this; //object with script gun (script)


    // Use this for initialization
    public virtual void Start()
    {
        player = GameObject.FindWithTag("Player");

        // we have 1 object weapon with script widget, no need create different objects for each weapon
        GameObject go = GameObject.Find("WEAPON");
        Player_Fire Player_Fire_script = (Player_Fire)go.GetComponent(typeof(Player_Fire));
       
        gun_this = Player_Fire_script.gun; //gun object from widget script

        // Any other gun name adds no force.
        if (gun_this.gameObject.name == "shortgun") this.rigidbody.AddForce(player.transform.forward * UnityEngine.Random.Range(6000, 7000));
        if (gun_this.gameObject.name == "1_pistol") this.rigidbody.AddForce(player.transform.forward * UnityEngine.Random.Range(2000, 3000));
        if (gun_this.gameObject.name == "ingram_full") this.rigidbody.AddForce(player.transform.forward * UnityEngine.Random.Range(3000, 4000));

    }

    public virtual void Awake()
    {
    }


    public virtual void Main()
    {
    }

}
