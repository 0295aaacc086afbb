/*
 * Lets the player pick a payment way and reports it to the subscriber through SelectedPayWay. A
 * way button reports the chosen enum value, the close button reports Invalide, and a left click
 * outside the window closes the dialog without reporting anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayWay : DialogBase {
    public GenericDelegate<PayWayEnum> SelectedPayWay;//父组件订阅，用来当选择完支付以后CAllBack回调
    protected override void OnCreate() {
    }
    protected override void OnDispose() {
    }
    public void OnClick(int way) {
        // The dialog closes before the subscriber is called.
        Close();
        if (SelectedPayWay != null) {
            // The int from the button is cast directly to PayWayEnum, so 1 means AliPay and 0
            // means Invalide.
            SelectedPayWay((PayWayEnum)way);
        }
    }
    public void OnClickCloseButton() {
        Close();
        if (SelectedPayWay != null) {
            SelectedPayWay(PayWayEnum.Invalide);
        }
    }

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 mousePos2D = new Vector2(mouseWorldPos.x, mouseWorldPos.y);
            // Casts at the clicked point, and a hit on any collider named Grid counts as a click
            // inside the window.
            RaycastHit2D[] ray = Physics2D.RaycastAll(mousePos2D, Vector2.zero);
            bool click_window_inside = false;
            if (ray != null) {
                foreach (var item in ray) {
                    if (item.collider != null) {
                        if (item.collider.transform.name == "Grid") {
                            click_window_inside = true;
                        }
                    }
                }
            }
            if (!click_window_inside) {
                Close();
            }
        }
    }

    public enum PayWayEnum {
        Invalide = 0,
        AliPay = 1,
        WChatPay = 2,
        AiPay = 3
    }
}
