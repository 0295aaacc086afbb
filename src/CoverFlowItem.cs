/*
 * Gives a single image item a carousel pose. Setting CoverFlowType snaps it to the left, center or
 * right resting position, scale and tint. SetProgress then moves it by a fraction between 0 and 1
 * toward the next pose for a left or right move. SetProgress stores the value and dispatches on
 * the current type, which it does not change.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CoverFlowItem : MonoBehaviour
{

    

    public enum CoverFlowTypeEnum
    {
        Left=0,
        Center,
        Right
    }

    /// <summary>
    /// Fraction of the current move, set only through SetProgress.
    /// </summary>
    private float _Progress;

    public float Progress
    {
        get { return _Progress; }
    }

    /// <summary>
    /// 设置当前滑动出来的距离
    /// 替代事件
    /// </summary>
    /// <param name="value"></param>
    public void SetProgress(float value,bool isGoLeft)
    {
        _Progress = value;

        switch(CoverFlowType)
        {
            case CoverFlowTypeEnum.Left:
                ProcessLeft(isGoLeft);
                break;
            case CoverFlowTypeEnum.Center:
                ProcessCenter(isGoLeft);
                break;
            case CoverFlowTypeEnum.Right:
                ProcessRight(isGoLeft);
                break;
        }
    }

    /// <summary>
    /// 每个Image的类型
    /// 左 中 右 3种类型
    /// </summary>
    public CoverFlowTypeEnum _CoverFlowType;

    /// <summary>
    /// The public field and this property share storage; assigning through the property also snaps
    /// the transform and Image tint, while writing the field directly does not.
    /// </summary>
    public CoverFlowTypeEnum CoverFlowType
    {
        get { return _CoverFlowType; }
        set
        {
            _CoverFlowType = value;
            switch (value)
            {
                case CoverFlowTypeEnum.Left:
                    transform.localPosition = new Vector3(-340, 0, 0);
                    GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
                    transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    break;
                case CoverFlowTypeEnum.Center:
                    transform.localPosition = new Vector3(0, 0, 0);
                    GetComponent<Image>().color = new Color(1f, 1f, 1f);
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case CoverFlowTypeEnum.Right:
                    transform.localPosition = new Vector3(340, 0, 0);
                    GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
                    transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    break;
            }
        }
    }

    private void ProcessLeft(bool goLeft = true)
    {
        if (goLeft)
        {
            // Leaving the left slot: for progress in (0, 0.5), x moves from -340 toward -440 and
            // scale shrinks from 1, e.g. 0.25 gives x -365 and scale 0.5; exactly 0 or 0.5 leaves
            // the pose unchanged.
            if (_Progress < 0.5f && _Progress > 0)	//OK
            {
                float x = Mathf.Lerp(-340, -440, Mathf.Clamp(Progress, 0f, 0.5f));
                float scale = Mathf.Lerp(1, 0, Mathf.Clamp(Progress, 0f, 0.5f) * 2f);
                transform.localPosition = new Vector3(x, 0f, 0f);
                transform.localScale = new Vector3(scale, scale, scale);
            }
            // Past halfway it jumps to the right slot and grows from 0 to 0.8, e.g. 0.75 maps to t
            // 0.5 and scale 0.4.
            if (_Progress > 0.5f)  //OK
            {
                transform.localPosition = new Vector3(340f, 0f, 0f);

                float scale = Mathf.Lerp(0f, 0.8f, ((Mathf.Clamp(Progress, 0.5f, 1f) - 0.5f) * 2));
                transform.localScale = new Vector3(scale, scale, scale);
            }

            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            // Going right, slides from -340 to center, scales 0.8 to 1 in x and y with z fixed at
            // 1, and brightens from 0.5 grey to white.
            float x = Mathf.Lerp(-340f, 0, _Progress);
            transform.localPosition = new Vector3(x, 0, 0); //OK

            float scale = Mathf.Lerp(0.8f, 1f, _Progress);
            transform.localScale = new Vector3(scale, scale, 1f); //OK

            GetComponent<Image>().color = Color.Lerp(new Color(0.5f, 0.5f, 0.5f), new Color(1f, 1f, 1f), Progress); //OK 
        }
    }

    private void ProcessCenter(bool goLeft)
    {
        // The center item shrinks and dims the same way in both directions; only the sign of the
        // target x differs.
        if (goLeft)
        {
            float x = Mathf.Lerp(0f, -340f, _Progress);
            transform.localPosition = new Vector3(x, 0f, 0f);

            float scale = Mathf.Lerp(1f, 0.8f, _Progress);
            transform.localScale = new Vector3(scale, scale, 1);

            GetComponent<Image>().color = Color.Lerp(new Color(1f, 1f, 1f), new Color(0.5f, 0.5f, 0.5f), Progress); //OK
        }
        else
        {
            float x = Mathf.Lerp(0f, 340f, _Progress);
            transform.localPosition = new Vector3(x, 0f, 0f);

            float scale = Mathf.Lerp(1f, 0.8f, _Progress);
            transform.localScale = new Vector3(scale, scale, 1);

            GetComponent<Image>().color = Color.Lerp(new Color(1f, 1f, 1f), new Color(0.5f, 0.5f, 0.5f), Progress); //OK
        }
    }

    private void ProcessRight(bool goLeft)
    {
        if (goLeft)
        {
            // Mirror of the left item: going left, it moves from 340 to center and brightens.
            float x = Mathf.Lerp(340f, 0f, Progress);

            transform.localPosition = new Vector3(x, 0, 0);
            float scale = Mathf.Lerp(0.8f, 1f, Progress);

            transform.localScale = new Vector3(scale, scale, 1);

            GetComponent<Image>().color = Color.Lerp(new Color(0.5f, 0.5f, 0.5f), new Color(1f, 1f, 1f), Progress);

        }
        else
        {
            // Going right it mirrors ProcessLeft: it shrinks toward 440 before halfway, then
            // reappears at -340 and grows to 0.8.
            if (Progress < 0.5f && Progress > 0)	//OK
            {
                float x = Mathf.Lerp(340, 440, Mathf.Clamp(Progress, 0f, 0.5f));
                float scale = Mathf.Lerp(1, 0, Mathf.Clamp(Progress, 0f, 0.5f) * 2f);
                transform.localPosition = new Vector3(x, 0f, 0f);
                transform.localScale = new Vector3(scale, scale, scale);
            }
            if (Progress > 0.5f)  //OK
            {
                transform.localPosition = new Vector3(-340f, 0f, 0f);

                float scale = Mathf.Lerp(0f, 0.8f, ((Mathf.Clamp(Progress, 0.5f, 1f) - 0.5f) * 2));
                transform.localScale = new Vector3(scale, scale, scale);
            }

            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }
}
