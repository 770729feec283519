using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it adds no logic to a coin.
/// </summary>
public class CoinIdle : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
