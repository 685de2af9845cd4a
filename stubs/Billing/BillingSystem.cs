// Stands in for the app store's billing service: it answers unpaid (every purchase fails, nothing is owned).
using System.Collections.Generic;
using UnityEngine;

namespace Billing {
	public class BillingSystem {

		public delegate void BillingEvent ();
		public event BillingEvent onPurchaseDone;
		public event BillingEvent onPurchaseFail;
		public event BillingEvent onInventoryLoaded;

		/// <summary>Seconds the store takes to answer.</summary>
		private const float DELAY = 0.5f;

		private HashSet<string> _owned = new HashSet<string>();

		public BillingSystem () {
			Host.After(DELAY, () => {
				if ( onInventoryLoaded != null ) onInventoryLoaded();
			});
		}

		public bool owns (string id) {
			return _owned.Contains(id);
		}

		public void purchase (string id) {
			Debug.Log("Store: purchase of " + id + " declined (unpaid)");
			Host.After(DELAY, () => {
				if ( onPurchaseFail != null ) onPurchaseFail();
			});
		}

		/// <summary>For a test's own call only: owns the item and raises onPurchaseDone.</summary>
		internal void Grant (string id) {
			_owned.Add(id);
			if ( onPurchaseDone != null ) onPurchaseDone();
		}
	}
}
