/*
 * Turns the coin purchase overlay into a "you need more" prompt that shows how many coins are
 * needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayCoinIAP : OverlayBox {
  [SerializeField]
  private Graphic defaultHeader;
  [SerializeField]
  private Graphic youNeedOrbsHeader;
  [SerializeField]
  private Text title;

  public void setNeededCoins(int numOfCoins) {
    defaultHeader.gameObject.SetActive(false);
    youNeedOrbsHeader.gameObject.SetActive(true);
    // Once the token has been replaced it is gone from the title, so later calls keep the first
    // count.
    title.text = title.text.Replace("[COINS]", numOfCoins.ToString());
  }
}
