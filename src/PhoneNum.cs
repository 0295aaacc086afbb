/*
 * Collects a phone number for item ID and passes both to Controler.Exchange on OK; either button
 * then destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneNum : MonoBehaviour {

    [HideInInspector]
    public Converter Controler;

    [HideInInspector]
    public int ID;

    public InputField PhoneText;

    public void Close()
    {
        Destroy(gameObject);
    }

    public void OnOKButtonClick()
    {
        Controler.Exchange(ID, PhoneText.text);
        Destroy(gameObject);
    }
}
