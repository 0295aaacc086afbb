/*
 * Keeps at most one message dialog open through the static Instance. Show loads and instantiates
 * the prefab from Resources only when none exists, and otherwise replaces the text. Close destroys
 * it, and OnDestroy clears Instance however the object is destroyed.
 */
using UnityEngine;

public class MessageDialog : MonoBehaviour
{
    public UnityEngine.UI.Text MessageText;

    public string Message
    {
        set
        {
            this.MessageText.text = value;
        }
        get
        {
            return this.MessageText.text;
        }
    }

    public static MessageDialog Instance = null;

    public static void Show(string message)
    { 
        if (Instance == null)
        {
            var prefab = Resources.Load("Parts/MessageDialog") as GameObject;
            var go = Instantiate(prefab) as GameObject;
            Instance = go.GetComponent<MessageDialog>();
        }
        Instance.Message = message;
    }

    public static void Close()
    { 
        if (Instance != null)
        {
            Destroy(Instance.gameObject);
            Instance = null;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
