// The guide's step is kept across runs, so a returning player goes on where the guide stopped.
using UnityEngine;
using Xunit;

public class GuideTests
{
    [Fact]
    public void StepIsKeptAcrossRuns()
    {
        string dir = Harness.Reset();
        Assert.Equal(TALVENO_HELP_STATE.HS_RegistorEnd, TALVENOHelpManager.self.helpIndex);
        TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.H2S_PlayCG;

        EngineLoop.Reset();
        EngineSettings.PersistentDataPath = dir;
        Assert.Equal(TALVENO_HELP_STATE.H2S_PlayCG, TALVENOHelpManager.self.helpIndex);
    }
}
