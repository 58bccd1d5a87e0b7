/*
 * Drives single game components through EngineLoop, which advances simulated time, and checks
 * their state after each step. It covers buff timing and damage ticks, trigger events filtered by
 * layer and throttled over time, TraceMath flights to a fixed point or to a moving transform, and
 * the rect a viewport camera takes on screen. The constructor clears the scene first, so objects
 * left by other tests neither tick nor receive trigger messages here.
 */
using System.Collections.Generic;
using SOLVATOR;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so the scene is cleared before every
    /// one of them.
    /// </summary>
    public ComponentTests()
    {
        RunningGame.ClearScene();
    }

    [Fact]
    public void BuffCountsDownToItsEndAndAnEndlessBuffNeverFinishes()
    {
        // A 4-second buff with no tick gap: after 3 seconds RemainTime is 4 - 3 = 1 and Process is
        // 3 / 4 = 0.75.
        Buff buff = new Buff(UnitState.Rage, 0, 4f, -1, null, null, null);
        EngineLoop.Run(3f);
        Assert.Equal(1.0, buff.RemainTime, 2);
        Assert.Equal(0.75, buff.Process, 2);
        Assert.False(buff.IsFinish);
        // Another 1.1 seconds passes the end, and RemainTime stops at 0 rather than going
        // negative.
        EngineLoop.Run(1.1f);
        Assert.Equal(0f, buff.RemainTime);
        Assert.True(buff.IsFinish);

        // A zero duration makes the buff endless: RemainTime reads -1 and Process stays 0 however
        // long it runs.
        Buff endless = new Buff(UnitState.Rage, 0, 0f, -1, null, null, null);
        EngineLoop.Run(1f);
        Assert.Equal(-1f, endless.RemainTime);
        Assert.Equal(0f, endless.Process);
        Assert.False(endless.IsFinish);
    }

    [Fact]
    public void UnitTakesBuffDamageEachGapAndDropsTheBuffWhenItEnds()
    {
        Unit unit = new GameObject("unit").AddComponent<Unit>();
        unit.FinalAttrSet.curHP = 100;
        int finished = 0;
        // Value 10, duration 3.5 seconds and gap 1 second, so ticks fall at 1, 2 and 3 seconds.
        unit.addBuff(new Buff(UnitState.Rage, 10, 3.5f, 1f, null,
            (buff, target) => target.FinalAttrSet.curHP -= buff.m_value,
            (buff, target) => ++finished));
        // At 2.5 seconds two ticks have taken 2 x 10 HP, from 100 down to 80.
        EngineLoop.Run(2.5f);
        Assert.Equal(80, unit.FinalAttrSet.curHP);
        Assert.True(unit.IsRage);
        // At 4.5 seconds the third tick has landed (70), and the buff ended at 3.5, so no fourth
        // tick follows, Rage clears and the end callback has run once.
        EngineLoop.Run(2f);
        Assert.Equal(70, unit.FinalAttrSet.curHP);
        Assert.False(unit.IsRage);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void TriggerReportsUnitsOnTheUnitLayerAndStaysOncePerGap()
    {
        ITrigger trigger = new GameObject("zone").AddComponent<ITrigger>();
        List<string> events = new List<string>();
        trigger.m_onUnitEnter = (t, unit) => events.Add("enter " + unit.name);
        trigger.m_onUnitStay = (t, unit) => events.Add("stay " + unit.name);
        trigger.m_onUnitLeave = (t, unit) => events.Add("leave " + unit.name);
        // Layer 8 is the layer the trigger reports; the wall stays on the default layer, so its
        // enter produces no event.
        GameObject hero = new GameObject("hero") { layer = 8 };
        hero.AddComponent<Unit>();
        Collider heroCollider = hero.AddComponent<Collider>();
        GameObject wall = new GameObject("wall");
        wall.AddComponent<Unit>();

        trigger.SendMessage("OnTriggerEnter", wall.AddComponent<Collider>());
        trigger.SendMessage("OnTriggerEnter", heroCollider);
        // Stay is sent once right after the enter and twice after a 1.1-second wait, yet only one
        // stay is reported, so stay reports are held back by elapsed time.
        trigger.SendMessage("OnTriggerStay", heroCollider);
        EngineLoop.Run(1.1f);
        trigger.SendMessage("OnTriggerStay", heroCollider);
        trigger.SendMessage("OnTriggerStay", heroCollider);
        trigger.SendMessage("OnTriggerExit", heroCollider);

        Assert.Equal(new[] { "enter hero", "stay hero", "leave hero" }, events);
    }

    [Fact]
    public void TraceMathFliesAnArcToAPointAndStops()
    {
        GameObject arrow = new GameObject("arrow");
        Vector3 target = new Vector3(4f, 0f, 0f);
        // Start and target both lie at y 0, so a height above 0.5 after 1 second shows the path
        // rises in an arc; by 3 seconds the flight is over and the component has disabled itself.
        TraceMath trace = TraceMath.tracePos(arrow.transform, target, 2f, 2f);
        EngineLoop.Run(1f);
        Assert.True(arrow.transform.position.y > 0.5f);
        EngineLoop.Run(2f);
        Assert.False(trace.enabled);
        Assert.True(Vector3.Distance(target, arrow.transform.position) < 0.1f);
    }

    [Fact]
    public void TraceMathFollowsAMovingTarget()
    {
        GameObject goal = new GameObject("goal");
        goal.transform.position = new Vector3(0f, 0f, 3f);
        GameObject arrow = new GameObject("arrow");
        // The goal moves 3 units sideways after 0.2 seconds; ending within 0.25 of its new place
        // shows the arrow follows the transform, not the point it had at launch.
        TraceMath.traceTrans(arrow.transform, goal.transform, 6f, 0f);
        EngineLoop.Run(0.2f);
        goal.transform.position = new Vector3(3f, 0f, 3f);
        EngineLoop.Run(2f);
        Assert.True(Vector3.Distance(goal.transform.position, arrow.transform.position) < 0.25f);
    }

    [Fact]
    public void ViewportCameraCoversTheScreenPartBetweenTheCorners()
    {
        // At 1000 by 500 pixels with orthographic size 1, the main camera sees 2 units down and 2
        // x 2 = 4 units across, centred on the origin.
        Screen.SetResolution(1000, 500, false);
        GameObject source = new GameObject("camera") { tag = "MainCamera" };
        source.AddComponent<Camera>().orthographicSize = 1f;
        UIViewport viewport = new GameObject("viewport").AddComponent<UIViewport>();
        viewport.topLeft = new GameObject("topLeft").transform;
        viewport.topLeft.position = new Vector3(-1f, 0.5f, 0f);
        viewport.bottomRight = new GameObject("bottomRight").transform;
        // The corners span x -1 to 1 and y -0.5 to 0.5, so the rect is 2 / 4 = 0.5 wide and 1 / 2
        // = 0.5 high, starting at (-1 + 2) / 4 = 0.25 and (-0.5 + 1) / 2 = 0.25.
        viewport.bottomRight.position = new Vector3(1f, -0.5f, 0f);
        viewport.fullSize = 2f;
        try
        {
            EngineLoop.RunFrame();
            Camera cam = viewport.GetComponent<Camera>();
            Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), cam.rect);
            Assert.Equal(1f, cam.orthographicSize);
        }
        finally
        {
            // The camera carries the MainCamera tag, so it is destroyed here even when an assert
            // throws.
            Object.Destroy(source);
        }
    }
}
