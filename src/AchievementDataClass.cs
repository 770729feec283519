/*
 * Serializable record of one achievement, with its id set on construction.
 */
using System;

[Serializable]
public class AchievementDataClass 
{
	public int _id;
	public string _name;
	public float _goal;
	public int _achieved;
	public float _progress;
	public AchievementDataClass(int id)
	{
		_id = id;
	}
}
