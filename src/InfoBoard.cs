/*
 * Shows one player's seat panel: avatar, VIP badge, and counters for gold, diamonds, bomb bullets,
 * and grand PVP score and bullets. SetData fills it, setting IsMe before AvatarID so the avatar
 * setter sees the right owner. Each counter setter clamps negative input to 0 and writes its text,
 * and flags on GameControler.Instance decide which writes apply; in grand PVP, the gold and
 * diamond texts of other players show score and bullet count instead. A rise in gold or grand
 * score flashes a "+N" text, which Update clears after about two seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InfoBoard : MonoBehaviour
{
    public CannonLayoutEnum Layout;
    public UnityEngine.UI.Image AvatarImage;
    public UnityEngine.UI.Image FrameImage;
    public UnityEngine.UI.Text GoldText;
    public UnityEngine.UI.Text DiamondText;
    public UnityEngine.UI.Text BombBulletText;
    public Transform GoldIcon;
    public Transform DiamonIcon;
    public Transform BombBulletIcon;
    public UnityEngine.UI.Text IncreaseNumText;
    public Transform PopupPosition;

    //vip
    public GameObject VIPObject;
    public UnityEngine.UI.Text VIPText;

    private GameObject ScorePrefab;

    private long _goldNumber;
    public Image DiamonBulletIcon;
    public Sprite DiamonSprite;
    public Image TopIconImage;
    public Image BottomIconImage;
    public Sprite GoldIconSprite;
    public Sprite DiamondIconSprite;
    public Sprite ScoreIconSprite;
    public Sprite BulletIconSprite;
    public GrandCompetitiveProgress GrandProgress;

    public List<Sprite> Bombs;
    public GameChatBoard ChatPanl;

    public void SetData(string avatar,int vip,bool isMe)
    {
        this.gameObject.SetActive(true);
        this.IsMe = isMe;
        this.AvatarID = avatar;
        this.VIP = vip;
    }

    /// <summary>
    /// Writes are ignored for other players in grand PVP, where GoldText belongs to GrandScore. A
    /// rise from a non-zero value shows the gain, so 100 then 250 shows "+150"; the first value set
    /// from 0 shows nothing.
    /// </summary>
    public long GoldNumber
    {
        get 
        {
            return _goldNumber;
        }
        set 
        {
            if (GameControler.Instance.IsGrandPVP && !_isMe)
            {
                return;
            }
            if (value < 0)
            {
                _goldNumber = 0;
            }
            else 
            {
                if (_goldNumber != 0 && value > _goldNumber)
                {
                    this.IncreaseNumText.text = "+" + (value - _goldNumber);
                    IncreaseNumShowTime = 2f;
                }
                _goldNumber = value;
            }
            this.GoldText.text = _goldNumber.ToString();
        }
    }

    /// <summary>
    /// Writes the same backing field and text as GoldNumber, but without the grand PVP guard or the
    /// gain popup.
    /// </summary>
    public long BombGoldNumber
    {
        get
        {
            return _goldNumber;
        }
        set
        {
            if (value < 0)
            {
                _goldNumber = 0;
            }
            else
            {
                _goldNumber = value;
            }
            this.GoldText.text = _goldNumber.ToString();
        }
    }

    private long _bombbulletNumber;
    public long BombBulletNumber
    {
        get
        {
            return _bombbulletNumber;
        }
        // Writes are ignored outside bomb mode, that is, while IsBombPark is false.
        set
        {
            if (!GameControler.Instance.IsBombPark)
            {
                return;
            }
            if (value < 0)
            {
                _bombbulletNumber = 0;
            }
            else
            {
                _bombbulletNumber = value;
            }
            this.BombBulletText.text = _bombbulletNumber.ToString();
        }

    }

    private long _diamondNumber;
    public long DiamondNumber
    {
        get
        {
            return _diamondNumber;
        }
        set
        {
            if (GameControler.Instance.IsGrandPVP && !_isMe)
            {
                return;
            }
            if (value < 0)
            {
                _diamondNumber = 0;
            }
            else
            {
                _diamondNumber = value;
            }
            this.DiamondText.text = _diamondNumber.ToString();
        }
    }

    private long _grandScore;
    /// <summary>
    /// Applies only in grand PVP. For the local player the value goes straight to GrandProgress and
    /// _grandScore is not updated. For other players it drives GoldText and the gain popup, and the
    /// gain is compared before the value is clamped.
    /// </summary>
    public long GrandScore
    {
        get { return _grandScore; }
        set {
            if (GameControler.Instance.IsGrandPVP)
            {
                if (_isMe)
                {
                    GrandProgress.GrandScore = value;
                }
                else
                {
                    if (_grandScore != 0 && value > _grandScore)
                    {
                        this.IncreaseNumText.text = "+" + (value - _grandScore);
                        IncreaseNumShowTime = 2f;
                    }
                    _grandScore = value < 0 ? 0 : value;
                    this.GoldText.text = _grandScore.ToString();
                }
            }
        }
    }

    private long _grandBulletCount;
    /// <summary>
    /// In grand PVP this stores the clamped count. The local player's GrandProgress receives the
    /// value as passed, while other players' counts replace DiamondText.
    /// </summary>
    public long GrandBulletCount
    {
        get { return _grandBulletCount; }
        set
        {
            if (GameControler.Instance.IsGrandPVP)
            {
                _grandBulletCount = value < 0 ? 0 : value;
                if ( _isMe )
                {
                    GrandProgress.GrandBulletCount = value;
                }
                else
                {
                    this.DiamondText.text = _grandBulletCount.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Uses DefaultHeaderURL when the MiniMask bit at AvatarOffset is 0, and the given value
    /// otherwise; that choice applies only to the local player. Other players get a random
    /// HeaderURLs entry with index 0 to 9, because the integer Random.Range excludes its upper
    /// bound, so that list needs at least ten items.
    /// </summary>
    public string AvatarID
    {
        set
        {
            if (this.AvatarImage != null)
            {
                string url = null;
                if ((Global.Instance.MiniMask & (1 << ConfigManager.GameConfig.AvatarOffset)) == 0)
                {
                    url = ConfigManager.GameConfig.DefaultHeaderURL;
                }
                else
                {
                    url = value;
                }
                if (IsMe)
                {
                    Debug.Log("---isme");
                    AsyncImageDownload.CreateSingleton().SetAsyncImage(url, this.AvatarImage, null, true);
                }
                else
                {
                    AsyncImageDownload.CreateSingleton().SetAsyncImage(ConfigManager.GameConfig.HeaderURLs[UnityEngine.Random.Range(0, 10)], this.AvatarImage, null, true);
                }
            }
        }
    }

    /// <summary>
    /// Hides the badge for level 0 or below but always writes the text.
    /// </summary>
    public int VIP
    {
        set
        {
            VIPObject.SetActive(value > 0);
            VIPText.text = value.ToString();
        }
    }

    void Start()
    {
        // Hides the frame on narrower screens: 4:3 gives 1.33 and hides it, while 16:9 gives 1.78
        // and keeps it.
        if (Camera.main.aspect < 1.7f)
        {
            this.FrameImage.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Counts the popup timer down. Once the timer is negative, the text is cleared every frame
        // until a setter resets the timer to 2.
        if (IncreaseNumShowTime < 0)
        {
            IncreaseNumText.text = string.Empty;
        }
        else
        {
            IncreaseNumShowTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Starts at 2, so IncreaseNumText is first cleared about two seconds after the board starts
    /// updating.
    /// </summary>
    private float IncreaseNumShowTime = 2f;

    public void ReplaceBulletWithDiamond()
    {
        this.DiamonBulletIcon.sprite = DiamonSprite;
    }

    private bool _isMe;
    /// <summary>
    /// For other players outside PVP, swaps the top and bottom icons: score and bullet sprites in
    /// grand PVP, gold and diamond sprites otherwise. In every other case the icons are left as
    /// they are.
    /// </summary>
    public bool IsMe 
    {
        set
        {
            _isMe = value;
            if ( !GameControler.Instance.IsPVP && !_isMe)
            {
                if(TopIconImage != null)
                {
                    TopIconImage.sprite = GameControler.Instance.IsGrandPVP ? ScoreIconSprite : GoldIconSprite;
                }
                if(BottomIconImage)
                {
                    BottomIconImage.sprite = GameControler.Instance.IsGrandPVP ? BulletIconSprite : DiamondIconSprite;
                }
            }
        }
        get
        {
            return _isMe;
        }
    }

    private bool _isAutoFire;
    public bool IsAutoFire
    {
        get { return _isAutoFire; }
        set { _isAutoFire = value; }
    }
}
