/*
 * Offers the eternal_energy purchase. A buy click subscribes to the shop's done and fail events
 * and starts the purchase, and whichever event fires first removes both handlers and closes the
 * overlay. OnDestroy also removes them for the case where no result arrived.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayInfiniteIAP : OverlayBox {
  [SerializeField]
  private Button _buyButton;

  public override void Awake() {
    base.Awake();
    addButtonListeners();
  }

  public override void OnDestroy() {
    removeButtonListeners();
    ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
    ShopManager.script.system.onPurchaseFail -= OnPurchaseFail;
  }

  private void addButtonListeners() {
    _buyButton.onClick.AddListener(onBuyClick);
  }

  private void removeButtonListeners() {
    _buyButton.onClick.RemoveListener(onBuyClick);
  }

  private void onBuyClick() {
    ShopManager.script.system.onPurchaseDone += OnPurchaseDone;
    ShopManager.script.system.onPurchaseFail += OnPurchaseFail;
    ShopManager.script.system.purchase("eternal_energy");
  }

  private void OnPurchaseDone() {
    ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
    ShopManager.script.system.onPurchaseFail -= OnPurchaseFail;
    close();
  }

  private void OnPurchaseFail() {
    ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
    ShopManager.script.system.onPurchaseFail -= OnPurchaseFail;
    // A failed purchase closes the overlay the same way a successful one does.
    close();
  }
}
