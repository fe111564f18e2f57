using UnityEngine;
using System.Collections.Generic;

//  mission location
public class MissionPlace : MonoBehaviour {

	public Transform missionPointsContainer;			// collection of checkpoints

	List<Transform> missionPlaces = new List<Transform> ();
	List<Transform> missionPoints = new List<Transform> ();

	// Download mission place and mission points
	void Start () {
		foreach (Transform trans in transform) {
			missionPlaces.Add(trans);
		}

		foreach (Transform trans in missionPointsContainer) {
			missionPoints.Add(trans);
		}

		// Needs at least as many places as points; with fewer, Random.Range(0, 0) gives 0 and the
		// indexing throws.
		for (int i = 0; i < missionPoints.Count; i++) {
			int index = Random.Range(0, missionPlaces.Count);
			missionPoints[i].position = missionPlaces[index].position;
			missionPoints[i].rotation = missionPlaces[index].rotation;

			// Removing the used place keeps two points from sharing a spot.
			missionPlaces.Remove(missionPlaces[index]); // that would not be repeated position checkpoints
		}

	}
}
