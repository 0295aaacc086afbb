using UnityEngine;

/// <summary>
/// The two armies' fight animation of the center war round.
/// </summary>
public class GameFightAnimation : MonoBehaviour
{
    public Animator AnimatorControler;

    public void Fight()
    {
        gameObject.SetActive(true);
        if (AnimatorControler != null)
            AnimatorControler.SetTrigger("Fight");
    }
}
