// Job 17's own pieces: the guide's step kept across runs, the guide character, arrows, the CG and the scripted trial answers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    static int Received()
    {
        lock (ServerFixture.Server.Received)
            return ServerFixture.Server.Received.Count;
    }

    [Fact]
    public void StepIsKeptAcrossRunsAndSplitsTheTwoParts()
    {
        string dir = Harness.Reset();
        TALVENOHelpManager help = TALVENOHelpManager.self;
        Assert.Equal(TALVENO_HELP_STATE.HS_RegistorEnd, help.helpIndex);
        Assert.True(help.needShowHelp());
        Assert.False(help.needShowHelp2());

        help.helpIndex = TALVENO_HELP_STATE.H2S_PlayCG;
        Assert.False(help.needShowHelp());
        Assert.True(help.needShowHelp2());
        help.helpIndex = TALVENO_HELP_STATE.H2S_STATE_END;

        EngineLoop.Reset();
        EngineSettings.PersistentDataPath = dir;
        Assert.Equal(TALVENO_HELP_STATE.H2S_STATE_END, TALVENOHelpManager.self.helpIndex);
        Assert.False(TALVENOHelpManager.self.needShowHelp());
        Assert.False(TALVENOHelpManager.self.needShowHelp2());
    }

    [Fact]
    public void CharacterShowsItsMessageAndReportsATapOnce()
    {
        Harness.Reset();
        int hidden = 0;
        TALVENOHelpWoman woman = TALVENOHelpWoman.self;
        woman.message = "Well done!";
        woman.myHelpDidHidden += () => hidden++;
        woman.showTextWithAnimation(true, 1.0f);
        Harness.Tap("TALVENOHelpWoman", "OnClick");
        Assert.Equal(0, hidden);

        Harness.Seconds(1.5f);
        Assert.Equal("Well done!", GameObject.Find("TALVENOHelpWoman/Panel/lab_Message").GetComponent<MDSQYText>().text);
        Harness.Tap("TALVENOHelpWoman", "OnClick");
        Harness.Tap("TALVENOHelpWoman", "OnClick");
        Assert.Equal(1, hidden);
        Assert.Null(GameObject.Find("TALVENOHelpWoman/Panel"));

        TALVENOHelpWoman.ReleaseHelpWoman();
        Harness.Frames(1);
        Assert.Null(GameObject.Find("TALVENOHelpWoman"));
        Assert.NotSame(woman, TALVENOHelpWoman.self);
    }

    [Fact]
    public void ArrowGoesOnTheTargetAndBanToolComesAndGoes()
    {
        Harness.Reset();
        GameObject target = new GameObject("GT_FightWin");
        Assert.False(BanHelpTool.HasInstance);
        TALVENOHelpManager.self.showTargetWithKey(GUIDE_TARGET.GT_FightWin, true, 1.0f);
        Harness.Seconds(0.5f);
        Assert.Null(GameObject.Find("HelpArrow"));

        Harness.Seconds(1.0f);
        Assert.Same(target.transform, GameObject.Find("HelpArrow").transform.parent);
        Assert.True(BanHelpTool.HasInstance);
        BanHelpTool.Instance.Destroy();
        Assert.False(BanHelpTool.HasInstance);
    }

    [Fact]
    public void MovieFinishesAfterItsSecondsWithItsObject()
    {
        Harness.Reset();
        object finished = null;
        TALVENOPlayCG cg = TALVENOPlayCG.CreatePlayCG("Kan.ogg");
        cg.myMovieFinish += o => finished = o;
        Assert.Equal("Kan.ogg", cg.GetComponentsInChildren<MDSQYText>(true).Single().text);
        Harness.Seconds(4f);
        Assert.Null(finished);
        Harness.Seconds(2f);
        Assert.Same(cg.gameObject, finished);
    }

    [Fact]
    public void TrialBattlesAndRewardsAnswerWithoutTheServer()
    {
        Harness.Reset();
        onApplicationLaunched.playerController = new PlayerController();
        int before = Received();
        List<Player> helpers;
        Assert.True(UserGuide.getInstance().getAssistantList(out helpers));
        Assert.NotNull(helpers.Single().assisPet);
        for (int n = 1; n <= 3; n++)
        {
            Assert.Equal(1, Assert.IsType<BattleResponse>(UserGuide.getInstance().HeroTrial(n)).status);
            Request req = RequestFactory.instanceHttpRequest(RequestType.COMPLETE_DUNGEONS, null);
            WinBattleReponse win = Assert.IsType<WinBattleReponse>(UserGuide.getInstance().championsReward(n, req));
            Assert.Same(req, win.request);
            Assert.True(win.data[0].exp > 0);
        }
        Assert.Equal(before, Received());
    }
}
