/*
 * One island's view in the carousel: it locks or unlocks the island, plays a two-step notice
 * animation, and slides itself when the parent IslandControler raises SeleteIsland. Move reads the
 * island's current x to decide whether it leaves the centre, wraps round the far side or enters
 * the centre. That position is the only state kept between moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IslandItems : MonoBehaviour
{

    public Text LimitText;
    public Image Line;
    public GameObject NoticeBroad;
    public readonly Color NormalColor = new Color(1, 1, 1, 1);
    public readonly Color GrayColor = new Color(0.2f, 0.17f, 0.17f, 0.71f);
    public GenericDelegate<bool> SeleteIsland;
    public Material DefaulyGary;
    public Image islandImage;
    public Image ButtomImage;
    public GameObject Effect;
    // Use this for initialization
    void Start()
    {
        // Subscribes to the parent's event, so each island must be a direct child of the
        // IslandControler object.
        transform.parent.GetComponent<IslandControler>().SeleteIsland += Move;
    }
    public void SetIslandState(bool isActive)
    {
        Debug.Log(isActive);
        // A locked island gets the DefaulyGary material and its button is disabled; an unlocked
        // one returns to the default material.
        ButtomImage.material = isActive ? null : DefaulyGary;
        islandImage.gameObject.GetComponent<Button>().enabled = isActive;
        if (Effect!=null)
        {
            Effect.SetActive(isActive);
        }
    }
    public void SetData()
    {
        StartCoroutine(OnDisplayNoticeAnimation());
    }
    public void Move(bool isright)
    {
        if (isright)
        {
            // x is truncated to an int and must be exactly 170, 1200 or -1200. A position between
            // these, such as one reached mid-tween, matches no case and the island stays put.
            // Moving right, the centre island slides to 1200 and hides its notice, and the 1200
            // island jumps to -1200 without animation. The -1200 island slides to the centre and
            // then plays its notice.
            switch ((int)transform.localPosition.x)
            {
                //center
                case 170:
                    {
                        LeanTween.moveLocalX(this.gameObject, 1200, .5f);
                        Reset();
                        return;
                    }
                //right
                case 1200:
                    {
                        transform.localPosition = new Vector3(-1200, 0, 0);
                        Reset();
                        return;
                    }
                //left
                case -1200:
                    {
                        LeanTween.moveLocalX(this.gameObject, 170, .5f).onComplete = () =>
                        {
                            StartCoroutine(OnDisplayNoticeAnimation());

                        };
                        return;
                    }
            }
        }
        else
        {
            // Mirror of the right-hand case: the centre island slides to -1200, the 1200 island
            // slides in, and the -1200 island jumps to 1200.
            switch ((int)transform.localPosition.x)
            {//center
                case 170:
                    {
                        LeanTween.moveLocalX(this.gameObject, -1200, .5f);
                        Reset();
                        return;
                    }
                //right
                case 1200:
                    {
                        LeanTween.moveLocalX(this.gameObject, 170, .5f).onComplete = () =>
                        {
                            StartCoroutine(OnDisplayNoticeAnimation());
                        };
                        return;
                    }
                //left
                case -1200:
                    {
                        transform.localPosition = new Vector3(1200, 0, 0);
                        Reset();
                        return;
                    }
            }
        }
    }
    public void OnStartAnimation()
    {
        StartCoroutine(OnDisplayNoticeAnimation());
    }
    public System.Collections.IEnumerator OnDisplayNoticeAnimation()
    {       
        if (Line != null)
            LeanTween.value(this.gameObject, (float v) => Line.fillAmount = v, 0, 1, .1f);
        // The board opens only after the line's 0.1-second fill has finished.
        yield return new WaitForSeconds(.1f);
        LeanTween.value(this.gameObject, (float v) => NoticeBroad.transform.localScale = new Vector3(1, v, 1), 0, 1, .1f);
    }
    /// <summary>
    /// Puts the line and board back to their hidden start values so the next notice animation plays
    /// from zero.
    /// </summary>
    public void Reset()
    {
        this.Line.fillAmount = 0;
        NoticeBroad.transform.localScale = new Vector3(1, 0, 1);
    }
}
