/*
 * Tracks which page is shown and loads its scene. Every Go2 method copies CurrentPage into PrePage
 * before overwriting CurrentPage, so PrePage always holds the page being left. The PrePage setter
 * remembers the last game page in Global.QuickStartIndex. Most scenes load by the enum name,
 * except that Login loads by build index and GamePage by the name Game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneControler
{
    /// <summary>
    /// The integer values are stored in QuickStartIndex, and Login's 0 is used as a build index, so
    /// reordering members changes both.
    /// </summary>
    public enum PageEnum
    {
        Login,
        MainPage, //大厅主界面
        GamePage, //炸金花游戏界面
        GameLoading,//加载界面
        GolderFinger,//捕鱼界面
        WaterSlotMachine, // 水果拉霸机
        BullFight,  //牛牛游戏界面
        Lottery, //一划得利
        Dice, //骰子模块
        PVPSignUp,
        PVPGame,
        SlotMachine,  //老虎机
        GrandPVP,       //大乱斗
        RBWar,          //二八杠
        CenterWar,        //打枪的
        BoomHappyGame,  //Java开心爆炸
        FruitMachine,//水果机游戏
        NotSet
    }

    private static PageEnum _prePage = PageEnum.Login;
    public static PageEnum CurrentPage = PageEnum.Login;

    public static PageEnum PrePage
    {
        get
        {
            return _prePage;
        }
        set
        {
            _prePage = value;

            // Login, MainPage, GameLoading and PVPSignUp are skipped; leaving any other page
            // stores its number, so leaving BullFight, for example, stores 6.
            if (_prePage != PageEnum.Login &&
                _prePage != PageEnum.MainPage &&
                _prePage != PageEnum.GameLoading &&
                _prePage != PageEnum.PVPSignUp
                )
            {
                Global.Instance.QuickStartIndex = (int)_prePage;
            }
        }
    }

    public static void Go2Login()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.Login;

        // Loads by build index, so this relies on Login being 0 and the login scene being first in
        // the build.
        SceneManager.LoadScene((int)PageEnum.Login);
    }

    public static void Go2MainPage()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.MainPage;

        SceneManager.LoadScene(PageEnum.MainPage.ToString());
    }

    public static void Go2GamePage()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.GamePage;

        SceneManager.LoadScene("Game");
    }

    public static void Go2GrandPVP()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.GrandPVP;

        SceneManager.LoadScene(PageEnum.GrandPVP.ToString());
    }

    public static void Go2GameLoading()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.GameLoading;

        // CurrentPage is already GameLoading when the coroutine starts, so LoadSceneAsync does not
        // set PrePage a second time, and PrePage keeps the page that was left.
        SoundControler.Instance.StartCoroutine(LoadSceneAsync(PageEnum.GameLoading));
    }

    public static void Go2BullFight()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.BullFight;

        SceneManager.LoadScene(PageEnum.BullFight.ToString());
    }



    public static void Go2Lottery()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.Lottery;

        SceneManager.LoadScene(PageEnum.Lottery.ToString());
    }
    // 骰子游戏
    public static void Go2Dice()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.Dice;

        SceneManager.LoadScene(PageEnum.Dice.ToString());
    }


    public static void Go2PVPSignUP()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.PVPSignUp;

        SceneManager.LoadScene(PageEnum.PVPSignUp.ToString());
    }

    public static void Go2PVPGame()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.PVPGame;

        SceneManager.LoadScene(PageEnum.PVPGame.ToString());
    }


    public static void Go2WaterSlotMachine()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.WaterSlotMachine;

        SceneManager.LoadScene(PageEnum.WaterSlotMachine.ToString());
    }

    public static void Go2SlotMachine()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.SlotMachine;
        SceneManager.LoadScene(PageEnum.SlotMachine.ToString());
    }

    public static void Go2RBWar()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.RBWar;

        SceneManager.LoadScene(PageEnum.RBWar.ToString());
    }

    public static void Go2CenterWar()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.CenterWar;

        SceneManager.LoadScene(PageEnum.CenterWar.ToString());
    }

    public static void Go2MainPageAsync()
    {
        PrePage = CurrentPage;
        CurrentPage = PageEnum.MainPage;

        Loading.Show(false);

        // The string overload changes no page state, which is already updated above; the coroutine
        // runs on SoundControler's instance.
        SoundControler.Instance.StartCoroutine(LoadSceneAsync(PageEnum.MainPage.ToString()));
    }


    public static IEnumerator LoadSceneAsync(string sceneName)
    {
        Loading.Show(false);
        AsyncOperation asy = SceneManager.LoadSceneAsync(sceneName);

        // Yielding the AsyncOperation resumes the coroutine once loading completes.
        yield return asy;
    }

    public static IEnumerator LoadSceneAsync(PageEnum pagetype)
    {
        // State changes only when the page differs, so a caller that already updated CurrentPage,
        // such as Go2GameLoading, keeps its PrePage.
        if (CurrentPage != pagetype)
        {
            PrePage = CurrentPage;
            CurrentPage = pagetype;
        }

        AsyncOperation asy = SceneManager.LoadSceneAsync(pagetype.ToString());

        yield return asy;
    }
}
