/*
 * Boss fish with a timed stay. On init it starts the boss music with a fade-in. Each frame it adds
 * up elapsed time, and once the live time is reached it plays a leave effect and despawns itself.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
public class BombBossFish : NormalFish {
    private float DuringTime;
    private const float DelayTime = 1f;
    private float LiveTime = 60f;
    protected override void InitFish()
    {
        base.InitFish();
        if (!SoundControler.Instance.IsFishingMiniGame)
        {
            StartCoroutine(onPlayBGMOneByOne());     
        }
    }

    IEnumerator onPlayBGMOneByOne()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.BombBossBGM);
        // Fades the SoundControler's AudioSource from 0 to the configured BGM volume over
        // DelayTime*2, which is 2 seconds.
        LeanTween.value(gameObject, (v) =>
        {
            SoundControler.Instance.GetComponent<AudioSource>().volume = v;
        }, 0f, Setting.BGMVolume,DelayTime*2f);//淡入效果
        yield return null;
    }

    void Update () {
        if (DuringTime < LiveTime)
        {
            DuringTime += Time.deltaTime;
        }
        else
        {
            // Resetting both counters keeps the next frames from starting the leave coroutine
            // again.
            LiveTime = 60;
            DuringTime = 0;
            StartCoroutine(OnDestoryBoss());
        }
	    CheckFishStatus();
    }
    public void SetBossFishLiveTime(long livetime)
    {
        // Integer division turns milliseconds into whole seconds, then ten seconds are added:
        // 45500 gives 45 + 10 = 55.
        LiveTime = livetime/1000 + 10;
        DuringTime = 0f;
    }

    IEnumerator OnDestoryBoss()
    {
        
        var effect = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BossLeave);
        yield return new WaitForSeconds(DelayTime);
        // Music switches back only after the leave effect has shown for a second, and the effect
        // is removed a second after that.
        DeSpwan();
        GameControler.Instance.OnPlayMusic();
        yield return new WaitForSeconds(DelayTime);
        FXFactory.Instance.DeSpwan(effect);

    }
}
