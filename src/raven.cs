/*
 * Moves the object once along a fixed six-point zigzag, 5 units left over 8 seconds, and starts
 * turning it at chosen waypoints.
 */
using UnityEngine;
using DG.Tweening;
public class raven : MonoBehaviour {

	public Vector3[] WayPoints;
	public float Duration;

	// Use this for initialization
	void Start () {
		WayPoints = new Vector3[6];
		WayPoints [0] = transform.position;
		WayPoints [1] = transform.position + new Vector3(-1f,1f,0f);
		WayPoints [2] = transform.position + new Vector3(-2f,-1f,0f);
		WayPoints [3] = transform.position + new Vector3(-3f,1f,0f);
		WayPoints [4] = transform.position + new Vector3(-4f,-1f,0f);
		WayPoints [5] = transform.position + new Vector3(-5f,1f,0f);
		Duration = 8f;
		StartPath ();
	}

	void StartPath()
	{
		// Full3D path with a linear ease; OnWaypointChange passes each reached waypoint index to
		// OnReachWayPoint.
		transform.DOLocalPath(WayPoints, Duration, PathType.CatmullRom, PathMode.Full3D, 10, Color.white).SetEase(Ease.Linear).OnWaypointChange(OnReachWayPoint);
	}
	private void OnReachWayPoint(int i)
	{
		Debug.Log("current WayPoint "+i);
		// Index 2 starts a one-second turn to 90 degrees about Y, index 3 a turn to 90 about Z;
		// other indexes only log.
		if (i == 2) {
			transform.DOLocalRotate(new Vector3(0f,90f,0f), 1f);
		} else if (i == 3) {
			transform.DOLocalRotate (new Vector3 (0f, 0f, 90f), 1f);
		}
	}
}
