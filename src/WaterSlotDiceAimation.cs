/*
 * Shows a two-dice result. The faces are set at once; after 3.1 seconds the total and its small,
 * tie or big label appear, and then the completion handler is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaterSlotDiceAimation : MonoBehaviour
{
	public List<Sprite> DiceSprites;                // 骰子正面
	public List<Image> ResultDiceFaces;             // 骰子结果图片组件
	public Text ResultNumberText;                   // 结果总点数显示文本
	public Text ResultBigOrSmallText;               // 大小文本
    public GenericDelegate AnimationCompletedHandler;   // 动画执行完毕回调

    /// <summary>
    /// 刷新骰子显示
    /// </summary>
    public void Refresh(List<int> dices)
	{
        SoundControler.Instance.PlaySound(SoundTypeEnum.ShakeDice);
		ResultNumberText.text = string.Empty;
		ResultBigOrSmallText.text = string.Empty;
        int number = 0;
		for (int i = 0; i < 2; i++)
        {
            // Each die value is used directly as an index into DiceSprites, so the list needs an
            // entry at every value that can occur, e.g. index 6 for a six.
            ResultDiceFaces[i].sprite = DiceSprites[dices[i]];
            number += dices[i];
        }
        LeanTween.delayedCall(gameObject, 3.1f, delegate () {
            ResultNumberText.text = number.ToString();
            if (number >= 2 && number <= 6)
            {
                ResultBigOrSmallText.text = "小";
            }
            else if(number == 7)
            {
                ResultBigOrSmallText.text = "和";
            }
            else
            {
                ResultBigOrSmallText.text = "大";
            }
            if (AnimationCompletedHandler != null)
                AnimationCompletedHandler();
        });
    }
}
