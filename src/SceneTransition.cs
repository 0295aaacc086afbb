using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Transition page: shown for a moment, then loads the scene of the page it was sent to.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    /// <summary>
    /// How long the transition page shows before the scene loads.
    /// </summary>
    public float Duration = 0.5f;

    public void Go2Scene(SceneControler.PageEnum page)
    {
        SceneControler.PrePage = SceneControler.CurrentPage;
        SceneControler.CurrentPage = page;
        StartCoroutine(LoadScene(page));
    }

    private IEnumerator LoadScene(SceneControler.PageEnum page)
    {
        yield return new WaitForSeconds(Duration);
        // The fishing page's scene is named "Game", as in SceneControler.Go2GamePage.
        SceneManager.LoadScene(page == SceneControler.PageEnum.GamePage ? "Game" : page.ToString());
    }
}
