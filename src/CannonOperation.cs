/*
 * Holds the UI for one cannon's level. Setting Level also writes the value to LevelText. The two
 * buttons pass clicks to GameControler.Instance to raise or lower the level, and
 * IsOperationVisiable shows or hides both buttons together. The Increase and Decrease delegates
 * are only declared here and are not raised by this class.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 炮台操作控制
/// </summary>
public class CannonOperation : MonoBehaviour
{

    /// <summary>
    /// 炮台的等级
    /// </summary>
    public int Level
    {
        get {
            return _level;
        }
        set
        {
            _level = value;
            LevelText.text = _level.ToString();
        }
    }

    private int _level;

    /// <summary>
    /// 改变炮台等级的时候记得更新正在展示炮台的等级
    /// </summary>
    public Text LevelText;

    /// <summary>
    /// 增减炮弹的事件
    /// </summary>
    public GenericDelegate Increase;

    public GenericDelegate Decrease;

    /// <summary>
    /// 增加改变炮台等级的按钮
    /// </summary>
    public GameObject IncreaseButton;

    /// <summary>
    /// 减少改变炮台等级的按钮
    /// </summary>
    public GameObject DecreaseButton;

    /// <summary>
    /// 操作按钮的显隐性
    /// </summary>
    public bool IsOperationVisiable
    {
        get {
            // Visibility is read from the increase button alone and relies on the setter keeping
            // both buttons in step.
            return IncreaseButton.activeSelf;
        }
        set
        {
            IncreaseButton.SetActive(value);
            DecreaseButton.SetActive(value);
        }
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OnIncreaseButtonClicked()
    {
        GameControler.Instance.IncreaseCannonLevel();
    }

    public void OnDecreaseButtonClicked()
    {
        GameControler.Instance.DecreaseCannonLevel();
    }

}
