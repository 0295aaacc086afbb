/*
 * Lights lamps in tiers: each state turns on its own lamp and all lower ones, so SlamLamp lights
 * all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class LampController : MonoBehaviour
{
    public enum LampState
    {
        DefaultLamp = 0,
        SpecialLamp,
        SlamLamp
    }

    public GameObject DefaultLamp;
    public GameObject SpecialLamp;
    public GameObject SlamLamp;

    /// <summary>
    /// This only activates lamps; those already on stay on until CloseLamp turns all three off, so
    /// dropping to a lower tier needs CloseLamp first.
    /// </summary>
    public void SetLampState(LampState type)
    {
        switch (type)
        {
            case LampState.DefaultLamp:
                DefaultLamp.SetActive(true);
                break;
            case LampState.SpecialLamp:
                DefaultLamp.SetActive(true);
                SpecialLamp.SetActive(true);
                break;
            case LampState.SlamLamp:
                DefaultLamp.SetActive(true);
                SpecialLamp.SetActive(true);
                SlamLamp.SetActive(true);
                break;
            default:
                break;
        }
    }
    public void CloseLamp()
    {
        DefaultLamp.SetActive(false);
        SpecialLamp.SetActive(false);
        SlamLamp.SetActive(false);
    }
}
