using System;
using UnityEngine;

/// <summary>
/// On "WEAPON", whose children are the guns by index: keeps one gun active, fires it while the
/// fire button is held, and switches to the next when the weapon indicator is tapped.
/// </summary>
[Serializable]
public class Player_Fire : MonoBehaviour
{
    public GameObject gun;
    public int current_weapon;
    public GUITexture fire_button;

    public virtual void Start()
    {
        fire_button = (GUITexture) GameObject.Find("Fire").GetComponent(typeof(GUITexture));
        SelectWeapon(current_weapon);
    }

    public virtual void Update()
    {
        MachineGun machine = (MachineGun) gun.GetComponent(typeof(MachineGun));
        if (machine.is_reload || machine.putaway || machine.select) return;

        foreach (Touch touch in Input.touches)
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && fire_button.HitTest(touch.position))
            {
                machine.Fire();
                return;
            }
    }

    public virtual void SelectWeapon(int index)
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(i == index);
            if (i == index) gun = child.gameObject;
            i++;
        }
        MachineGun machine = (MachineGun) gun.GetComponent(typeof(MachineGun));
        machine.StartCoroutine(machine.Select());
    }

    // Broadcast by shoot_ray when the weapon indicator is tapped.
    public virtual void GetWeaponMobile()
    {
        MachineGun machine = (MachineGun) gun.GetComponent(typeof(MachineGun));
        machine.StartCoroutine(machine.PutAway());
    }
}
