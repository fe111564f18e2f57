using UnityEngine;

public class MissionDefinition : MonoBehaviour {

	/// <summary>
	/// The key written on completion is "Mission" + num + "Complete", so num must be unique among
	/// one-time missions.
	/// </summary>
	public bool oneTimeMission;			// complete gain only 1 time (true), or each time (false)
    public int num;				        // the player can not restart complete mission

    public Sprite picture;		        // miniature  for the panel mission
    public string brief;			    // summary for the panel mission
    public int rewardMoney;		        // rewarding for the mission
	/// <summary>
	/// 0 or less makes the mission untimed.
	/// </summary>
	public float timeToWin;		        // time limit for mission
}
