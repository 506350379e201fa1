/*
 * The weapon scripts are driven through on-screen buttons. Armed picks a gun index on Player_Fire,
 * runs 0.6 s and returns that gun's MachineGun. The tests then tap or hold the fire button at
 * (730, 70), the weapon indicator at (566, 323) or the ammo buttons. They read the results from
 * the gun's counters, rigidbody velocities and the log.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WeaponTests
{
    // The level with the weapon of that index selected, ready to fire.
    static MachineGun Armed(int weapon)
    {
        Level();
        Get<Player_Fire>("WEAPON").current_weapon = weapon;
        Game.Run(0.6f);
        return (MachineGun)Get<Player_Fire>("WEAPON").gun.GetComponent(typeof(MachineGun));
    }

    [Fact]
    public void TheFireButtonFiresAtTheGunsRateSparksOnBarrelAndWallAndPushes()
    {
        MachineGun pistol = Armed(1);
        Goto(-20, 2);
        Game.Hold(730, 70, 1);
        Assert.Equal(7, pistol.bulletsLeft); // one shot every 0.4 s
        // The spark position is matched as text, so it depends on Vector3.ToString rounding to at
        // most two decimals.
        Assert.True(Logged("sound 1_pistol barrel_ric") && Logged("made sparks(Clone) at (-20, 0.3, 4.5)"));
        Assert.True(Get<Rigidbody>("barrel").velocity.z > 0);
        Goto(20, 2);
        Game.Run(0.4f);
        Game.Tap(730, 70);
        Game.Run(0.2f);
        Assert.True(Logged("sound 1_pistol wall_ric"));
    }

    [Theory]
    [InlineData(0, 20, 40, 19)]
    [InlineData(0, 0, 0, 0)]
    [InlineData(1, 0, 0, 0)]
    [InlineData(1, 1, 10, 1)]
    [InlineData(3, 16, 4, 12)]
    public void AnEmptyGunReloadsFromItsClips(int weapon, int clips, int bullets, int clipsLeft)
    {
        MachineGun gun = Armed(weapon);
        gun.clips = clips;
        gun.bulletsLeft = 1;
        Game.Tap(730, 70);
        Game.Run(3.5f);
        Assert.Equal(bullets, gun.bulletsLeft);
        Assert.Equal(clipsLeft, gun.clips);
        Assert.False(gun.is_reload);
    }

    [Fact]
    public void TheWeaponIndicatorCyclesTheGuns()
    {
        Armed(0);
        Game.Tap(566, 323);
        Assert.Equal("1_pistol", Get<Player_Fire>("WEAPON").gun.name);
        Assert.Null(GameObject.Find("machinegun"));
        for (int i = 0; i < 3; i++)
        {
            Game.Run(0.6f);
            Game.Tap(566, 323);
            Game.Run(0.6f);
        }
        Assert.Equal(1, Get<Player_Fire>("WEAPON").current_weapon); // past 3 wraps to 1
    }

    [Fact]
    public void TheAmmoCrateRefillsOnlyWithinThreeUnits()
    {
        MachineGun gun = Armed(0);
        gun.clips = gun.bulletsLeft = 0;
        Goto(0, -1);
        // The tap made from z = -1 is expected to leave clips at 0. The one from the origin plays
        // the ammo sound and, 1.2 s later, gives 40 bullets and 14 clips.
        Game.Tap(495, 240);
        Assert.Equal(0, gun.clips);
        Goto(0, 0);
        Game.Tap(533, 240);
        Assert.True(Logged("sound Main Camera ammo"));
        Game.Run(1.2f);
        Assert.Equal(40, gun.bulletsLeft);
        Assert.Equal(14, gun.clips);
    }

    [Theory]
    [InlineData(3, 120, 140)]
    [InlineData(0, 0, 0)]
    public void TheShellIsThrownByTheGunHeld(int weapon, float least, float most)
    {
        Armed(weapon);
        // The shell's z speed is expected between 120 and 140 with weapon 3, and exactly 0 with
        // weapon 0.
        Assert.InRange(Get<Rigidbody>("shell").velocity.z, least, most);
    }
}
