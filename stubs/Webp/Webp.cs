// Library stand-in (WebP image components): they keep their source and settings; nothing is decoded or drawn.
using UnityEngine;

public class WebpImage : MonoBehaviour
{
    public bool NeedRecovery = true;
    public TextAsset WebpSource { get; private set; }
    public byte[] WebpBytes { get; private set; }

    public void SetWebpSource(TextAsset source) { WebpSource = source; WebpBytes = source != null ? source.bytes : null; }
    public void SetWebpBytes(byte[] bytes) => WebpBytes = bytes;
}

public class SpineWebp : MonoBehaviour
{
    public bool NeedRecovery = true;
}

public class WebpFrameAnimation : MonoBehaviour
{
    public float SpeedMulti = 1f;
}
