/*
 * Shows the PVP HUD for a hand-built Unit without a server and checks its HP, level, name and rage
 * pips, then runs engine time to see the rage bar and photo marker follow a ten-second rage buff.
 */
using SOLVATOR;
using UnityEngine;
using Xunit;

public class UIPlayerPVPTests
{
    [Fact]
    public void HudShowsHpAndRageAndTheRageBarFollowsTheBuff()
    {
        RunningGame.ClearScene();
        new GameObject("Main").AddComponent<SOLVATOR.Main>();
        // The first frame loads the login scene, as the host's first frame does.
        EngineLoop.RunFrame();
        Unit hero = new GameObject("hero").AddComponent<Unit>();
        hero.FinalAttrSet.level = 12;
        hero.FinalAttrSet.curHP = 300;
        hero.FinalAttrSet.maxHP = 1000;
        hero.FinalAttrSet.maxRage = 3500;
        hero.FinalAttrSet.curRage = 2300;
        // The rage buff lasts 10 seconds, so after 5 seconds the bar is halfway, and after 10.5
        // seconds it is gone.
        hero.addBuff(new Buff(UnitState.Rage, 0, 10f, -1, null, null, null));

        IBaseUI<UIPlayerPVP>.simpleShow(hero);
        EngineLoop.RunFrame();
        UIPlayerPVP hud = IBaseUI<UIPlayerPVP>.Instance;
        Assert.Equal("300/1000", hud.m_labelHP.text);
        Assert.Equal(0.3, hud.m_barHP.value, 3);
        Assert.Equal("12", hud.m_labelLv.text);
        Assert.Equal("hero", hud.m_labelName.text);
        bool[] pips = System.Array.ConvertAll(hud.m_imgRages, pip => pip.gameObject.activeSelf);
        bool[] flames = System.Array.ConvertAll(hud.m_imgRages, pip => pip.transform.GetChild(0).gameObject.activeSelf);
        // With 2300 of 3500 rage, three pips are shown and the first two have their flame lit.
        Assert.Equal(new[] { true, true, true, false, false }, pips);
        Assert.Equal(new[] { true, true, false, false, false }, flames);
        Assert.True(hud.m_photo.transform.GetChild(0).gameObject.activeSelf);

        EngineLoop.Run(5f);
        Assert.Equal(0.5, hud.m_barRage.value, 1);
        EngineLoop.Run(5.5f);
        Assert.Equal(0.3, hud.m_barRage.value, 3);
        Assert.False(hud.m_photo.transform.GetChild(0).gameObject.activeSelf);
    }
}
