/*
 * Serializable record of one micro achievement, with its id set on construction; data only.
 */
using System;

[Serializable]
public class MicroAchievementDataClass 
{
	public int _id;
	public string _name;
	public string _objective;
	public float _goal;
	public string _description;
	public float _buff;
	public MicroAchievementDataClass(int id)
	{
		_id = id;
	}
}
