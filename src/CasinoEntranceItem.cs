/*
 * Drives one casino entry tile. SetData builds a sprite from the open or closed webp asset, greys
 * and locks the tile when needed, and shows an optional corner flag. The generated sprite is
 * remembered in _createdSprite. Each SetData first frees the texture of the previous one, and
 * OnDestroy does the same on teardown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// 赌场条目脚本
/// </summary>
public class CasinoEntranceItem : MonoBehaviour
{
    /// <summary>
    /// 开启动画资源
    /// </summary>
    public TextAsset OpenEntranceWebp;
    /// <summary>
    /// 关闭动画资源
    /// </summary>
    public TextAsset CloseEntranceWebp;
    /// <summary>
    /// 展示区 
    /// </summary>
    public Image DisplayImage;
    /// <summary>
    /// 锁定图标
    /// </summary>
    public Image LockImage;
    /// <summary>
    /// 锁定原因
    /// </summary>
    public Text LockText;
    /// <summary>
    /// 遮罩值
    /// </summary>
    public int Mask;
    /// <summary>
    /// 道具ID
    /// </summary>
    public int ID;

    public Image Flag;
    public List<Sprite> FlagSprite;

    /// <summary>
    /// Sprite built by the latest SetData; Dispose compares the displayed sprite against it, so it
    /// only destroys a sprite this tile created.
    /// </summary>
    private Sprite _createdSprite;

    /// <summary>
    /// 设置入口
    /// </summary>
    /// <param name="isDisplay"> 是否显示</param>
    /// <param name="isLocked">是否锁定</param>
    /// <param name="msg">锁定原因</param>
    public void SetData(bool isDisplay, bool isLocked, string msg, int flag)
    {
        // Runs while DisplayImage still shows the old sprite, because Dispose only acts on the
        // sprite currently displayed.
        Dispose();
        _createdSprite = isDisplay ? Utility.ConvertWebp2Sprite(OpenEntranceWebp, 100) : Utility.ConvertWebp2Sprite(CloseEntranceWebp, 100);
        DisplayImage.sprite = _createdSprite;
        GetComponent<Animator>().enabled = isDisplay;//如果关闭则取消动画表现
        GetComponent<Button>().enabled = isDisplay;//如果关闭则取消按钮响应
        // Grey only when the tile is both locked and displayed; a closed tile stays white and
        // shows no lock icon.
        var tempColor = isLocked && isDisplay ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
        DisplayImage.color = tempColor;
        LockImage.gameObject.SetActive(isLocked && isDisplay);
        LockText.text = msg;

        // flag is 1-based: with three sprites, flags 1 to 3 show FlagSprite[0] to [2], while 0,
        // negative values or 4 hide the flag.
        bool showFlag = flag > 0 && flag <= FlagSprite.Count;
        Flag.gameObject.SetActive(showFlag && isDisplay);
        if (showFlag && isDisplay)
        {
            Flag.sprite = FlagSprite[flag - 1];
        }
    }

    /// <summary>
    /// 消除
    /// </summary>
    private void Dispose()
    {
        try
        {
            if (DisplayImage != null && DisplayImage.sprite != null && DisplayImage.sprite == _createdSprite && DisplayImage.sprite.texture != null)
            {
                // Passing true lets DestroyImmediate remove the texture even if it counts as an
                // asset; any exception is logged, so SetData and OnDestroy carry on.
                DestroyImmediate(DisplayImage.sprite.texture, true);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    private void OnDestroy()
    {
        Dispose();
    }
}
