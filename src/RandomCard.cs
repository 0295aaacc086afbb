/*
 * Card reveal effect run as coroutines. RandomShow cycles the image through CardSprites in 20
 * steps of 0.1 s with a tick sound, then shows the chosen card with a success sound and a light
 * effect that lasts 1.5 s. ZoomIn and ZoomOut tween the scale to 0 or 1.5 over 0.3 s and wait for
 * the tween to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomCard : MonoBehaviour
{

    public Image CardImage;
    public List<Sprite> CardSprites;
    int RandomIndex = 0;
    public GameObject LightFXPrefab;
    public IEnumerator ZoomIn()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInQuad);
        yield return new WaitForSeconds(0.3f);
    }

    public IEnumerator ZoomOut()
    {
        LeanTween.scale(gameObject, Vector3.one * 1.5f, 0.3f).setEase(LeanTweenType.easeOutQuad);
        yield return new WaitForSeconds(0.3f);
    }

    public IEnumerator RandomShow(int card)
    {
        for (int i = 0; i < 20; i++)
        {
            // RandomIndex persists between calls, so each show continues where the last one
            // stopped. With 5 sprites, for example, the 20 steps show indices 0..4 four times.
            int index = RandomIndex++ % CardSprites.Count;
            CardImage.sprite = CardSprites[index];
            SoundControler.Instance.PlaySound(SoundTypeEnum.Lottery_1);
            yield return new WaitForSeconds(0.1f);
        }

        SoundControler.Instance.PlaySound(SoundTypeEnum.Success);
        // card must be a valid index into CardSprites.
        CardImage.sprite = CardSprites[card];
        GameObject fx = Instantiate(LightFXPrefab);
        fx.transform.position = transform.position;
        yield return new WaitForSeconds(1.5f);
        // The effect is destroyed only after the 1.5 s wait, so stopping the coroutine earlier
        // leaves it in the scene.
        Destroy(fx);
    } 
}
