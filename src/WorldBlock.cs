using UnityEngine;

/// <summary>
/// Spins the block around x at 60.36 degrees per second times WorldSpeed, but only while the race
/// runs, time is not paused, and rotation is allowed.
/// </summary>
public class WorldBlock : MonoBehaviour {

	public bool InitialBlock;

	void LateUpdate()
	{
		if(RaceManager.Instance.StartRace && Time.timeScale > 0 && RaceManager.Instance.canRotate)
		{
			transform.Rotate(new Vector3(Time.deltaTime * 60.36f * RaceManager.Instance.WorldSpeed,0,0));
		}
	}
}
