/*
 * Persistent HUD singleton: Awake stores it in script, and it survives scene loads. It shows one
 * set of elements on level scenes and another on the level selector, updates on each screen change
 * event, and hides itself in screen record mode. Its click handlers open the coin, settings,
 * energy and quest overlays, restart with a stamina cost, or go back to a set or default scene.
 * Once the shop reports eternal_energy as owned, at inventory load or after a purchase, the
 * stamina button is disabled and loses its click animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBasicStats : UIComponent {
  [System.FlagsAttribute]
  public enum ELEMENTS {
    SETTINGS = 1,
    OBJECTIVES_COUNT = 2,
    COINS = 4,
    ENERGY = 8,
    RESTART = 16,
    BACK = 32
  }

  public static UIBasicStats script;

  public RectTransform settings;
  public RectTransform objectivesCount;
  public RectTransform energy;
  public RectTransform back;

  public PrimaryHUDSection topCanvas;
  public PrimaryHUDSection bottomCanvas;

  private string _backDestination;

  [SerializeField]
  private Button _buttonStamina;

  public void Awake() {
    script = this;

    DontDestroyOnLoad(gameObject);
  }

  public void Start() {
    // Sets the state for the scene already loaded before subscribing to later screen changes.
    if (ScreenManager.script.isLoadedSceneLevel()) {
      setState("level");
    } else {
      setState("levelselector");
    }

    ScreenManager.script.onScreenChange += setState;

    if (ScreenRecordMode.IsOn()) {
      gameObject.SetActive(false);
    }

    ShopManager.script.system.onInventoryLoaded += OnShopReady;
    ShopManager.script.system.onPurchaseDone += OnPurchaseDone;
  }

  private void OnShopReady() {
    ShopManager.script.system.onInventoryLoaded -= OnShopReady;
    if (ShopManager.script.system.owns("eternal_energy")) {
      HasBoughtTheGame();
    }
  }

  private void OnPurchaseDone() {
    if (ShopManager.script.system.owns("eternal_energy")) {
      HasBoughtTheGame();
    }
  }

  private void HasBoughtTheGame() {
    // Stops further purchase checks once ownership is found; the inventory handler has already
    // unsubscribed itself.
    ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
    _buttonStamina.interactable = false;
    Destroy(_buttonStamina.gameObject.GetComponent<UIClickAnimation>());
  }

  /// <summary>
  /// open does nothing, and close only raises the closed event, so the HUD's visibility stays
  /// unchanged.
  /// </summary>
  public override void open() {

  }

  public override void close() {
    dispatchOnClosed();
  }

  public void onCoinsClick() {
    OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayCoinIAP>());
  }

  public void onSettingsClick() {
    OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlaySettings>());
  }

  public void onStaminaClick() {
    OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayEnergy>(), false);
  }

  public void onObjectivesClick() {
    OverlayObjective overlayObjectives = OverlayManager.script.GetOverlay<OverlayObjective>();
    overlayObjectives.title.text = "QUESTS";

    int completed = ProgressManager.script.objectiveProgress.numOfClearedObjectives();
    // A count of 1 gives "quest"; 0 or 3 give "quests".
    overlayObjectives.content.text = "You have cleared " + completed + " quest" + (completed == 1 ? "" : "s") + ",\nuse them to open lock gates.";
    OverlayManager.script.AddOverlay(overlayObjectives, false);
  }

  public void onRestart() {
    // One stamina is spent, passing getForceFromAngle of a random 0–360 value and a random 0–3
    // value, and the scene reloads whatever useStamina returns.
    StaminaManager.script.useStamina(MathUtils.getForceFromAngle(Random.value * 360, Random.value * 3), 1);
    ScreenManager.script.reloadScene();
  }

  public void setBackDestination(string scene) {
    _backDestination = scene;
  }

  public void setState(string state) {
    if (state == "levelselector") {
      setElements(ELEMENTS.SETTINGS | ELEMENTS.OBJECTIVES_COUNT | ELEMENTS.COINS | ELEMENTS.ENERGY);
    } else {
      setElements(ELEMENTS.COINS | ELEMENTS.ENERGY | ELEMENTS.RESTART | ELEMENTS.BACK);
    }
  }

  public void useBackButton() {
    // A null or empty destination falls back to "levelselector".
    string destination = (_backDestination == null || _backDestination == string.Empty) ? "levelselector" : _backDestination;

    ScreenManager.script.gotoScene(destination);
  }

  /// <summary>
  /// Each flag is tested by masking. Only SETTINGS, OBJECTIVES_COUNT, ENERGY and BACK map to
  /// objects here, so COINS and RESTART change nothing.
  /// </summary>
  private void setElements(ELEMENTS elements) {
    if ((elements & UIBasicStats.ELEMENTS.SETTINGS) == UIBasicStats.ELEMENTS.SETTINGS) {
      settings.gameObject.SetActive(true);
    } else {
      settings.gameObject.SetActive(false);
    }

    if ((elements & UIBasicStats.ELEMENTS.OBJECTIVES_COUNT) == UIBasicStats.ELEMENTS.OBJECTIVES_COUNT) {
      objectivesCount.gameObject.SetActive(true);
    } else {
      objectivesCount.gameObject.SetActive(false);
    }

    if ((elements & UIBasicStats.ELEMENTS.ENERGY) == UIBasicStats.ELEMENTS.ENERGY) {
      energy.gameObject.SetActive(true);
    } else {
      energy.gameObject.SetActive(false);
    }

    if ((elements & UIBasicStats.ELEMENTS.BACK) == UIBasicStats.ELEMENTS.BACK) {
      back.gameObject.SetActive(true);
    } else {
      back.gameObject.SetActive(false);
    }
  }
}
