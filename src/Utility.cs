using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;

/// <summary>
/// Shared helpers: number and time formatting, server error display, request signatures, device
/// and input state, and the analytics and share calls.
/// </summary>
public static class Utility
{
    #region 数字和时间
    /// <summary>
    /// 12345 → "1.23万", 123456789 → "1.23亿"; below 10000 the plain number. Decimals are cut, not
    /// rounded, so a shown amount is never more than the real one.
    /// </summary>
    public static string ConvertNumber2String(long number)
    {
        long abs = Math.Abs(number);
        if (abs >= 100000000)
        {
            return Cut(number / 100000000.0) + "亿";
        }
        if (abs >= 10000)
        {
            return string.Format(Word.WanCount, Cut(number / 10000.0));
        }
        return number.ToString();
    }

    private static string Cut(double value)
    {
        double cut = Math.Truncate(value * 100) / 100;
        return cut.ToString("0.##");
    }

    /// <summary>
    /// Telephone-fare tickets are shown as the plain count (Converter parses the text back).
    /// </summary>
    public static string ConvertTelephoneFare2String(int count)
    {
        return count.ToString();
    }

    /// <summary>
    /// 0.256 → "25.6%".
    /// </summary>
    public static string ConvertDouble2Percent(float value)
    {
        return (Math.Round(value * 100.0, 2)).ToString("0.##") + "%";
    }

    /// <summary>
    /// A Unix time from the server (milliseconds, or seconds when the value is that small) as local
    /// time.
    /// </summary>
    public static DateTime ConvertIntDateTime(long time)
    {
        DateTimeOffset offset = time > 100000000000L
            ? DateTimeOffset.FromUnixTimeMilliseconds(time)
            : DateTimeOffset.FromUnixTimeSeconds(time);
        return offset.LocalDateTime;
    }

    /// <summary>
    /// The local Unix time in milliseconds.
    /// </summary>
    public static long NowTimeStamp
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }

    /// <summary>
    /// Whether the local time of day lies between start and end (inclusive).
    /// </summary>
    public static bool CheckInTime(int startHour, int startMin, int endHour, int endMin)
    {
        DateTime now = DateTime.Now;
        int minute = now.Hour * 60 + now.Minute;
        return minute >= startHour * 60 + startMin && minute <= endHour * 60 + endMin;
    }

    /// <summary>
    /// "10:00-12:00 20:00-22:00".
    /// </summary>
    public static string GetOpenTime(List<S_PVPTime> times)
    {
        if (times == null)
        {
            return string.Empty;
        }
        List<string> parts = new List<string>();
        foreach (var time in times)
        {
            if (time == null || time.start == null || time.end == null)
            {
                continue;
            }
            parts.Add(string.Format("{0:D2}:{1:D2}-{2:D2}:{3:D2}", time.start.hour, time.start.min, time.end.hour, time.end.min));
        }
        return string.Join(" ", parts.ToArray());
    }

    /// <summary>
    /// The decimal digits of number, most significant first, in list (cleared first).
    /// </summary>
    public static List<int> CutNumberOneByOne(List<int> list, int number)
    {
        if (list == null)
        {
            list = new List<int>();
        }
        list.Clear();
        foreach (char c in Math.Abs(number).ToString())
        {
            list.Add(c - '0');
        }
        return list;
    }

    /// <summary>
    /// Sic-bo name of three dice: three alike 围骰, a total of 11 or more 大, else 小.
    /// </summary>
    public static string GetDiceName(List<int> dices)
    {
        if (dices == null || dices.Count == 0)
        {
            return string.Empty;
        }
        bool allSame = true;
        int sum = 0;
        foreach (int dice in dices)
        {
            sum += dice;
            if (dice != dices[0])
            {
                allSame = false;
            }
        }
        if (allSame && dices.Count > 1)
        {
            return Word.DiceWei;
        }
        return sum >= 11 ? Word.DiceBig : Word.DiceSmall;
    }

    /// <summary>
    /// A mail's content on one line.
    /// </summary>
    public static string FilterNewLine(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        return text.Replace("\r\n", " ").Replace("\\n", " ").Replace('\n', ' ').Replace('\r', ' ');
    }

    /// <summary>
    /// 13812345678 → 138****5678.
    /// </summary>
    public static string GetRegexPhoneNumber(string phone)
    {
        if (string.IsNullOrEmpty(phone) || phone.Length < 7)
        {
            return phone;
        }
        return phone.Substring(0, 3) + "****" + phone.Substring(phone.Length - 4);
    }

    public static float VectorAngle(Vector2 from, Vector2 to)
    {
        float angle = Vector2.Angle(from, to);
        float cross = from.x * to.y - from.y * to.x;
        return cross < 0 ? -angle : angle;
    }

    public static void SetRotation(Transform transform, float angle)
    {
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
    #endregion

    #region 列表
    public static List<object> ToObjects<T>(this List<T> list)
    {
        List<object> result = new List<object>();
        if (list != null)
        {
            foreach (var item in list)
            {
                result.Add(item);
            }
        }
        return result;
    }

    /// <summary>
    /// Rows of at most count items each (each row a List&lt;T&gt;), for lists that show several items
    /// a line.
    /// </summary>
    public static List<object> SpliteList<T>(List<T> list, int count)
    {
        List<object> rows = new List<object>();
        if (list == null || count <= 0)
        {
            return rows;
        }
        for (int i = 0; i < list.Count; i += count)
        {
            rows.Add(list.GetRange(i, Math.Min(count, list.Count - i)));
        }
        return rows;
    }

    public static void Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>
    /// True with a chance of value in max (GetIsHitRandowmValue(1, 10) hits one time in ten).
    /// </summary>
    public static bool GetIsHitRandowmValue(int value, int max)
    {
        return UnityEngine.Random.Range(0, max) < value;
    }
    #endregion

    #region 奖励
    /// <summary>
    /// The one reward shown for a quest: gold, else diamonds, else the first item; null when the
    /// reward is empty.
    /// </summary>
    public static DropItem GetSingleRewardID(DropInfo info)
    {
        if (info == null)
        {
            return null;
        }
        if (info.gold > 0)
        {
            return new DropItem { id = ConfigManager.GameConfig.GoldDropID, count = (int)info.gold };
        }
        if (info.jewel > 0)
        {
            return new DropItem { id = ConfigManager.GameConfig.DiamondDropID, count = info.jewel };
        }
        if (info.items != null && info.items.Count > 0)
        {
            return info.items[0];
        }
        return null;
    }

    /// <summary>
    /// The small picture of a jigsaw fragment, or null when id is not a fragment.
    /// </summary>
    public static string GetFragmentSmallImageURL(int id)
    {
        S_FragmentConfig config = Global.Instance.FragmentConfig;
        if (config == null || config.compose == null)
        {
            return null;
        }
        foreach (var item in config.compose)
        {
            if (item.id == id)
            {
                return item.smallUrl;
            }
        }
        return null;
    }

    /// <summary>
    /// The bomb-park reward banner (an index of Cannon.BombRewards) for a catch worth fishPrice
    /// times the bet: 0 from 50, 1 from 100, 2 from 200; -1 for a smaller catch.
    /// </summary>
    public static int GetRewardType(int fishPrice)
    {
        if (fishPrice >= 200)
        {
            return 2;
        }
        if (fishPrice >= 100)
        {
            return 1;
        }
        if (fishPrice >= 50)
        {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Whether the player's "any door" privilege (S_Player.supperDoor) covers this game.
    /// </summary>
    public static bool GetIsAnyDoorWork(AnyDoorWorkGameType type)
    {
        S_Player player = Global.Instance.PlayerInfo;
        return player != null && player.supperDoor != null && player.supperDoor.Contains((int)type);
    }
    #endregion

    #region 错误
    /// <summary>
    /// Shows the server's error for a failed reply ({error:true, code, msg}): the Word text named
    /// like the ServerErrorCode member of the code, else the reply's msg, else Word.UNKNOWN_ERROR.
    /// A successful reply shows nothing. May be called on the network thread.
    /// </summary>
    public static void HandlerError(JsonObject json, JsonObject data)
    {
        if (json == null)
        {
            return;
        }
        S_CallBackPacketHeader header;
        try
        {
            header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        }
        catch (Exception)
        {
            return;
        }
        if (header == null || !header.error)
        {
            return;
        }
        Debug.Log(string.Format("server error {0} for {1}", header.code, data));
        string message = GetErrorMessage(header);
        UniRx.MainThreadDispatcher.Post(() => GlobalTips.Show(message));
    }

    private static string GetErrorMessage(S_CallBackPacketHeader header)
    {
        string name = Enum.GetName(typeof(ServerErrorCode), header.code);
        if (name != null)
        {
            FieldInfo field = typeof(Word).GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field != null && field.FieldType == typeof(string))
            {
                return (string)field.GetValue(null);
            }
        }
        if (!string.IsNullOrEmpty(header.msg))
        {
            return header.msg;
        }
        return string.Format(Word.UNKNOWN_ERROR, header.code);
    }
    #endregion

    #region 签名和网络
    /// <summary>
    /// Sign of the encrypted quick start: lowercase hex MD5 of the signed string.
    /// </summary>
    public static string GetLoginEncryption(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder builder = new StringBuilder();
        foreach (byte b in hash)
        {
            builder.Append(b.ToString("x2"));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Sign of an SMS-code request made after the picture check: lowercase hex MD5 of
    /// "code={code}&amp;phone={phone}&amp;timeTmp={timeStamp}&amp;serect={Public_LoginEncryption}";
    /// timeStamp (Unix ms) is handed back.
    /// </summary>
    public static string EncryptImageAuthenCode(string phone, string code, out string timeStamp)
    {
        timeStamp = NowTimeStamp.ToString();
        string text = string.Format("code={0}&phone={1}&timeTmp={2}&serect={3}",
            code, phone, timeStamp, ConfigManager.GameConfig.Public_LoginEncryption);
        return GetLoginEncryption(text);
    }

    /// <summary>
    /// Fetches the domain list and keeps the gate it names in PlayerPrefs ServerGateBASE; without
    /// an answer the saved gate stays.
    /// </summary>
    public static IEnumerator ChooseDomain()
    {
        WWW www = new WWW(ConfigManager.GameConfig.ChooseDomainURL);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            yield break;
        }
        S_ChooseDomainInfo info = JsonConvert.DeserializeObject<S_ChooseDomainInfo>(www.text);
        if (info != null && info.urls != null && info.urls.Count > 0)
        {
            GameConfig.ServerGateBASE = info.urls[0];
        }
        Debug.Log("server gate: " + GameConfig.ServerGate);
    }

    /// <summary>
    /// PUTs data to url; callback gets the HTTP status code (0 when no answer came).
    /// </summary>
    public static IEnumerator HttpPut(string url, byte[] data, Dictionary<string, string> headers, Action<long> callback)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, url);
        request.Content = new ByteArrayContent(data ?? new byte[0]);
        if (headers != null)
        {
            foreach (var pair in headers)
            {
                if (!request.Headers.TryAddWithoutValidation(pair.Key, pair.Value))
                {
                    request.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                }
            }
        }
        Task<HttpResponseMessage> task = PutClient.SendAsync(request);
        while (!task.IsCompleted)
        {
            yield return null;
        }
        long code = 0;
        if (task.Status == TaskStatus.RanToCompletion)
        {
            code = (long)task.Result.StatusCode;
        }
        else
        {
            Debug.Log(string.Format("PUT {0} failed: {1}", url, task.Exception != null ? task.Exception.GetBaseException().Message : "cancelled"));
        }
        if (callback != null)
        {
            callback(code);
        }
    }

    private static readonly HttpClient PutClient = new HttpClient();

    public static string DeviceID
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    public static bool CheckNetWorkReachability()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool IsPressedEscKey
    {
        get { return Input.GetKeyDown(KeyCode.Escape); }
    }

    public static bool IsPressedEnterKey
    {
        get { return Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter); }
    }
    #endregion

    #region 图片
    /// <summary>
    /// A sprite of the picture in the asset, named after the asset.
    /// </summary>
    public static Sprite ConvertWebp2Sprite(TextAsset asset, float pixelsPerUnit)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(asset.bytes);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), pixelsPerUnit);
        sprite.name = asset.name;
        return sprite;
    }
    #endregion

    #region 统计和分享
    public static void ReportPlayerBehavior(int code, int uid, int arg1 = -1, int arg2 = -1, int arg3 = -1)
    {
        TalkingDataGA.OnEvent(code.ToString(), new Dictionary<string, object> { { "uid", uid }, { "arg1", arg1 }, { "arg2", arg2 }, { "arg3", arg3 } });
    }

    public static void ReportPlayerBehavior(Enum code, int uid, int arg1 = -1, int arg2 = -1, int arg3 = -1)
    {
        ReportPlayerBehavior(Convert.ToInt32(code), uid, arg1, arg2, arg3);
    }

    public static void ReportPlayerBehaviorNew(int code, S_Player player)
    {
        TalkingDataGA.OnEvent(code.ToString(), new Dictionary<string, object> { { "uid", player != null ? player.uid : 0 } });
    }

    public static void ReportPlayerBehaviorNew(Enum code, S_Player player)
    {
        ReportPlayerBehaviorNew(Convert.ToInt32(code), player);
    }

    public static void PushRecordEvent(string eventName)
    {
        TalkingDataGA.OnEvent(eventName, null);
    }

    /// <summary>
    /// Hands the share to the device's WeChat share (way 1 the circle, otherwise a friend).
    /// </summary>
    public static void StartToShare(S_MainpageShareInfo info, int way)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("WeChatShare", info.url, info.title, info.content, way);
    }
    #endregion
}
