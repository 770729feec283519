/*
 * Serializable record of one stage's configuration numbers, including star and reward values, with
 * its id set on construction.
 */
using System;

[Serializable]
public class StageDataClass 
{
	public int _id;
	public int _chapter;
	public int _stage;
	public int _time;
	public int _goal;
	public int _wave;
	public int _star1;
	public int _star2;
	public int _star3;
	public int _gold_reward;
	public int _diamond_reward;
	public StageDataClass(int id)
	{
		_id = id;
	}
}
