/*
 * Shows a full-screen WebP help picture chosen by the current scene page, and closes on any left
 * mouse click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Diagram : DialogBase 
{
    public List<TextAsset> Sprites;
    public Image BackGround;
    protected override void OnCreate()
    {
        WebpImage webp= this.BackGround.GetComponent<WebpImage>();
        // Sprites needs at least three entries, one per supported page in the order GamePage,
        // GolderFinger, BoomHappyGame. Any other page closes the dialog at once.
        switch (SceneControler.CurrentPage)
        {
            case SceneControler.PageEnum.GamePage:
                webp.SetWebpSource(Sprites[0]);
                break;
            case SceneControler.PageEnum.GolderFinger:
                webp.SetWebpSource(Sprites[1]);
                break;
            case SceneControler.PageEnum.BoomHappyGame:
                webp.SetWebpSource(Sprites[2]);
               break;
            default:
              Close();
               break;
        }
    }
    protected override void OnDispose()
    {
       
    }

    void Update()
    {
        // A left click anywhere, including on the picture, closes the dialog.
        if (Input.GetMouseButtonDown(0))
        {
            Close();
        }
    }
}   
