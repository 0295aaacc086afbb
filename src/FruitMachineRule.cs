/*
 * A dialog that downloads the rule image from the configured URL when created and shows it. The
 * image stays fully transparent until the WebP bytes arrive, then becomes opaque at native size;
 * disposing hides it again.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FruitMachineRule : DialogBase
{
    public Image RuleImage;

    protected override void OnCreate()
    {
        RuleImage.color = new Color(0, 0, 0, 0);
        WebpImage webp = RuleImage.GetComponent<WebpImage>();
        StartCoroutine(AsynLoad(delegate (byte[] source)
        {
            webp.SetWebpBytes(source);
            RuleImage.color = new Color(1, 1, 1, 1);
            RuleImage.SetNativeSize();
        }));
    }

    IEnumerator AsynLoad(Action<byte[]> action)
    {
        WWW imagewww = new WWW(ConfigManager.GameConfig.FruitMachineRuleImageURL);
        yield return imagewww;
        // On a download error the callback never runs, so the image stays transparent.
        if (string.IsNullOrEmpty(imagewww.error))
        {
            if (action != null)
                action(imagewww.bytes);
        }
    }

    protected override void OnDispose()
    {
        RuleImage.color = new Color(0, 0, 0, 0);
    }
}
