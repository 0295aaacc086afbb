using System;
using UnityEngine;

/// <summary>
/// Tabbed dialog for activities, gift offers and notices; each tab page is a child dialog
/// (NewActivity, Activity, ...).
/// </summary>
public class ActivityNotice : DialogBase
{
    public enum TabType
    {
        Activity,
        Gift,
        Notice,
    }

    /// <summary>
    /// One page a tab, indexed by TabType.
    /// </summary>
    public GameObject[] Pages = new GameObject[3];
    public ToggleButton[] TabButtons = new ToggleButton[3];

    /// <summary>
    /// Called when the dialog closes because a page jumped to another screen.
    /// </summary>
    public Action Jump2OtherPageHandler;

    private TabType? _page;
    private bool _isClosedByButton;

    public TabType Page
    {
        set
        {
            if (_page.HasValue && _page.Value == value)
                return;
            HidePage();
            _page = value;
            for (int i = 0; i < TabButtons.Length; i++)
            {
                if (TabButtons[i] != null)
                    TabButtons[i].IsChecked = i == (int)value;
            }
            GameObject page = Pages[(int)value];
            if (page != null)
            {
                page.SetActive(true);
                NewActivity activity = page.GetComponent<NewActivity>();
                if (activity != null)
                    activity.ParentTransform = transform;
                DialogBase dialog = page.GetComponent<DialogBase>();
                if (dialog != null)
                    dialog.Create();
            }
        }
    }

    /// <summary>
    /// Preselects an activity; call right after Page = Activity, before its list arrives.
    /// </summary>
    public void SetActivityID(int id)
    {
        GameObject page = Pages[(int)TabType.Activity];
        NewActivity activity = page == null ? null : page.GetComponent<NewActivity>();
        if (activity != null)
            activity.Show(id);
    }

    public void OnActivityTabClicked() { Page = TabType.Activity; }
    public void OnGiftTabClicked() { Page = TabType.Gift; }
    public void OnNoticeTabClicked() { Page = TabType.Notice; }

    public void OnCloseButtonClicked()
    {
        _isClosedByButton = true;
        Close();
    }

    /// <summary>
    /// A page closes this dialog only to jump elsewhere (NewActivity.Go); the close button does not
    /// count as a jump.
    /// </summary>
    public override void Close()
    {
        if (!_isClosedByButton && Jump2OtherPageHandler != null)
            Jump2OtherPageHandler();
        base.Close();
    }

    protected override void OnCreate()
    {
        _isClosedByButton = false;
        _page = null;
        foreach (GameObject page in Pages)
        {
            if (page != null)
                page.SetActive(false);
        }
    }

    protected override void OnDispose()
    {
        HidePage();
        _page = null;
        Jump2OtherPageHandler = null;
    }

    private void HidePage()
    {
        if (!_page.HasValue || Pages[(int)_page.Value] == null)
            return;
        GameObject page = Pages[(int)_page.Value];
        DialogBase dialog = page.GetComponent<DialogBase>();
        if (dialog != null && dialog.IsShowing)
            dialog.Dispose();
        page.SetActive(false);
    }
}
