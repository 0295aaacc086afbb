/*
 * Loading screen that prepares pools before entering a game scene. Start fixes the frame rate and
 * screen sleep and fetches fish speech phrases in parallel. For ordinary rooms it also starts
 * loading the scene chosen by room type, with activation held back. LoadAllResources waits for
 * FishFactory, spawns and despawns every fish while advancing the progress bar, then steps through
 * all paths. At the end it either records SceneControler pages and activates the held scene, or
 * goes to PVP sign-up when no scene was started.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLoading : MonoBehaviour
{
    public Text TipText;
    public Image ProgressImage;
    AsyncOperation _operation;
    bool _isAnimationCompleted = false;
    public Transform ProgressEffectNode;

    private string GolderFingerRoom="GoldFingerGame";

    private string GrandPVPRoom="GrandPVP";

    private string ClassicRoom="Game";

    private string HappyBoomPark="BoomParkGame";
    
    /// <summary>
    /// Read anew on each access from the global context cast to GameContext. Start and
    /// LoadAllResources compare it with the same three room-type settings, so the loaded scene and
    /// the recorded page agree.
    /// </summary>
    int ContextRoomType {
        get {
            GameContext context=Global.Instance.Context as GameContext;
            return context.RoomType;
        }
    }

    /// <summary>
    /// Scales fillAmount to the effect node's x offset: a fillAmount of 0.4 puts the node at 459.2.
    /// </summary>
    private float count = 1148f;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = ConfigManager.GameConfig.targetFrameRate;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        StartCoroutine(LoadFishSpeakPhrase());

         // When any PVP or private-room setting is present, no scene load starts and _operation
         // stays null. That null makes LoadAllResources end by calling Go2PVPSignUP.
         if ((Global.Instance.SelectedPVPConfig != null)||(Global.Instance.PrivateRoomConfig != null)||(Global.Instance.EnterPrivateRoomTableID!=null))
         {
             StartCoroutine(LoadAllResources());

         }
         else
         {
             string sceneName=ClassicRoom;
             if(ContextRoomType==ConfigManager.GameConfig.GrandPVPType)
             {
                 sceneName=GrandPVPRoom;
             }
             else if(ContextRoomType==ConfigManager.GameConfig.GoldFingerRoomType)
             {
                 sceneName=GolderFingerRoom;
             }
            else if(ContextRoomType==ConfigManager.GameConfig.HappyBombRoomType)
            {
                 sceneName=HappyBoomPark;
            }
            else
            {
                sceneName=ClassicRoom;
            }
            _operation = SceneManager.LoadSceneAsync(sceneName);
             // Holding activation lets the scene load in the background while the pools are
             // filled; LoadAllResources switches it on at the end.
             _operation.allowSceneActivation = false;
             StartCoroutine(LoadAllResources());
         }
        TipText.text = Word.LoadingTip;
    }

    IEnumerator LoadFishSpeakPhrase()
    {
        var request = UnityWebRequest.Get(ConfigManager.GameConfig.FishSpeakConfigURL);
        yield return request.SendWebRequest();

        // Errors end the coroutine and a non-200 response leaves FishSpeakConfig unchanged; the
        // loading flow never waits for this request.
        if (request.error != null)
            yield break;

        if (request.responseCode == 200)
        {
            FishSparkPhrase phrase = JsonConvert.DeserializeObject<FishSparkPhrase>(request.downloadHandler.text);
            Global.Instance.FishSpeakConfig = phrase.FishPhrase;
        }
    }

    IEnumerator LoadAllResources()
    {
        // The counts are floats so that ++processCount / fishCount divides in floating point; with
        // int counts every step but the last would give 0.
        float fishCount = ConfigManager.AllFishes.Count;
        float pathCount = ConfigManager.AllPathes.Count;
        var processCount = 0;
        // Spawning needs the fish pool, so the coroutine yields frame by frame until FishFactory
        // exists.
        while (FishFactory.Instance == null)
        {
            yield return null;
        }
        
        foreach (var fishid in ConfigManager.AllFishes)
        {
            var config = ConfigManager.GetFishConfig(fishid);
            // Fishes fill the first 80% of the bar: the 25th of 50 fishes sets 25 / 50 * 0.8 =
            // 0.4.
            ProgressImage.fillAmount = ++processCount / fishCount * 0.8f;
            ProgressEffectNode.localPosition = new Vector3(ProgressImage.fillAmount * count, 0, 0);
            var newFish = FishFactory.Instance.Spwan(fishid);
            // Each fish is spawned and at once handed back, so every fish type passes through the
            // factory before the game scene starts.
            FishFactory.Instance.DeSpwan(newFish);

            yield return new WaitForSeconds(0.005f);
        }

        processCount = 0;
        foreach (var pathid in ConfigManager.AllPathes)
        {
            var config = ConfigManager.GetTrackConfig(pathid);
            ProgressImage.fillAmount += ++processCount / pathCount * 0.2f;
            ProgressEffectNode.localPosition = new Vector3(ProgressImage.fillAmount * count, 0, 0);
            // Paths yield only after every tenth item, for example after the 10th, 20th and 30th,
            // so there are far fewer waits than in the fish loop.
            if (processCount%10==0)
            {
                yield return new WaitForSeconds(0.005f);
            }
        }
        _isAnimationCompleted = true;
        if (_operation != null)
        {
            SceneControler.PrePage=SceneControler.PageEnum.GameLoading;
            if(ContextRoomType==ConfigManager.GameConfig.GrandPVPType)
            {
                 SceneControler.CurrentPage=SceneControler.PageEnum.GrandPVP;
            }
            else if(ContextRoomType==ConfigManager.GameConfig.GoldFingerRoomType)
            {
                SceneControler.CurrentPage=SceneControler.PageEnum.GolderFinger;
            }
            else if(ContextRoomType==ConfigManager.GameConfig.HappyBombRoomType)
            {
                SceneControler.CurrentPage=SceneControler.PageEnum.BoomHappyGame;
            }
            else
            {
                SceneControler.CurrentPage=SceneControler.PageEnum.GamePage;
            }
        
            // The SceneControler pages are set before this point so they are already in place when
            // the new scene activates.
            _operation.allowSceneActivation = true;
        }
        else
        {
            //Start pvp 			
            SceneControler.Go2PVPSignUP();
        }
    }
}
