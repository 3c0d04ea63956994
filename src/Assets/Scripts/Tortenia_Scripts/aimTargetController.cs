/*
 * Keeps an aim reticle in front of its parent dragon. Awake records the dragon's starting height,
 * places the reticle once in local space, and detaches it unless isChild is set. An attached
 * reticle sits ahead on the dragon's local z at the height gained, clamped to 10..100, and drops
 * to just above any ground hit below the dragon. A detached one sits 2 units ahead of the dragon.
 */
using UnityEngine;

public class AimReticleController : MonoBehaviour {

	const float distanceAboveGround = 1f;
	Transform aimTransform;
	Transform dragon;
	float referenceHeight;
	bool isRendering;

	[SerializeField]
	bool isChild;

	void Awake () {
		aimTransform = transform;
		dragon = aimTransform.parent.transform;
		referenceHeight = dragon.position.y;
		isRendering   = true;

		// Runs before detaching, so this first placement is relative to the dragon.
		MaintainHeight (50f); 

		if (!isChild) {
			aimTransform.parent = null;
		}
	}

	void LateUpdate () {
		if (isChild) {
			MaintainHeight (100f); 
		}
		else {
			AdjustHeight (100f);
		}
	}
	void AdjustHeight (float raycastLength) {
		aimTransform.position = dragon.position + (dragon.forward * 2f);
	}

	void MaintainHeight (float raycastLength) {
		float yDifference = 0f;

		yDifference = dragon.position.y - referenceHeight;
		// For example, 30 units above the starting height puts the reticle 30 ahead, and 5 above
		// still gives 10.
		aimTransform.localPosition = new Vector3 (0, 0, Mathf.Clamp (yDifference, 10f, 100f));

		RaycastHit hit;
		if (Physics.Raycast (aimTransform.position, -aimTransform.up, out hit, raycastLength)) {
			if (hit.point.y < dragon.position.y) {
				if (!isRendering) {
					isRendering = true;
					aimTransform.GetComponentInChildren<MeshRenderer> ().enabled = false;
				} 
				aimTransform.GetComponentInChildren<MeshRenderer> ().enabled = false;
				aimTransform.localPosition = new Vector3 (0, dragon.InverseTransformPoint (hit.point).y + distanceAboveGround, Mathf.Clamp (yDifference, 10f, 100f));
				aimTransform.localEulerAngles = new Vector3 (-dragon.eulerAngles.x, 0 , -dragon.eulerAngles.z);
			} 
		} else if (isRendering) {
			isRendering = false;
			aimTransform.GetComponentInChildren<MeshRenderer> ().enabled = false;

		}
	}
}
