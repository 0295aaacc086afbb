using UnityEngine;

/// <summary>
/// Chat panel on the player's own info board at the fishing table; opening it shows the table chat.
/// </summary>
public class GameChatBoard : MonoBehaviour
{
    public GameObject ChatPanel;

    public bool IsOpenChat
    {
        set
        {
            if (ChatPanel != null)
                ChatPanel.SetActive(value);
            if (value && GameControler.Instance != null)
                GameControler.Instance.ShowChatDialog();
        }
    }

    public void OnCloseButtonClicked()
    {
        IsOpenChat = false;
    }
}
