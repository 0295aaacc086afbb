/*
 * Switches between two WebpImage background layers. InitScene puts a scene on the front layer.
 * ChangeScene loads the new scene onto the back layer, then wipes the front layer's fill from 1 to
 * 0 while a wave follows the wipe edge. When the wipe ends, the wave moves on and is destroyed,
 * and the two sources swap, so the front layer shows the new scene at full fill again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneControl : MonoBehaviour
{
    public WebpImage Back;
    public WebpImage Front;
    public GameObject SeaWavePrefab;
    public const float SceneWidth = 1600;
    public const float SceneChangeAnimationTime = 2;
    public const float Offset = 230;
    public List<TextAsset> webpImageSource;
    public void InitScene(int sceneID)
    {
        // Ids past the end of the list fall back to the first source.
        if (sceneID >= webpImageSource.Count)
        {
            Front.SetWebpSource(webpImageSource[0]);
        }
        else
        {
            Front.SetWebpSource(webpImageSource[sceneID]);
        }
    }

    public float ChangeScene(int sceneID)
    {
        if (sceneID >= webpImageSource.Count)
        {
            Back.SetWebpSource(webpImageSource[0]);
        }
        else
        {
            Back.SetWebpSource(webpImageSource[sceneID]);
        }
        GameObject wave = GameObject.Instantiate(SeaWavePrefab, ConfigManager.GameConfig.InVisiablePosition, Quaternion.identity);
        LeanTween.value(gameObject, v =>
        {
            Front.GetComponent<Image>().fillAmount = v;
            // v = 1 puts the wave at x = 1600 - 800 + 230 = 1030, and v = 0 puts it at -570, the
            // point where WaveGoOn takes over.
            wave.transform.position = new Vector3(SceneWidth * v - 1600 / 2 + Offset, 0, 0);
        }, 1, 0, SceneChangeAnimationTime).onComplete = () =>
        {
            WaveGoOn(wave);
            SwithBackAndFront();
        };

        // Returns the wipe time so the caller can wait for the switch to finish.
        return SceneChangeAnimationTime;
    }

    void SwithBackAndFront()
    {
        var webp = Front.WebpSource;
        Front.SetWebpSource(Back.WebpSource);
        Back.SetWebpSource(webp);
        // Full fill hides the back layer again until the next ChangeScene.
        Front.GetComponent<Image>().fillAmount = 1;
    }

    void WaveGoOn(GameObject wave)
    {
        LeanTween.value(gameObject, v =>
        {
            // Over 1 second v rises from 0 to 0.5, moving the wave from x = -570 to -1370 before
            // it is destroyed.
            wave.transform.position = new Vector3(-570 - SceneWidth * v, 0, 0);
        }, 0, 0.5f, 1).onComplete = () =>
        {
            Destroy(wave);
        };
    }
}
