/*
 * Checks SoundManager's stage effects, looped effect channels and the music and effect switches by
 * inspecting the AudioSource components on the manager's object. A stage effect is chosen from
 * InGameManager.CurStage together with an enum value, so the same value can name different clips
 * in different stages.
 */
using System.Collections.Generic;
using System.Linq;
using COMMON;
using UnityEngine;
using Xunit;

public class SoundTests
{
    private static List<AudioSource> Sources()
    {
        // Collects all AudioSource components on the manager's object, so the tests can see which
        // clips are playing and which sources loop.
        return SoundManager.GetInstance().GetComponents<AudioSource>().ToList();
    }

    [Fact]
    public void StageSoundIsTheCurrentStagesEntry()
    {
        TestHelpers.Reset();

        InGameManager.CurStage = 13;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_e01);
        int t_Channel = SoundManager.GetInstance().Get_SE_Index();
        Assert.Equal("snd_e01", Sources().Single(s => s.isPlaying).clip.name);

        // Value 0 is stage 13's s46_02 but stage 2's e01.
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(t_Channel);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s46_02);
        Assert.Equal("snd_s46_02", Sources().Single(s => s.isPlaying).clip.name);
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(SoundManager.GetInstance().Get_SE_Index());

        // Playing the same value with stage 2 as the current stage gives snd_e01, so the lookup
        // follows CurStage and not the enum name.
        InGameManager.CurStage = 2;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S13_snd_s46_02);
        Assert.Equal("snd_e01", Sources().Single(s => s.isPlaying).clip.name);
    }

    [Fact]
    public void LoopStopsOnItsChannelAndStoppingAgainDoesNothing()
    {
        TestHelpers.Reset();
        InGameManager.CurStage = 58;

        // The loop's channel is recorded with Set_LoopIndex. A one-shot played afterwards does not
        // change the recorded channel.
        int t_Channel = SoundManager.GetInstance().Play_Stage_SE_Loop(eSE_InGame.eSE_S58_snd_s65_06);
        SoundManager.GetInstance().Set_LoopIndex(t_Channel);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S58_snd_e03);
        Assert.Equal(t_Channel, SoundManager.GetInstance().Get_LoopIndex());
        AudioSource t_Loop = Sources().Single(s => s.isPlaying && s.loop);
        Assert.Equal("snd_s65_06", t_Loop.clip.name);

        // Stopping the loop's channel stops only the loop, and the one-shot keeps playing.
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(SoundManager.GetInstance().Get_LoopIndex());
        Assert.False(t_Loop.isPlaying);
        Assert.Single(Sources(), s => s.isPlaying);

        // An already-stopped channel and the out-of-range indices -1 and 100 are ignored without
        // error.
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(t_Channel);
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(-1);
        SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(100);
        Assert.Single(Sources(), s => s.isPlaying);
    }

    [Fact]
    public void SwitchesSilenceAndSurviveReload()
    {
        TestHelpers.Reset();
        // Entering the chapter state starts looped music once a frame has run.
        AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eChapter);
        TestHelpers.Run(0.1f);
        Assert.True(SoundManager.GetInstance().IsBGM());
        Assert.True(SoundManager.GetInstance().IsEffect());
        AudioSource t_Music = Sources().Single(s => s.isPlaying && s.loop);

        SoundManager.GetInstance().BGM_Active(false);
        Assert.False(t_Music.isPlaying);

        SoundManager.GetInstance().Effect_Active(false);
        // With effects off, a button effect adds no entry to any source's Played list.
        int t_Played = Sources().Sum(s => s.Played.Count);
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        Assert.Equal(t_Played, Sources().Sum(s => s.Played.Count));

        // A new SoundManager reads both switches back.
        Object.Destroy(SoundManager.GetInstance().gameObject);
        // A frame lets the replacement manager start and read the saved switches.
        TestHelpers.Run(0.1f);
        Assert.False(SoundManager.GetInstance().IsBGM());
        Assert.False(SoundManager.GetInstance().IsEffect());
        TestHelpers.Run(0.1f);
        Assert.DoesNotContain(Sources(), s => s.isPlaying);

        // Turning BGM back on starts the looped music again.
        SoundManager.GetInstance().BGM_Active(true);
        Assert.Contains(Sources(), s => s.isPlaying && s.loop);
    }
}
