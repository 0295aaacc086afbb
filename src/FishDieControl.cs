/*
 * Turns a server catch-fish message into death effects and balance updates for the client.
 * onChairCatchFish deserializes the message and splits the caught fish into two groups: lightning,
 * bomb and one-net hits, which are held back as a group, and all others. It also writes the
 * server's money fields onto the catching chair's cannon. Each fish ends in the HandleDieFish
 * coroutine, which plays the death, applies drops, waits for ShowCoinFly and picks an explosion or
 * reward effect by fish type. Grouped fish first pass through ShowLightChain, which pauses them,
 * draws the chain and shows their total before handing each on. All coroutines run on
 * SoundControler's instance.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishDieControl
{
    private CannonsControl _cannonControler;
    private GameObject LightningPrefab;
    private DropManager _dropManager;
    private GameObject FlyCoinPrefab;
    private GameObject ScorePrefab;

    /// <summary>
    /// Indexed by drop item id minus one for ids 1 to 7, so the list needs at least seven entries
    /// for those drops.
    /// </summary>
    private List<PropButton> PropButtons;

    private bool IsPrivateRoom;

    private Transform FXCanvas;

    /// <summary>
    /// Public and set from outside; when it is null, drop items 233 to 236 are skipped.
    /// </summary>
    public GoldFingerFrogEntrance FrogEntrance;

    public FishDieControl(CannonsControl cannonControler, GameObject lightningPrefab, DropManager dropManager, GameObject flyCoinPrefab, GameObject scorePrefab, List<PropButton> propButtons
        , Transform fxCanvas, bool isPrivateRoom)
    {
        _cannonControler = cannonControler;
        LightningPrefab = lightningPrefab;
        _dropManager = dropManager;
        FlyCoinPrefab = flyCoinPrefab;
        ScorePrefab = scorePrefab;

        PropButtons = propButtons;
        FXCanvas = fxCanvas;
        IsPrivateRoom = isPrivateRoom;
    }

    /// <summary>
    /// The cannon update uses the chairId of the last item in the list, so all items are taken to
    /// share one chair; with no items the lookup uses -1.
    /// </summary>
    public void onChairCatchFish(JsonObject json)
    {
        List<S_CatchFishItem> LightFishes = new List<S_CatchFishItem>();
        S_CatchFish catchfish = JsonConvert.DeserializeObject<S_CatchFish>(json.ToString());
        int chairID = -1;
        if (catchfish != null && catchfish.catchFish != null)
        {
            foreach (var fish in catchfish.catchFish)
            {
                chairID = fish.chairId;
                // These hit types are collected so their chain effect plays before any of them
                // die; every other fish starts dying at once.
                if (fish.hitType == ConfigManager.GameConfig.LightHitType || fish.hitType == ConfigManager.GameConfig.BombHitType 
                    || fish.hitType == ConfigManager.GameConfig.OneNetFishType)
                {
                    LightFishes.Add(fish);
                }
                else
                {
                    SoundControler.Instance.StartCoroutine(HandleDieFish(fish));
                }

                //打开炸翻炸弹网
                if (!GameControler.Instance.IsBombPark && BulletFactory.Instance.GetBullet(fish.bulletID) != null)
                {
                    // The net opens only outside bomb-park mode and only while a bullet with this
                    // id still exists on the client.
                    BulletFactory.Instance.GetBullet(fish.bulletID).OpenNet();
                }
            }
        }
        Cannon cannon = _cannonControler.GetCannonByChairID(chairID);
        if (cannon != null)
        {
            // The server values are assigned, not added: in PVP money becomes the score, grand PVP
            // also sets score and bullet count, and other modes treat money as gold.
            if (GameControler.Instance.IsPVP)
            {
                cannon.Score = catchfish.money;
            }
            else if (GameControler.Instance.IsGrandPVP)
            {
                cannon.GrandScore = catchfish.score;
                cannon.Gold = catchfish.money;
                cannon.GrandBulletCount = catchfish.bulletCount;
            }
            else
            {
                cannon.Gold = catchfish.money;
            }
        }

        // Started even when the list is empty; ShowLightChain then ends at once.
        SoundControler.Instance.StartCoroutine(ShowLightChain(LightFishes));
    }

    IEnumerator ShowLightChain(List<S_CatchFishItem> fishes)
    {
        if (fishes == null || fishes.Count == 0) yield break;

        // Every grouped fish adds its fishPrice here, including fish no longer found on the
        // client, which give no chain position.
        long totleMoney = 0;

        SoundControler.Instance.PlaySound(SoundTypeEnum.Thunder);

        List<Vector3> positions = new List<Vector3>();
        foreach (var f in fishes)
        {
            Fish fish = FishFactory.Instance.GetFish(f.id);
            if (fish != null)
            {
                positions.Add(fish.transform.position);
                fish.Pause = true; //暂停闪电鱼和炸弹鱼
            }

            totleMoney += f.fishPrice;
        }

        GameObject lightning = null;
        // A chain needs two points, so with zero or one visible fish there is no lightning and no
        // 1.5 s wait.
        if (positions.Count >= 2)
        {
            lightning = GameObject.Instantiate(LightningPrefab, Vector3.zero, Quaternion.identity);
            lightning.transform.SetParent(FXCanvas);
            lightning.GetComponent<Lightning>().Refresh(positions);

            yield return new WaitForSeconds(1.5f);
        }

        // The total is shown only when the first fish's chair is the local player's; a hitType of
        // 38 on that fish turns on the dragon child effect.
        if (fishes != null && fishes.Count > 0 && _cannonControler.IsChairBelongToMe(fishes[0].chairId))
        {
            bool isDragon = fishes[0].hitType == 38;
            ShowGreat(totleMoney, isDragon);
        }

        // Deaths therefore start 2 s after the message with a chain, or 0.5 s without one.
        yield return new WaitForSeconds(0.5f);

        if (lightning != null)
        {
            GameObject.Destroy(lightning);
        }

        // One die coroutine per fish, all running side by side.
        foreach (var f in fishes)
        {
            SoundControler.Instance.StartCoroutine(HandleDieFish(f));
        }
    }

    /// <summary>
    /// Spawns the big-win effect and tweens its NumberText from 0 up to gold over 1.5 s, casting
    /// each frame's float to int.
    /// </summary>
    void ShowGreat(long gold, bool isDragon = false)
    {
        Transform fx = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.Diaobaole);
        Transform effect = VisualTreeHelper.FindChild(fx, "4.0DragonEffect");
        effect.gameObject.SetActive(isDragon);
        Text numberText = VisualTreeHelper.FindChild(fx, "NumberText").GetComponent<Text>();
        LeanTween.value(fx.gameObject, (float v)=> { numberText.text = ((int)v).ToString(); }, 0, gold, 1.5f);
    }

    /// <summary>
    /// When the client fish is missing, only the despawn by id runs: with no cannon, the bomb-park
    /// reward is skipped, and the private-room check needs the client fish.
    /// </summary>
    IEnumerator HandleDieFish(S_CatchFishItem serverFish)
    {
        if (FishFactory.Instance == null)
            yield break;

        Fish clientFish = FishFactory.Instance.GetFish(serverFish.id);
        Cannon cannon = null;
        if (clientFish != null)
        {
            // The type comes from the config looked up by ClientFishType, and the name and
            // position are read before Go2Die, so later steps use values from before the death.
            FishConfig config = ConfigManager.GetFishConfig(clientFish.ActionConfig.ClientFishType);
            var clientFishtype = config.Type;
            var clientFishName = clientFish.FishConfig.Name;
            var clientFishPosition = clientFish.transform.position;
            clientFish.Go2Die();

            cannon = _cannonControler.GetCannonByChairID(serverFish.chairId);

            // With no cannon for the chair, no drop, coins or effects are shown, although Go2Die
            // has already been called.
            if (cannon == null)
            {
                yield break;
            }
            InfoBoard infoboard = cannon._board;

            //如果掉钥匙则先显示于掉钥匙浮动动画
            if (serverFish.isdrop)
            {
                // The drop animation starts 50 units right of the fish and flies to the cannon;
                // jewels and gold are added for any chair.
                _dropManager.Drop(serverFish.dropInfo, clientFish.transform.position + new Vector3(50, 0, 0), cannon.transform.position);
                cannon.Diamond += serverFish.dropInfo.jewel;
                cannon.Gold += serverFish.dropInfo.gold;
                // Prop counts and frog items change only for the local player's chair.
                if (_cannonControler.IsChairBelongToMe(serverFish.chairId))
                {
                    foreach (var item in serverFish.dropInfo.items)
                    {
                        if (item.id > 0 && item.id < 8)
                        {
                            // For example, item id 3 adds its count to PropButtons[2].
                            int index = item.id - 1;
                            PropButtons[index].Count += item.count;
                        }

                        if (item.id >= 233 && item.id <= 236)
                        {
                            if (FrogEntrance != null)
                                FrogEntrance.IncreaseCroutalCount(item.id);
                        }
                    }
                }

                // Coins fly only 1.5 s after a drop, so the drop animation shows first.
                yield return new WaitForSeconds(1.5f);
            }

            // Waits until ShowCoinFly ends, which itself waits for the fish's death animation.
            yield return SoundControler.Instance.StartCoroutine(ShowCoinFly(serverFish, clientFish, clientFishPosition));

            // Bonus and boss fish, and gold dragons only in bomb park, get the explosion, camera
            // shake and rotary table with the fish price; one-net fish always use way 1, and other
            // fish explode only when FXWay is not 0.
            if (clientFishtype == ConfigManager.GameConfig.BonusFishType || clientFishtype == ConfigManager.GameConfig.BossFishType
                || (GameControler.Instance.IsBombPark && clientFishtype == ConfigManager.GameConfig.GoldDragonType))
            {
                ShowExpAnimation(clientFishPosition, config.FXWay);
                CameraShake.shakeCamera();
                cannon.ShowRotaryTable(serverFish.fishPrice, clientFishName);

                SoundControler.Instance.PlaySound(SoundTypeEnum.RewardRotation);
            }
            else if (clientFishtype == ConfigManager.GameConfig.OneNetFishType)
            {
                ShowExpAnimation(clientFishPosition, 1);
            }
            else if (config.FXWay != 0)
            {
                ShowExpAnimation(clientFishPosition, config.FXWay);
            }
        }
        else
        {
            FishFactory.Instance.DeSpwan(serverFish.id);
        }

        if (GameControler.Instance.IsBombPark && cannon != null && cannon.IsMe)
        {
            // Runs only for the local player's cannon in bomb park; a reward type of -1 shows
            // nothing.
            var rewardType = Utility.GetRewardType(serverFish.fishPrice);
            if (rewardType != -1)
            {
                cannon.ShowBombParkReward(rewardType, serverFish.fishPrice);
            }
        }

        //私人场击死boss后倒计时退回大厅
        if (IsPrivateRoom && clientFish != null && clientFish.FishConfig.Type == ConfigManager.GameConfig.BossFishType)
        {
            // In a private room a boss kill turns off the event listener and auto fire, fills and
            // disables every prop button and disposes bullets before the countdown.
            EventListener listener = GameObject.Find("EventListener").GetComponent<EventListener>();
            listener.gameObject.SetActive(false);
            _cannonControler.Me.IsAutoFire = false;
            foreach (var prop in PropButtons)
            {
                prop.CDImage.fillAmount = 1.0f;
                prop.GetComponent<Button>().enabled = false;
            }
            BulletFactory.Instance.Dispose();
            yield return new WaitForSeconds(2);
            Transform messageText = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.MessageText);
            // Counts from 10 down to 0 inclusive, showing eleven messages one second apart before
            // leaving for the main page.
            for (int i = 10; i >= 0; i--)
            {
                messageText.GetComponent<MessageText>().Show(string.Format(Word.BossDie, i));
                yield return new WaitForSeconds(1.0f);
            }

            SceneControler.Go2MainPage();
        }
    }

    void ShowExpAnimation(Vector3 pos, int way)
    {
        // The effect is spawned by the enum value's name at the given position.
        FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.Explosion.ToString(), pos);

        SoundControler.Instance.PlaySound(SoundTypeEnum.Explosion);
    }

    IEnumerator ShowCoinFly(S_CatchFishItem serverFish, Fish clientFish, Vector3 position)
    {
        // A zero-price fish gives no coins and no score, and HandleDieFish does not wait for it.
        if (serverFish.fishPrice == 0)
        {
            yield break;
        }

        int basicFishPrice = ConfigManager.GetFishConfig(clientFish.ActionConfig.ClientFishType).Price;

        //clientFish动画结束后再显示飞行金币
        while (!clientFish.IsDie)
        {
            yield return null;
        }
        // The cannon is looked up again after the wait, and if the chair has no cannon by then no
        // coins are shown.
        Cannon cannon = _cannonControler.GetCannonByChairID(serverFish.chairId);

        if (cannon == null)
        {
            yield break;
        }
        InfoBoard infoboard = cannon._board;
        GameObject flyCoin = GameObject.Instantiate(FlyCoinPrefab, position, Quaternion.identity);
        bool BelongTomeCannon = _cannonControler.IsChairBelongToMe(serverFish.chairId);
        // Gets both the config base price and the server price, and flies toward the cannon.
        flyCoin.GetComponent<FlyCoin>().ShowCoin(basicFishPrice, serverFish.fishPrice, cannon.transform.position);

        // The score pops up at the fish's position, in the large gold style for the local player
        // and the small style for others.
        ShowScore(serverFish.fishPrice, position, _cannonControler.IsChairBelongToMe(serverFish.chairId));
    }

    void ShowScore(int gotMoney, Vector3 position, bool isMe)
    {
        GameObject score = GameObject.Instantiate(ScorePrefab, position, Quaternion.identity);

        Score.ScoreType type = isMe ? Score.ScoreType.Gold : Score.ScoreType.SmallGold;
        score.GetComponent<Score>().ShowNumber(type, gotMoney);
    }
}
