/*
 * Snaps a scrollbar-driven ScrollRect to evenly spaced panels and highlights the dot for the
 * current panel. InitScroll splits the scrollbar range into half-panel steps and starts a move to
 * the start panel. OnPointerUp picks the nearest panel stop on release. Update eases the scrollbar
 * toward that stop each frame, then sets PanlIndex, which swaps the dot sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ActivitySliderControl : MonoBehaviour {

    public Scrollbar m_Scrollbar;
    public ScrollRect m_ScrollRect;

    //目标点
    private float mTargetValue = 0f;
    //是否需要移动
    private bool mNeedMove = false;
    //单位时间移动速度
    private const float MOVE_SPEED = 1.0f;

    //平滑时间
    private const float SMOOTH_TIME = 0.1f;

    /// <summary>
    /// Velocity passed by ref to SmoothDamp; OnPointerUp resets it to 0 for each new snap.
    /// </summary>
    private float mMoveSpeed;

    int PanlCount ;

    /// <summary>
    /// Width of half a panel step in scrollbar units, 1 / (2 * (PanlCount - 1)); 0 means there is
    /// nothing to snap.
    /// </summary>
    float Avaerage ;

    /// <summary>
    /// Odd multiples of Avaerage, i.e. the midpoints between neighbouring panel stops, used as snap
    /// thresholds.
    /// </summary>
    List<int> array ;

    [HideInInspector]
    public List<Image> Dots;

    public Sprite NormalDotSprite;

    public Sprite HighDotSprite;

    int _Index;

    /// <summary>
    /// One-based panel number; setting it gives Dots[value - 1] the high sprite and every other dot
    /// the normal one.
    /// </summary>
    public int PanlIndex
    {
        set
        {
            _Index = value;

            //设置Dot
            foreach (Image dot in Dots)
            {
                dot.sprite = Dots.IndexOf(dot) == value - 1 ? HighDotSprite : NormalDotSprite;
            }
        }

        get
        {
            return _Index;
        }
    }

    void Awake()
    {
        Dots = new List<Image>();

        if (array == null)
        {
            array = new List<int>();
        }
    }

    /// <summary>
    /// With 0 or 1 panels, Avaerage stays 0 so OnPointerUp and Update never snap.
    /// </summary>
    public void InitScroll(int count, int startIndex)
    {
        if (count <= 1)
        {
            PanlCount = 0;
            Avaerage = 0;
            return;
        }

        PanlCount = count;

        // Example: 3 panels give length 4, Avaerage 0.25, thresholds {1, 3}, stops at 0, 0.5 and
        // 1.
        int length = (PanlCount - 1) * 2;

        Avaerage = 1f / (length);

        for (int i = 0; i < length; i++)
        {
            if ((i + 1) % 2 == 1)
            {
                array.Add(i + 1);
            }
        }

        JumpTargetPanl(startIndex);
    }

    void JumpTargetPanl(int targetIndex)
    {
        // Panel k sits at (k - 1) / (PanlCount - 1); panel 2 of 3 gives 0.25 * 2 * 1 = 0.5.
        mTargetValue = Avaerage * 2 * (targetIndex - 1);

        mNeedMove = true;
    }

    public void OnPointerUp()
    {
        if (Avaerage == 0)
        {
            return;
        }

        for (int i = 0; i < array.Count; i++)
        {
            // Past the last midpoint the nearest stop is the end, so snap to 1.
            if (m_Scrollbar.value > array[array.Count -1] * Avaerage)
            {
                mTargetValue = 1;
                mNeedMove = true;
                mMoveSpeed = 0;
                break;
            }
            else if (m_Scrollbar.value <= array[i] * Avaerage)
            {
                // First midpoint at or above the value marks the stop just below it; with 3
                // panels, 0.3 is past 0.25 but under 0.75, so it snaps to 0.5.
                mTargetValue = (array[i] - 1) * Avaerage;
                mNeedMove = true;
                mMoveSpeed = 0;
                break;
            }
        }
    }


    void Update()
    {
        //需要移动
        if (mNeedMove)
        {
            //到达目标点
            if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.001f)
            {
                // Within 0.001 the value is set exactly, so the index division lands on a whole
                // step: 0.5 / 0.5 + 1 gives panel 2.
                m_Scrollbar.value = mTargetValue;

                //赋值
                if (Avaerage > 0)
                    PanlIndex =(int) (m_Scrollbar.value / (Avaerage * 2)) + 1;

                mNeedMove = false;
            }
            else
            {
                m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
            }
        }
    }

}
