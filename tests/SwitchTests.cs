using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SwitchTests
{
    static on_off_script Switch(GameObject main_trigger, int index)
    {
        GameObject g = new GameObject("switch_" + index) { tag = "powbox" };
        g.transform.parent = main_trigger.transform;
        g.AddComponent<SphereCollider>().isTrigger = true;
        g.AddComponent<AudioSource>();
        on_off_script s = g.AddComponent<on_off_script>();
        s.index = index;
        return s;
    }

    [Fact]
    public void TurningInTheQuestWakesTheSwitchesAndTheDoorOpensTheFinish()
    {
        Engine.Reset();
        GameObject finish = new GameObject("trigger_finish");
        finish.AddComponent<SphereCollider>().enabled = false;
        ac finish_script = finish.AddComponent<ac>();
        GameObject main_trigger = new GameObject("main_trigger");
        main_trigger.AddComponent<AudioSource>();
        main_trigger.AddComponent<main_trigger_js>().trigger_finish = finish.transform;
        on_off_script first = Switch(main_trigger, 1), second = Switch(main_trigger, 2);
        GameObject main_quest = new GameObject("main_quest");
        main_quest.AddComponent<main_quest_script>();
        Engine.Frame();

        first.SendMessage("On");
        Assert.False(first.on); // asleep until the quest is turned in
        main_quest.SendMessage("CheckQuestObject");
        first.SendMessage("On");
        Assert.False(main_trigger.GetComponent(typeof(main_trigger_js)) is main_trigger_js { door_open: true });
        second.SendMessage("On");

        Assert.True(((main_trigger_js)main_trigger.GetComponent(typeof(main_trigger_js))).door_open);
        Assert.True(finish.GetComponent(typeof(Collider)) is Collider { enabled: true });
        Assert.False(finish_script.end_level);
    }
}
