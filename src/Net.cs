/*
 * Turns its Fx child on or off by the FX setting, then returns itself to the net pool 0.5 seconds
 * after each enable.
 */
using UnityEngine;

public class Net : MonoBehaviour
{
    public GameObject Fx;

    private void OnStart()
    {
        OnEnable();
    }

    void OnEnable()
    {
        if (Fx != null)
        {
            Fx.SetActive(Setting.IsFXOpen);
        }
        Invoke("Dispose", 0.5f);
    }

    void Dispose()
    {
        NetFactory.Instance.DeSpwan(transform);
    }
}
