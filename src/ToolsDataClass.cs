/*
 * Serializable tool configuration; SetUp copies the ten flat per-level effect fields into a list
 * indexed by level.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ToolsDataClass 
{
	//Configurational stuffs
	public int _stageId;
	public string _name;
	public string _type;


	public float _effectLevel_1;

	public float _effectLevel_2;

	public float _effectLevel_3;

	public float _effectLevel_4;

	public float _effectLevel_5;

	public float _effectLevel_6;

	public float _effectLevel_7;

	public float _effectLevel_8;

	public float _effectLevel_9;

	public float _effectLevel_10;

	/// <summary>
	/// Null until SetUp runs. The index equals the level, so [0] is 0 and [3] is _effectLevel_3.
	/// </summary>
	public List<float> _effectLevels;

	public int _baseUpgradeCost;
	public string _desc;
	public string _symbol;

	public void SetUp()
	{
		// A new list is made on each call, so calling SetUp again re-reads the fields instead of
		// appending to them.
		_effectLevels = new List<float>();

		_effectLevels.Add(0);
		_effectLevels.Add(_effectLevel_1);
		_effectLevels.Add(_effectLevel_2);
		_effectLevels.Add(_effectLevel_3);
		_effectLevels.Add(_effectLevel_4);
		_effectLevels.Add(_effectLevel_5);
		_effectLevels.Add(_effectLevel_6);
		_effectLevels.Add(_effectLevel_7);
		_effectLevels.Add(_effectLevel_8);
		_effectLevels.Add(_effectLevel_9);
		_effectLevels.Add(_effectLevel_10);
	}
}
