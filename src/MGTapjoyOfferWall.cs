/*
 * A UI click handler that opens the Tapjoy offer wall through the manager singleton.
 */
using UnityEngine;

public class MGTapjoyOfferWall : MonoBehaviour {
	public void OnClick () {
		MGTapjoyManager.getInstance ().ShowOfferWall ();
	}
}
