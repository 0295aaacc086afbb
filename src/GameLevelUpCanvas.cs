/*
 * Plays the level-up sequence on this canvas. The background dims to 0.7 alpha while a level
 * effect and sound run for two seconds, then the dim fades out over 0.3 seconds. If the reward
 * holds no items, gold or jewels, the canvas removes itself. Otherwise a reward view is spawned
 * under the background. When that view finishes, the caller's handler receives the reward and the
 * canvas is destroyed three seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameLevelUpCanvas : MonoBehaviour
{
    public Image BackgroundImage;

    public GameObject LevelUpRewardPrefab;

    public IEnumerator ShowLevelRewardAnimation(S_LevelUpReward reward, Vector3 targetPosition, GenericDelegate<S_LevelUpReward> handler)
    {
        BackgroundImage.color = new Color(0, 0, 0, 0.7f);

        Transform levelFx = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LevelFX);
        SoundControler.Instance.PlaySound(SoundTypeEnum.Levelup);
        yield return new WaitForSeconds(2);
        DialogFactory.Instance.DeSpwan(levelFx);

        LeanTween.value(gameObject, i => { BackgroundImage.color = new Color(0, 0, 0, i); }, 0.7f, 0, 0.3f);

        if ((reward.reward.items == null || reward.reward.items.Count == 0) &&
            reward.reward.gold == 0 && reward.reward.jewel == 0)
        {
            // The 0.5 s delay lets the 0.3 s fade-out started above finish before the canvas is
            // destroyed.
            Destroy(gameObject, 0.5f);
            yield break;
        }
        yield return new WaitForSeconds(0.3f);

        GameObject levelUpReward = Instantiate(LevelUpRewardPrefab) as GameObject;
        levelUpReward.transform.SetParent(BackgroundImage.transform, false);
        levelUpReward.GetComponent<LevelUpReward>().Show(reward, targetPosition,
            () =>
            {
                // Sets Isignore on the background's GUIRayIgnore before the reward is handed back.
                BackgroundImage.GetComponent<GUIRayIgnore>().Isignore = true;
                if (handler != null)
                {
                    handler(reward);
                }
                Destroy(gameObject, 3);
            });

    }
}
