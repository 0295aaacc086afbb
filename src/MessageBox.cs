/*
 * Builds and runs a modal message box from a prefab. ShowDialog instantiates the prefab and calls
 * Show, which applies a StyleEnum layout, keeps the callback and animates the BlackImage backdrop
 * in. Each button click plays a sound, passes true for OK or false for cancel to the callback, and
 * then destroys the box, so one box answers once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用对话框
/// </summary>
public class MessageBox : MonoBehaviour
{
    /// <summary>
    /// The Style setter indexes this list at 1 through 8, so it needs at least nine textures.
    /// </summary>
    public List<Texture2D> ButtonTexts;
    public UnityEngine.UI.RawImage OKImage;
    public UnityEngine.UI.RawImage CancelImage;
    public UnityEngine.UI.Text MessageText;
    public Transform OkButton;
    public Transform CancelButton;
    /// <summary>
    /// Local positions for the two-button layout, with OK on the left and cancel on the right, and
    /// for a centred single OK button.
    /// </summary>
    private static readonly Vector3 LeftOKButtonPos = new Vector3(-140f, -60f, 0);
    private static readonly Vector3 RightCancelButtonPos = new Vector3(140f, -60f, 0);
    private static readonly Vector3 CenterOKButtonPos = new Vector3(0f, -60f, 0);

    public UnityEngine.UI.Image BlackImage;
    private GenericDelegate<bool> _handler;

    public enum ButtonStlye
    {
        OK,
        CANCLE,
        RECONNECT,
        BACKLOGIN,
        GOUP,
        CONTINUE,
        GOSHOP,
        GOCHECK,
        DELAYGO
    }


    public enum StyleEnum
    {
        OKCancel,
        OK,
        DeleteOrGet,
        ReconnectOrReturn,
        Update,
        UpdateOrGoOnGame,
        CancelOrImmediatelyPay,
        AddictionOrCancel
    }

    private StyleEnum _style;
    /// <summary>
    /// Places and shows the buttons and swaps their label textures per style, then resizes both
    /// images to their textures. ReconnectOrReturn changes only textures and keeps whatever
    /// positions and visibility the buttons already have. OK, OKCancel and DeleteOrGet keep the
    /// current textures.
    /// </summary>
    private StyleEnum Style
    {
        set
        {
            _style = value;
            if (_style == StyleEnum.OKCancel)
            {
                OkButton.localPosition = LeftOKButtonPos;
                OkButton.gameObject.SetActive(true);
                CancelButton.localPosition = RightCancelButtonPos;
                CancelButton.gameObject.SetActive(true);
            }
            else if (_style == StyleEnum.OK)
            {
                OkButton.localPosition = CenterOKButtonPos;
                OkButton.gameObject.SetActive(true);
                CancelButton.gameObject.SetActive(false);
            }
            else if (_style == StyleEnum.DeleteOrGet)//删除或打开
            {
                OkButton.localPosition = LeftOKButtonPos;
                OkButton.gameObject.SetActive(true);
                CancelButton.localPosition = RightCancelButtonPos;
                CancelButton.gameObject.SetActive(true);
            }
            else if (_style == StyleEnum.ReconnectOrReturn)//重连或返回登陆
            {
                OKImage.texture = ButtonTexts[2];
                CancelImage.texture = ButtonTexts[3];
            }
            else if (_style == StyleEnum.Update)//必须升级
            {
                OkButton.localPosition = CenterOKButtonPos;
                OkButton.gameObject.SetActive(true);
                CancelButton.gameObject.SetActive(false);
                OKImage.texture = ButtonTexts[4];
            }
            else if (_style == StyleEnum.UpdateOrGoOnGame)//升级或继续游戏
            {
                OkButton.localPosition = LeftOKButtonPos;
                OkButton.gameObject.SetActive(true);
                CancelButton.localPosition = RightCancelButtonPos;
                CancelButton.gameObject.SetActive(true);
                OKImage.texture = ButtonTexts[4];
                CancelImage.texture = ButtonTexts[5];
            }
            else if(_style==StyleEnum.CancelOrImmediatelyPay)
            {
                OkButton.localPosition = LeftOKButtonPos;
                OkButton.gameObject.SetActive(true);
                CancelButton.localPosition = RightCancelButtonPos;
                CancelButton.gameObject.SetActive(true);
                OKImage.texture = ButtonTexts[6];
                CancelImage.texture = ButtonTexts[1];
            }
            else if (_style == StyleEnum.AddictionOrCancel)
            {
                OkButton.localPosition = LeftOKButtonPos;
                OkButton.gameObject.SetActive(true);
                CancelButton.localPosition = RightCancelButtonPos;
                CancelButton.gameObject.SetActive(true);
                OKImage.texture = ButtonTexts[7];
                CancelImage.texture = ButtonTexts[8];
            }
            this.OKImage.SetNativeSize();
            this.CancelImage.SetNativeSize();
        }
        get
        {
            return _style;
        }
    }

    /// <summary>
    /// Binds the box's Canvas to the main camera and starts the box at 0.8 scale.
    /// </summary>
    void Awake()
    {
        GetComponent<Canvas>().worldCamera = UnityEngine.Camera.main;
        this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    /// <summary>
    /// Applies the style before the text and callback. The backdrop scales from 0.8 to 1 in 0.2
    /// seconds and its alpha rises from 0 to 0.8 in 0.4 seconds, keeping the starting RGB. Unlike
    /// the dialog animation components, this fade runs whatever the current alpha is.
    /// </summary>
    public void Show(string text, StyleEnum style, GenericDelegate<bool> handler)
    {
        this.Style = style;
        _handler = handler;
        this.MessageText.text = text;
        if (BlackImage != null)
        {
            LeanTween.scale(BlackImage.gameObject, new Vector3(1, 1, 1), 0.2f).setFrom(new Vector3(0.8f, 0.8f, 1)).setEase(LeanTweenType.easeOutBack);
            Color backcolor = BlackImage.GetComponent<UnityEngine.UI.Image>().color;
            LeanTween.value(BlackImage.gameObject, delegate (float v)
            {
                BlackImage.GetComponent<UnityEngine.UI.Image>().color = new Color(backcolor.r, backcolor.g, backcolor.b, v);
            }, 0f, 0.8f, 0.4f);
            BlackImage.GetComponent<GUIRayIgnore>().Isignore = false;
        }
    }

    /// <summary>
    /// With the defaults, the box shows a single centred OK button and has no callback.
    /// </summary>
    public static void ShowDialog(string text, StyleEnum style = StyleEnum.OK, GenericDelegate<bool> handler = null)
    {
        GameObject box = Instantiate(ResourcesManager.MessageBoxPrefab, Vector3.zero,Quaternion.identity) as GameObject;
        box.GetComponent<MessageBox>().Show(text, style, handler);
    }

    /// <summary>
    /// The callback runs before Destroy, so it can still read this box; with a null callback the
    /// click just closes the box.
    /// </summary>
    public void OnOKButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        if (_handler != null)
            _handler(true);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public void OnCalcelButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        if (_handler != null)
            _handler(false);
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
