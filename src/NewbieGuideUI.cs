/*
 * Places a newbie-guide callout, a pointer line with a text board, above the rest of the UI. Start
 * forces the canvas into the "TopMost" sorting layer at order 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewbieGuideUI : MonoBehaviour {

    public Transform Line;
    public Transform IntroduceBorad;
    public Text BoradText;

    void Start ()
    {
        Canvas c = GetComponent<Canvas>();
        c.overrideSorting = true;
        c.sortingLayerName = "TopMost";
        c.sortingOrder = 2;
    }
	
	void Update ()
    {
	}

    /// <summary>
    /// Hidden callouts return before the text or layout is touched.
    /// </summary>
    public void SetData(bool isDisplay, string text, bool isRight , bool isSkip = true)
    {
        Line.gameObject.SetActive(isDisplay);
        IntroduceBorad.gameObject.SetActive(isDisplay);

        if (!isDisplay) return;

        BoradText.text = text;

        // Mirrors the callout to the other side: the line is turned 180 degrees about Y and both
        // local x positions are negated. The x positions flip from their current values on each
        // call, while the rotation is set to the same value each time.
        if (isRight)
        {
            Line.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            Line.transform.localPosition = new Vector3(-Line.transform.localPosition.x, Line.transform.localPosition.y, 0);
            IntroduceBorad.transform.localPosition = new Vector3(-IntroduceBorad.transform.localPosition.x, IntroduceBorad.transform.localPosition.y, 0);
        }
    }
}
