/*
 * Enables or disables a list of buttons together, graying each button's Image with a shared
 * material while disabled. It can also clear the Flash flag on the buttons' Animators.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeButtonState : MonoBehaviour
{
    public List<Button> Buttons;
    public Material DefaultGray;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    bool isable = true;

    public bool IsAble
    {
        set { isable = value; }
        get { return isable; }
    }

    public void SetState(bool isable)
    {
        IsAble = isable;
        foreach (var item in Buttons)
        {
            item.interactable = isable;
            // A null material makes the Image use its default material again, so re-enabling
            // removes the gray.
            item.GetComponent<Image>().material = isable ? null : DefaultGray;
        }
    }

    public void SetUnFlash()
    {
        foreach (var item in Buttons)
        {
            Animator animator = item.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetBool("Flash", false);
            }
        }
    }
}
