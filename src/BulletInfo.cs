using UnityEngine;

/// <summary>
/// Holds one shot's data; constructor arguments fill the fields in order.
/// </summary>
[System.Serializable]
public class BulletInfo {
    public bool WasYou;
    public RaycastHit RayHit;
	public Vector3 Origin;
	public Vector3 LocalHit;
	public BulletInfo(bool W, RaycastHit R, Vector3 O, Vector3 L) {
		WasYou = W;
		RayHit = R;
		Origin = O;
		LocalHit = L;
	}
}
