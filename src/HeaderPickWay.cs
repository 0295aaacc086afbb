using System;

/// <summary>
/// Asks how to change the avatar: preset headers, album or camera (PickHeaderEnum), and reports the
/// choice.
/// </summary>
public class HeaderPickWay : DialogBase
{
    public Action<int> SelectWay;

    public void OnSystemHeaderClicked()
    {
        Select(PickHeaderEnum.SystemHeader);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SelectHeader);
    }

    public void OnAlbumbClicked()
    {
        Select(PickHeaderEnum.FromAlbumb);
    }

    public void OnCameraClicked()
    {
        Select(PickHeaderEnum.FromCamera);
    }

    private void Select(PickHeaderEnum way)
    {
        Action<int> handler = SelectWay;
        // The preset picker replaces this dialog instead of reopening the profile.
        if (way == PickHeaderEnum.SystemHeader)
            Parent = null;
        Close();
        if (handler != null)
            handler((int)way);
    }

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        SelectWay = null;
    }
}
