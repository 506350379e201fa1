/*
 * The player is moved between trigger areas with Play.Goto, and the action button at (70, 70) is
 * tapped to run the quest chain. The chain picks up the quest object, turns it in to wake the
 * switches, and throws the switches to open the main door. SwitchTests skip the walking: Awake
 * sets the door's single flag, draws one frame and broadcasts ActivateTarget. On then broadcasts
 * On straight to a named switch.
 */
using UnityEngine;
using Xunit;
using static Play;

public class QuestTests
{
    [Fact]
    public void TheActionButtonShowsInATriggerAndActsOnWhatItIsOver()
    {
        Level();
        Goto(-10, 0);
        Game.Frame();
        Assert.Contains("[Action_button]", Engine.screen);
        // A tap at (-10, 0) is expected to take away the only object tagged quest_object, that is,
        // to pick it up.
        Game.Tap(70, 70);
        Assert.Empty(GameObject.FindGameObjectsWithTag("quest_object"));
        Goto(-10, -10);
        Game.Tap(70, 70);
        // A tap at each of x = 13, 16 and 19 along z = -10 is expected to open the door by the
        // end.
        foreach (float x in new[] { 13f, 16, 19 })
        {
            Goto(x, -10);
            Game.Tap(70, 70);
        }
        Assert.True(Get<main_trigger_js>("main_trigger").door_open);
        Goto(5, 5);
        Game.Frame();
        Assert.DoesNotContain("[Action_button]", Engine.screen);
    }

    [Fact]
    public void APickedUpQuestObjectShowsOnTheHudAndTurningItInWakesTheSwitches()
    {
        Level();
        on_off_script first = Get<on_off_script>("switch_1");
        Goto(-10, -10);
        Game.Tap(70, 70); // nothing to turn in yet
        Assert.False(first.active_object);
        Goto(-10, 0);
        Game.Tap(70, 70);
        // The pickup shows as the quest_key child of player_quest_object turning visible.
        Assert.True(Get<player_quest_script>("player_quest_object").transform.Find("quest_key").renderer.enabled);
        Goto(-10, -10);
        Game.Tap(70, 70);
        Assert.True(first.active_object);
        Assert.True(first.transform.Find("blood_int").renderer.enabled);
    }
}

public class SwitchTests
{
    // The level with its switches woken, as main_quest_script wakes them.
    static main_trigger_js Awake(bool single)
    {
        Level();
        main_trigger_js door = Get<main_trigger_js>("main_trigger");
        door.single = single;
        Game.Frame();
        door.BroadcastMessage("ActivateTarget", true);
        return door;
    }

    // As the action button does over a switch.
    static void On(string name) => GameObject.Find(name).BroadcastMessage("On");

    [Fact]
    public void SwitchesTurnGreenWithASoundAndAllOnOpenTheDoorToTheFinish()
    {
        main_trigger_js door = Awake(true);
        Assert.Equal(Color.red, Get<Renderer>("lamp").material.color);
        // The switches are thrown out of order (3, then 1, then 2): with single set, only having
        // all of them on counts.
        On("switch_3");
        On("switch_1");
        Assert.Equal(Color.green, Get<Renderer>("lamp").material.color);
        Assert.True(Logged("sound switch_1 switch"));
        Assert.False(door.door_open);
        On("switch_2");
        Assert.True(door.door_open && Logged("sound main_trigger open_door"));
        Assert.True(Get<Collider>("trigger_finish").enabled);
        // Once the door has opened, switch_1 is expected to be inactive again.
        Assert.False(Get<on_off_script>("switch_1").active_object);
    }

    [Fact]
    public void ADecoyLeftOnKeepsTheDoorShut()
    {
        main_trigger_js door = Awake(true);
        // The decoy counts against the door: with it on, all three real switches leave the door
        // shut. A second On on the decoy then opens it.
        foreach (string name in new[] { "decoy", "switch_1", "switch_2", "switch_3" }) On(name);
        Assert.False(door.door_open);
        On("decoy");
        Assert.True(door.door_open);
    }

    [Fact]
    public void InSequenceOnlyTheNextSwitchCountsAndTurningOffAnEarlierOneResets()
    {
        main_trigger_js door = Awake(false);
        // With single false, switch_2 out of turn leaves the index at 0. Switches 1 and 2 then
        // raise it to 2, and repeating switch_2 leaves it at 2.
        On("switch_2");
        Assert.Equal(0, door.main_trigger_index);
        foreach (string name in new[] { "switch_1", "switch_2", "switch_2" }) On(name);
        Assert.Equal(2, door.main_trigger_index);
        // Turning switch_1 off again is expected to reset the sequence, so main_trigger_index plus
        // current_index must come to 0.
        On("switch_1");
        Assert.Equal(0, door.main_trigger_index + door.current_index);
    }
}
