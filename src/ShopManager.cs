using UnityEngine;
using Billing;

/// <summary>
/// Holds the store: system answers purchases and ownership.
/// </summary>
public class ShopManager : MonoBehaviour {

	public static ShopManager script;

	public BillingSystem system;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
		system = new BillingSystem();
	}
}
