/*
 * Tab button that shows whether it is selected by swapping two sprite pairs: the background on its
 * own Image and the label on TextImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombGoldTabItem : MonoBehaviour
{
    public Image TextImage;
    public Sprite SeletedBG;
    public Sprite UnSeletedBG;
    public Sprite SeletedText;
    public Sprite UnSeletedText;
    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    /// <summary>
    /// true applies the Seleted sprites, false the UnSeleted ones.
    /// </summary>
    public void OnChangeItemState(bool seleted)
    {
        if (seleted)
        {
            transform.GetComponent<Image>().sprite = SeletedBG;
            TextImage.sprite = SeletedText;
        }
        else
        {
            transform.GetComponent<Image>().sprite = UnSeletedBG;
            TextImage.sprite = UnSeletedText;
        }

    }
}
