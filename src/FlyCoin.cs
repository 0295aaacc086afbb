/*
 * Plays the coin reward animation. ShowCoin chooses a coin face from the amount won and a coin
 * count from the price. It lays the coins out in one or two centred rows that appear column by
 * column. After the last column has had time to jump, every child flies to the target, and the
 * holder is destroyed three seconds later. Only the first coin to arrive spawns a coin effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 金币飞行
/// </summary>
public class FlyCoin : MonoBehaviour
{
    /// <summary>
    /// 金币的尺寸控制，该数量与Denomination对应
    /// </summary>
    public List<float> CoinSizes;

    /// <summary>
    /// 金币预制体，该数量与Denomination对应
    /// </summary>
    public List<GameObject> CoinPrefabs;

    private int CoinNum = 0;

    private readonly static int MinCoinCount = 2;
    private readonly static int MaxCoinCount = 20;
    private readonly static int Boundary_1 = 10000;
    private readonly static int Boundary_10 = Boundary_1 * 10;


    private readonly static float JumpDelaySpace = 0.05f;
    private readonly static float JumpTime = 1f;

    private readonly static float CoinMaxFlyDelaySpace = 0.08f;
    private readonly static float CoinMinFlyDelaySpace = 0.02f;

    private readonly static float YOffset = -40f;

    private readonly static float CoinFlySpeed = 1500f;

    private GameObject rootcanvas;
    public Dictionary<Transform, Vector2> CoinPositionDic;

    private bool _fxHasRelease = false;

    public FlyCoin()
    {
        CoinSizes = new List<float>() { 20f, 30f, 40f };
        CoinPositionDic = new Dictionary<Transform, Vector2>();
    }

    void Start()
    {
        rootcanvas = GameObject.Find("RootCanvas");
    }

    public void ShowCoin(int price, int gotMoney, Vector3 dist)
    {
        Denomination denomination = GetDenomination(gotMoney);
        int coinCount = GetCoinCount(price);
        CoinNum = coinCount;
        for (int i = 0; i < coinCount; i++)
        {
            int row, column;
                Vector2 localPosition = GetCoinPosition(i, coinCount, CoinSizes[(int)denomination], out row, out column);
                CreateCoin(denomination, row, column, localPosition);
        }
       // The Vector3 target is passed on as a Vector2 here, so the coins fly to z 0.
       StartCoroutine(CoinFly(dist, coinCount));
    }


    private void CreateCoin(Denomination denomination, int row, int column, Vector2 localPosition)
    {
        // Each coin is created after column × 0.05 s, so a whole column appears at once from left
        // to right; its row and column are recorded for the fly-off stagger.
        LeanTween.delayedCall(gameObject, JumpDelaySpace * column, delegate ()
        {
            GameObject coin = UnityEngine.Object.Instantiate<GameObject>(CoinPrefabs[(int)denomination]);
            coin.transform.SetParent(this.transform, false);
            coin.transform.localPosition = localPosition;
            Transform coinchild = VisualTreeHelper.FindChild(coin.transform, "Coin_q");
            Vector3 sacle = new Vector3(CoinSizes[(int)denomination], CoinSizes[(int)denomination], 0);
            coinchild.localScale = sacle;
            coinchild.GetComponent<CoralSortLayer>().Order = ConfigManager.GameConfig.CoinSortOrder;
            CoinPositionDic[coin.transform] = new Vector2(row, column);
        });

    }

    private IEnumerator CoinFly(Vector2 dist, int coinCount)
    {
        // The wait covers the last column's spawn delay plus the one-second jump: 7 coins give 4
        // columns and (4 − 1) × 0.05 + 1 = 1.15 s.
        int columnCount = coinCount % 2 == 0 ? coinCount / 2 : coinCount / 2 + 1;
        float time = (columnCount - 1) * JumpDelaySpace + JumpTime;
        yield return new WaitForSeconds(time);
        List<Transform> allCoins = new List<Transform>();
        // By this point every delayed coin creation has run, because the wait is longer than the
        // largest column delay.
        for (int i = 0; i < transform.childCount; i++)
        {
            allCoins.Add(transform.GetChild(i));
        }

        SoundControler.Instance.PlaySound(SoundTypeEnum.CoinFly);

        // When the first coin's x plus the holder's x is greater than the target x, columns leave
        // 0.02 s apart, otherwise 0.08 s apart; for example, column 3 at 0.08 s leaves after 0.24
        // s.
        float delay = allCoins[0].position.x + transform.position.x > dist.x ? CoinMinFlyDelaySpace : CoinMaxFlyDelaySpace;
        foreach (var item in allCoins)
        {
            StartCoroutine(FlyTo(item.gameObject, dist, CoinPositionDic[item].y * delay));
        }
        Destroy(this.gameObject, 3f);
    }

    private int GetCoinCount(int price)
    {
        // The count is clamped to 2–20 coins: price 7 gives 2, price 50 gives 10 and price 500
        // gives 20.
        int count = price / 5;
        return Mathf.Clamp(count, MinCoinCount, MaxCoinCount);
    }

    /// <summary>
    /// 通过获得金额获得金币面额
    /// </summary>
    /// <param name="gotMoney"></param>
    /// <returns></returns>
    public static Denomination GetDenomination(int gotMoney)
    {
        // Won amounts up to 10,000 use D_1, amounts up to 100,000 use D_10, and anything larger
        // uses D_100.
        if (gotMoney <= Boundary_1)
        {
            return Denomination.D_1;
        }
        else if (gotMoney <= Boundary_10)
        {
            return Denomination.D_10;
        }
        return Denomination.D_100;
    }

    public Vector2 GetCoinPosition(int index, int count, float coinSize, out int row, out int column)
    {
        float xpose = 0.0f;
        float ypose = YOffset;

        // Up to four coins form one row centred on x 0: three coins of size 20 sit at −20, 0 and
        // 20, all at y −40.
        if (count <= 4)
        {
            row = 0;
            column = index;
            xpose = coinSize / 2f + index * coinSize - (count * coinSize / 2f);
            return new Vector3(xpose, ypose, 0);//position relative to the parent
        }
        // An even count splits into two equal rows half a coin above and below y −40; 10 coins of
        // size 20 give rows of 5 at y −30 and y −50.
        if (count % 2 == 0)
        {
            int columNum = count / 2;
            row = index / columNum;
            column = index % columNum;
            ypose += row == 0 ? coinSize / 2 : -coinSize / 2;
            xpose = coinSize / 2 + column * coinSize - (columNum * coinSize / 2f);
            return new Vector2(xpose, ypose);
        }
        else
        {
            // An odd count puts count / 2 coins in the top row and one more in the bottom row, and
            // each row is centred on its own width; 7 coins give rows of 3 and 4.
            int columNum = count / 2;
            int maxcolumNum = columNum + 1;
            if (index < columNum)
            {
                row = 0;
                column = index;
            }
            else
            {
                row = 1;
                column = index - columNum;
            }
            ypose += row == 0 ? coinSize / 2 : -coinSize / 2;
            xpose = row == 0 ? coinSize / 2 + column * coinSize - (columNum * coinSize / 2f) : coinSize / 2 + column * coinSize - (maxcolumNum * coinSize / 2f);
            return new Vector2(xpose, ypose);
        }

    }

    private IEnumerator FlyTo(GameObject obj, Vector3 pos, float delay)
    {
        // Flight time is the distance divided by 1500 units per second, measured before the
        // stagger delay; for example, 750 units takes 0.5 s with a sine ease-in.
        float distance = Vector3.Distance(obj.transform.position, pos);
        float time = distance / CoinFlySpeed;
        yield return new WaitForSeconds(delay);
        LeanTween.move(obj, pos, time).setEase(LeanTweenType.easeInSine).onComplete = delegate ()
        {
            Destroy(obj);
            // _fxHasRelease limits the arrival effect to one per coin burst.
            if (!_fxHasRelease)
            {
                Transform fx = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.GetCoinFX);
                if (fx != null)
                {
                    fx.transform.position = pos;
                }
                _fxHasRelease = true;
            }
        };
    }
}
