using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects. Music plays on the AudioSource of this GameObject
/// (volume Setting.BGMVolume), effects on a second AudioSource; a clip is loaded from
/// Resources "Sound/" + the SoundTypeEnum name.
/// </summary>
public class SoundControler : MonoBehaviour
{
    public static SoundControler Instance;

    /// <summary>
    /// Music kept aside while a mini game plays its own, so it can be put back afterwards.
    /// </summary>
    public AudioClip BeforeAudioClip { get; set; }

    /// <summary>
    /// True while a mini game is open over the fishing table.
    /// </summary>
    public bool IsFishingMiniGame { get; set; }

    private SoundTypeEnum _soundType = SoundTypeEnum.NoBGM;
    /// <summary>
    /// The music playing now.
    /// </summary>
    public SoundTypeEnum SoundType
    {
        get { return _soundType; }
    }

    private static readonly HashSet<SoundTypeEnum> MusicTypes = new HashSet<SoundTypeEnum>
    {
        SoundTypeEnum.Main, SoundTypeEnum.Boss, SoundTypeEnum.Combat, SoundTypeEnum.ShuiHuZhuan,
        SoundTypeEnum.Sha, SoundTypeEnum.LuZhiShen, SoundTypeEnum.Niu_BGM, SoundTypeEnum.PVPBGM,
        SoundTypeEnum.PVPSignUp, SoundTypeEnum.SlotBGM, SoundTypeEnum.RBBGM, SoundTypeEnum.CenterWarMultiBGM,
        SoundTypeEnum.CenterWarCombatBGM, SoundTypeEnum.CenterWarRestBGM, SoundTypeEnum.EveryTimeHappy,
        SoundTypeEnum.GoldFingerBGM, SoundTypeEnum.BombParkBGM, SoundTypeEnum.BombBossBGM,
        SoundTypeEnum.Fruit_Main, SoundTypeEnum.Fruit_Faster, SoundTypeEnum.Fruit_End, SoundTypeEnum.NoBGM
    };

    private readonly Dictionary<SoundTypeEnum, AudioClip> _clips = new Dictionary<SoundTypeEnum, AudioClip>();
    private AudioSource _musicSource;
    private AudioSource _fxSource;

    void Awake()
    {
        Instance = this;
        _musicSource = GetComponent<AudioSource>();
        if (_musicSource == null)
        {
            _musicSource = gameObject.AddComponent<AudioSource>();
        }
        _fxSource = gameObject.AddComponent<AudioSource>();
        _musicSource.volume = Setting.BGMVolume;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public float MusicVolumn
    {
        get { return _musicSource.volume; }
    }

    public void SetMusicVolumn(float volumn)
    {
        _musicSource.volume = volumn;
    }

    private AudioClip GetClip(SoundTypeEnum type)
    {
        AudioClip clip;
        if (!_clips.TryGetValue(type, out clip))
        {
            clip = Resources.Load<AudioClip>("Sound/" + type.ToString());
            _clips[type] = clip;
        }
        return clip;
    }

    /// <summary>
    /// Music types replace the music (NoBGM stops it); any other type is an effect, played only
    /// while effects are on.
    /// </summary>
    public void PlaySound(SoundTypeEnum type)
    {
        if (MusicTypes.Contains(type))
        {
            _soundType = type;
            _musicSource.clip = type == SoundTypeEnum.NoBGM ? null : GetClip(type);
            _musicSource.volume = Setting.BGMVolume;
            if (_musicSource.clip != null)
            {
                _musicSource.Play();
            }
            return;
        }
        PlayEffect(type);
    }

    /// <summary>
    /// An effect of a mini game opened over the fishing table.
    /// </summary>
    public void PlayMiniGameRoomSound(SoundTypeEnum type)
    {
        PlayEffect(type);
    }

    private void PlayEffect(SoundTypeEnum type)
    {
        if (!Setting.IsFXOpen)
        {
            return;
        }
        AudioClip clip = GetClip(type);
        if (clip == null)
        {
            return;
        }
        _fxSource.clip = clip;
        _fxSource.Play();
    }
}
