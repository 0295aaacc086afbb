using UnityEngine;

/// <summary>
/// Loading overlay of a dialog waiting for the server; after TimeOut seconds it calls
/// TimeOutHandler once.
/// </summary>
public class CrazyLoading : MonoBehaviour
{
    public float TimeOut = 10f;
    public GenericDelegate TimeOutHandler;

    private float _shownTime;

    private void OnEnable()
    {
        _shownTime = 0;
    }

    private void OnDisable()
    {
        // A pooled overlay must not keep the handler of the dialog that used it last.
        TimeOutHandler = null;
    }

    private void Update()
    {
        _shownTime += Time.deltaTime;
        if (_shownTime >= TimeOut && TimeOutHandler != null)
        {
            GenericDelegate handler = TimeOutHandler;
            TimeOutHandler = null;
            handler();
        }
    }
}
