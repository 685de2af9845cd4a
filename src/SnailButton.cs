/*
 * A Button subclass with no added behavior, giving a separate component type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnailButton : Button {
  public SnailButton() : base() {

  }
}
