/*
 * Plays a start countdown. Begin shows this object, plays the PVP_Start_3, _2, _1 and _go sounds
 * one second apart, and hides the object again after four seconds. Callers run it with
 * StartCoroutine and can yield on it to wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountDown : MonoBehaviour {

    public IEnumerator Begin()
    {
        this.gameObject.SetActive(true);
        SoundControler.Instance.PlaySound(SoundTypeEnum.PVP_Start_3);
        yield return new WaitForSeconds(1.0f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.PVP_Start_2);
        yield return new WaitForSeconds(1.0f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.PVP_Start_1);
        yield return new WaitForSeconds(1.0f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.PVP_Start_go);
        yield return new WaitForSeconds(1.0f);

        this.gameObject.SetActive(false);
    }
}
