/*
 * Shows a score as a row of digit sprites that pops in, stays, fades out and destroys itself after
 * about two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Score : MonoBehaviour
{
    public enum ScoreType
    {
        Gold,
        Silver,
        /// <summary>
        /// Me aliases Gold, and Other and SmallGold alias Silver, so every non-Gold value picks the
        /// silver sprites.
        /// </summary>
        Me = Gold, Other = Silver, SmallGold = Silver
    }

    //0.5f is scale up,er down animation times
    private const float ScaleAniTime = 0.5f;
    //1f is stay time 
    private const float StayTime = 1f;

    private const float FadeOutTime = 0.5f;

    public List<Sprite> GoldNumberSprites;

    public List<Sprite> SilverNumberSprites;

    private float FontSize = 26f;

    private List<SpriteRenderer> renders = new List<SpriteRenderer>();

    public void ShowNumber(ScoreType type, int score)
    {
        LayoutNumber(type, score);
        StartCoroutine(ApplyAnimation());
    }

    /// <summary>
    /// Creates one sprite per digit plus a leading glyph from index 10, so each sprite list needs
    /// 11 entries. A negative score throws on its minus sign.
    /// </summary>
    private void LayoutNumber(ScoreType type, int score)
    {
        String s = score.ToString();

        for (int i = -1; i < s.Length; i++)
        {
            GameObject fObj = new GameObject();
            SpriteRenderer fRenderer = fObj.AddComponent<SpriteRenderer>();
            fRenderer.sortingLayerName = "UI";
            fRenderer.sortingOrder = ConfigManager.GameConfig.ScoreSortOrder;
            if ( i == -1)
            {
                fRenderer.sprite = type == ScoreType.Gold ? GoldNumberSprites[10] : SilverNumberSprites[10];
            }
            else
            {
                int n = Convert.ToInt32(s.Substring(i, 1));
                fRenderer.sprite = type == ScoreType.Gold ? GoldNumberSprites[n] : SilverNumberSprites[n];
            }
            fObj.transform.SetParent(this.transform, false);

            // Centres the row: for 25, the three glyphs sit at -26, 0 and 26.
            float x = FontSize / 2f + (i + 1) * (FontSize) - (s.Length + 1) * FontSize / 2f;
            fObj.transform.localPosition = new Vector3(x, 0, transform.position.z);
            this.renders.Add(fRenderer);
        }
    }

    /// <summary>
    /// Scales from 0.4 to 0.75 over 0.5 seconds and then waits 1.5 seconds. It then fades all
    /// digits from white alpha 1 to 0 over 0.5 seconds and destroys the object.
    /// </summary>
    private IEnumerator ApplyAnimation()
    {
        LeanTween.value(gameObject, delegate( float v ) {
            transform.localScale = new Vector3(v,v,v );
        }, 0.4f, 0.75f, Score.ScaleAniTime).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(ScaleAniTime);
        yield return new WaitForSeconds(StayTime);

        LeanTween.value(gameObject, delegate( float v ) {
            foreach (SpriteRenderer render in this.renders)
            {
                render.color = new Color(1f, 1f, 1f, v);
            }
        }, 1f, 0f, Score.FadeOutTime);

        yield return new WaitForSeconds(FadeOutTime);
        Destroy(gameObject);
    }
}
