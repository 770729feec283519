/// <summary>
/// Serializable plain holder of a level and two float diamond amounts.
/// </summary>
[System.Serializable]
public class DiamondUpgradeDataClass
{
	public int _level;
	public float _diamond;
	public float _toolsDiamond;
}
