/// <summary>
/// Shown when the player finishes a level.
/// </summary>
public class OverlayLevelComplete : OverlayLevel {
}
