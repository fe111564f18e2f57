using UnityEngine;

/// <summary>
/// A route point of the checkpoint race with the points that can follow it; Mission_01 writes the chosen one.
/// </summary>
public class CheckpointNeighbour : MonoBehaviour {

	[System.Serializable]
	public class CpNeighbour {
		public Transform point;
		public Direction dir;
	}

	public CpNeighbour[] cpNeighbour;

	[HideInInspector]
	public Direction nextDir;
	[HideInInspector]
	public Transform nextPoint;
}
