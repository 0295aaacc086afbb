/*
 * Watches BulletFactory for client bullets still pending and reacts to connection state changes.
 * CheckNetWorkQualityEx starts a polling coroutine when no warning is showing. Each second that at
 * least one client bullet remains, the coroutine raises a counter, shows a warning with it, and
 * asks the server to check each client bullet. At ten it disposes the proxy and returns to the
 * main page. When no client bullets remain, the warning is removed and the counter reset.
 */
using UnityEngine;
using Pomelo.DotNetClient;
using UniRx;
using System.Collections;
using System.Collections.Generic;

public class NetWorkQualityControl
{
    private Transform _WaitingMessageText;

    /// <summary>
    /// Seconds counted while client bullets remain. It is reset when the loop ends with a warning
    /// showing.
    /// </summary>
    private int CheckNetWorkQualityCount;

    private Transform DialogParent;

    public NetWorkQualityControl(Transform dialogParent)
    {
        DialogParent = dialogParent;
    }

    /// <summary>
    /// True while no warning text is on screen. StartCoroutine runs the coroutine up to its first
    /// yield at once, so the text exists before CheckNetWorkQualityEx returns, which stops a second
    /// coroutine from starting.
    /// </summary>
    public bool IsHeighNetWorkQuality
    {
        get
        {
            return _WaitingMessageText == null;
        }
    }

    public void CheckNetWorkQualityEx()
    {
        if (IsHeighNetWorkQuality)
        {
            GameControler.Instance.StartCoroutine(CheckNetWorkQuality());
        }
    }

    private IEnumerator CheckNetWorkQuality()
    {
        while (BulletFactory.Instance.ClientBulletCount >= 1)
        {
            CheckNetWorkQualityCount++;
            // The first pass only creates the warning. Bullet checks and the ten-count limit start
            // on the second pass.
            if (_WaitingMessageText == null)
            {
                _WaitingMessageText = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.MessageText);
                _WaitingMessageText.SetParent(DialogParent, false);
                _WaitingMessageText.GetComponent<MessageText>().Show(string.Format(Word.NetWorkWarningText, CheckNetWorkQualityCount));
            }
            else
            {
                _WaitingMessageText.GetComponent<MessageText>().Show(string.Format(Word.NetWorkWarningText, CheckNetWorkQualityCount));
                // Reached on the tenth pass, about nine seconds after the warning first appeared.
                // Leaving for the main page also ends the wait.
                if (CheckNetWorkQualityCount >= 10)
                {
                    ServerProxy.Dispose();
                    SceneControler.Go2MainPage();
                    yield break;
                }
                if (CheckNetWorkQualityCount >= 1)
                {
                    // Each client bullet in the pool is sent for checking by its ClientBulletID as
                    // a string.
                    foreach (var value in BulletFactory.Instance.BulletPool)
                    {
                        if (value.Value.Config.IsClientBullet)
                        {
                            GameControler.Instance.CheckBullet(value.Value.Config.ClientBulletID.ToString());
                        }
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }
        if (_WaitingMessageText != null)
        {
            FXFactory.Instance.DeSpwan(_WaitingMessageText);
            CheckNetWorkQualityCount = 0;
            _WaitingMessageText = null;
        }
    }

    public void NetWorkStateChanged(NetWorkState state)
    {
        // The handling is posted through UniRx's MainThreadDispatcher, so the dialogs and scene
        // changes below run on Unity's main thread whichever thread reports the state.
        MainThreadDispatcher.Post(() =>
        {
            // Connection loss returns to the main page; a login elsewhere or a server kick
            // goes back to login. In every case the proxy is disposed before the dialog is shown.
            if (state == NetWorkState.Disconnected)
            {
                ServerProxy.Dispose();
                MessageBox.ShowDialog(Word.DisConnectWithServer, MessageBox.StyleEnum.OK, (bool isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2MainPage();
                    }
                });
            }
            else if (state == NetWorkState.Kick)
            {
                ServerProxy.Dispose();
                MessageBox.ShowDialog(Word.Kick, MessageBox.StyleEnum.OK, (bool isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
            else if (state == NetWorkState.KickByServer)
            {
                ServerProxy.Dispose();
                MessageBox.ShowDialog(Word.KickByServer, MessageBox.StyleEnum.OK, (bool isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
        });
    }
}
