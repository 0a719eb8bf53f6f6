using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static FlightSchoolTests;

public class EngineLessonTests : SceneTest
{
    FSStartEngineTutorial lesson;

    string Hint => lesson == null ? "done" : string.Join(",", lesson.Sequences.Where(h => h.activeSelf).Select(h => h.name));

    // The engine-start lesson of the flight school: a mission holding the lesson's five hints, on the host's HUD (its
    // Control tab opens on the rudder) whose tab bar gains an engine panel (its switches, the starter).
    void Launch(int switches = 1)
    {
        GameObject m = StandInHost.Prefab(new GameObject("StartEngine"));
        m.AddComponent<FSMissionController>();
        FSStartEngineTutorial t = Node("Lesson", m.transform).AddComponent<FSStartEngineTutorial>();
        t.Sequences = Enumerable.Range(0, 5).Select(i => Node("Hint" + i, t.transform)).ToArray();
        foreach (GameObject h in t.Sequences)
            h.SetActive(false);
        Fly(m, () =>
        {
            Transform tabs = Resources.Load<GameObject>("Hud/HUD-FLYWINGS").transform.Find("Panel/Tabs");
            GameObject engine = Node("EnginePanel", tabs);
            engine.SetActive(false);
            Node("Engine", tabs).AddComponent<HUDButtonAba>().gaveta = engine;
            engine.AddComponent<TGEngineStarter>();
            for (int i = 0; i < switches; i++)
                Node("Switch", engine.transform).AddComponent<TGButtonSwitch>();
        });
        lesson = Object.FindObjectOfType<FSStartEngineTutorial>();
    }

    static void Open(string tab) => Object.FindObjectsOfType<HUDButtonAba>().Single(b => b.name == tab).onClick();

    void Step(string hint, float seconds = 0.1f)
    {
        Scenes.Run(seconds);
        Assert.Equal(hint, Hint);
    }

    [Fact]
    public void TheLessonWalksThroughEngineStartAndRudderThenGoes()
    {
        Launch();
        Step("Hint0", 9.5f);
        Open("Engine");
        Step("Hint1");
        Object.FindObjectOfType<TGButtonSwitch>().onClick();
        Step("Hint2");
        Step("Hint3", 4f); // the engine spools past 70 rpm
        Open("Control");
        Step("Hint4");
        Object.FindObjectOfType<HUDRudder>().GetComponentInChildren<Slider>().value = 0.4f;
        Step("done");
        Assert.Equal(0.4f, TGAircraftFacade.getRudderInput());
        Assert.Empty(StandInHost.Exceptions);
    }

    // Each hint waits for its own action: another panel, the rudder or a starter under 70 rpm does not pass it.
    [Fact]
    public void EachHintWaitsForItsOwnAction()
    {
        Launch();
        Open("Control");
        Step("Hint0", 9.5f);
        Open("Engine");
        Step("Hint1");
        Object.FindObjectOfType<TGButtonSwitch>().onClick();
        Step("Hint2", 3f); // 60 rpm
        Object.FindObjectOfType<TGButtonSwitch>().onClick();
        Step("Hint2", 3f); // switched off before 70 rpm: the engine winds down
        Object.FindObjectOfType<TGButtonSwitch>().onClick();
        Step("Hint3", 4f);
        Open("Engine");
        Step("Hint3");
    }

    // The panel opened before the first hint shows keeps it hidden; two switches on, or two engines past 70 rpm, in one
    // frame pass one hint.
    [Fact]
    public void ActionsTogetherPassOneHint()
    {
        Launch(2);
        Open("Engine");
        Step("Hint1", 9.5f);
        foreach (TGButtonSwitch s in Object.FindObjectsOfType<TGButtonSwitch>())
            s.onClick();
        Step("Hint2");
        Step("Hint3", 4f);
        Assert.Empty(StandInHost.Exceptions);
    }
}
