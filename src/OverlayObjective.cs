/*
 * Adds nothing to OverlayAlert; UIBasicStats fetches it by type to show the quest count.
 */
using UnityEngine;

public class OverlayObjective : OverlayAlert {

}
