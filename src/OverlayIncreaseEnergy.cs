/*
 * Adds nothing to its box overlay base; all behaviour is inherited.
 */
using UnityEngine;
using ElsaRex.Ads;

public class OverlayIncreaseEnergy : OverlayBox {
}
