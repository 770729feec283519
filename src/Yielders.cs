using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One WaitForSeconds per duration, kept so coroutines do not allocate a new one on every wait.
/// </summary>
public static class Yielders
{
	static Dictionary<float, WaitForSeconds> _waits = new Dictionary<float, WaitForSeconds>();

	public static WaitForSeconds Get(float seconds)
	{
		WaitForSeconds wait;
		if (!_waits.TryGetValue(seconds, out wait))
		{
			wait = new WaitForSeconds(seconds);
			_waits[seconds] = wait;
		}
		return wait;
	}
}
