/*
 * Runs a countdown button for the bank safe as a three-state machine. Show starts a 60-second
 * LeanTween countdown that rewrites WordText on each tick, and when it finishes the state becomes
 * Completed and shows the ready text. Hidden or a successful claim moves to End, which cancels the
 * tweens and hides the button. A click while waiting calls GetBrokenSafePay, and a click once
 * completed claims the safe.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankSafeButton : MonoBehaviour {
    private const float BankWaitTime = 60f;//多少秒后可以领取
    public Text WordText;

    private enum WaitSatus {
        Waiting = 0,
        Completed,
        End,
    }
    private WaitSatus _status = WaitSatus.End;
    private WaitSatus Status {
        get {
            return _status;
        }
        set {
            // The setter runs the matching OnWait, OnCompleted or OnEnd handler only when the
            // state really changes, so calling Show again while Waiting does not restart the
            // countdown.
            if(_status != value) {
                _status = value;
                switch (value) {
                case WaitSatus.Waiting:
                    OnWait();
                    break;
                case WaitSatus.Completed:
                    OnCompleted();
                    break;
                case WaitSatus.End:
                    OnEnd();
                    break;
                }
            }
        }
    }

    public void Show() {
        if(Status != WaitSatus.Completed) {
            Status = WaitSatus.Waiting;
        }
    }

    public void Hidden() {
        Status = WaitSatus.End;
    }

    public void OnWait() {
        this.gameObject.SetActive(true);
        // The countdown value is truncated for display, so 59.7 seconds left reads as 59.
        LeanTween.value(gameObject, delegate(float v) {
            WordText.text = string.Format(Word.BankSafeWaitingText, (int)v);     
        }, BankWaitTime, 0, BankWaitTime).onComplete = delegate() {
            Status = WaitSatus.Completed;
        };
    }

    public void OnCompleted() {
        LeanTween.cancel(gameObject);
        WordText.text = Word.BankSafeWaitingCompletedText;
    }

    public void OnEnd() {
        LeanTween.cancel(gameObject);
        this.gameObject.SetActive(false);
    }

    public void OnClick() {
        if (Status == WaitSatus.Waiting) {
            Debug.Log("banksafe");
            GameControler.Instance.GetBrokenSafePay(true, false);
        } else if(Status == WaitSatus.Completed) {
            GameControler.Instance.ApplyBankSafe();
            Status = WaitSatus.End;
        }
    }
}
