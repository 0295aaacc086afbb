/*
 * Routes server chair-level-up messages. For the local player's chair, it shows the
 * GameLevelUpCanvas animation and applies the reward only when that animation calls back. For
 * other chairs it applies the reward at once. Applying the reward adds prop counts to the matching
 * buttons (local player only), adds jewels and sets the cannon's new level.
 */
using UnityEngine;
using SimpleJson;
using Newtonsoft.Json;
using System.Collections.Generic;

public class LevelUpControl
{
    private CannonsControl _cannonControl;

    private Transform DialogParent;

    private List<PropButton> PropButtons;

    public LevelUpControl(CannonsControl cannonControl,Transform dialogParent,List<PropButton> propButtons)
    {
        _cannonControl = cannonControl;
        DialogParent = dialogParent;
        PropButtons = propButtons;
    }
    public void onChairLevelUp(JsonObject json)
    {
        S_LevelUpReward reward = JsonConvert.DeserializeObject<S_LevelUpReward>(json.ToString());
        if (reward != null)
        {
            if (reward.cid == _cannonControl.Me.ChairID)
            {
                ShowLevelRewardAnimation(reward);
            }
            else
            {
                SynchronousRewardInfo(reward);
            }
        }
    }

    private void ShowLevelRewardAnimation(S_LevelUpReward reward)
    {
        GameObject GameLevelUpCanvasPrefab = Resources.Load("Dialog/GameLevelUpCanvas") as GameObject;
        // The camera is set on the loaded prefab asset itself, before instantiating, so the copy
        // carries Camera.main.
        GameLevelUpCanvasPrefab.GetComponent<Canvas>().worldCamera = Camera.main;
        GameObject levelUpCanvas = GameObject.Instantiate(GameLevelUpCanvasPrefab) as GameObject;

        // SoundControler.Instance hosts the coroutine because this class is not a MonoBehaviour.
        // SynchronousRewardInfo is passed as the callback that runs when the reward view finishes.
        SoundControler.Instance.StartCoroutine(levelUpCanvas.GetComponent<GameLevelUpCanvas>().ShowLevelRewardAnimation(reward, _cannonControl.Me.transform.position, SynchronousRewardInfo));

    }

    private void SynchronousRewardInfo(S_LevelUpReward reward)
    {
        Cannon cannon = _cannonControl.GetCannonByChairID(reward.cid);
        if (cannon != null)
        {
            if (reward.cid == _cannonControl.Me.ChairID)
            {
                foreach (var i in reward.reward.items)
                {
                    // Item ids 1 to 7 map to PropButtons[0] to PropButtons[6]; for example, id 3
                    // adds its count to PropButtons[2]. Other ids are skipped. The loop needs
                    // reward.reward.items to be non-null.
                    if (i.id > 0 && i.id < 8)
                    {
                        int index = i.id - 1;
                        PropButtons[index].Count += i.count;
                    }
                }
            }
            cannon.Diamond += reward.reward.jewel;
            cannon.Level = reward.level;
        }
    }
}
