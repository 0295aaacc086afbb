/*
 * Places the child slides side by side, PageWidth apart, shifted so the slide at _index sits at
 * local x 0. Init places them at once, while later jumps slide them there with a LeanTween over
 * MoveTime. The handler is told the new index after each placement.
 */
using System;
using UnityEngine;

/// <summary>
/// Horizontal pager over its child slides: one slide shows at a time, moved left/right with a slide
/// animation.
/// </summary>
public class SilderPanel : MonoBehaviour
{
    public float PageWidth = 800f;
    public float MoveTime = 0.3f;

    /// <summary>
    /// Told the new index whenever the shown slide changes.
    /// </summary>
    public Action<int> IndexChangedHandler;

    private int _index;

    public void Init(int index)
    {
        // With 5 children, Init(7) gives 4; with no children the index stays 0.
        _index = Mathf.Clamp(index, 0, Mathf.Max(0, transform.childCount - 1));
        Layout(false);
        if (IndexChangedHandler != null)
            IndexChangedHandler(_index);
    }

    public void GoLeft()
    {
        Jump2IndexWithAnimation(_index - 1);
    }

    public void GoRight()
    {
        Jump2IndexWithAnimation(_index + 1);
    }

    public void Jump2IndexWithAnimation(int index)
    {
        // An out-of-range or unchanged index does nothing, so GoLeft on the first slide is
        // ignored.
        if (index < 0 || index >= transform.childCount || index == _index)
            return;
        _index = index;
        Layout(true);
        if (IndexChangedHandler != null)
            IndexChangedHandler(_index);
    }

    private void Layout(bool animate)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject slide = transform.GetChild(i).gameObject;
            // With _index 2 and PageWidth 800, child 0 goes to -1600 and child 3 to 800.
            float x = (i - _index) * PageWidth;
            // Stops an earlier tween that would otherwise keep moving the slide to its old target.
            LeanTween.cancel(slide);
            if (animate)
            {
                LeanTween.moveLocalX(slide, x, MoveTime).setEase(LeanTweenType.easeOutQuad);
            }
            else
            {
                Vector3 position = slide.transform.localPosition;
                slide.transform.localPosition = new Vector3(x, position.y, position.z);
            }
        }
    }
}
