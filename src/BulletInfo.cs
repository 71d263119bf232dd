/*
 * Serializable record of one shot: whether it was yours, its raycast hit, origin and local hit
 * point.
 */
using UnityEngine;

[System.Serializable]
public class BulletInfo {
    public bool WasYou;
    public RaycastHit RayHit;
	public Vector3 Origin;
	public Vector3 LocalHit;
	public BulletInfo(bool WasYou, RaycastHit RayHit, Vector3 Origin, Vector3 LocalHit) {
		this.WasYou = WasYou;
		this.RayHit = RayHit;
		this.Origin = Origin;
		this.LocalHit = LocalHit;
	}
}
