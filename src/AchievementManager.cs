using UnityEngine;

/// <summary>
/// Empty component; Start and Update hold no logic, so attaching it changes nothing.
/// </summary>
public class AchievementManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
