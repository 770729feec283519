/// <summary>
/// Serializable record of one drink's configuration values; it holds data only, with no behavior.
/// </summary>
[System.Serializable]
public class DrinkDataClass 
{
	//Configurational stuffs
	public int _stageId;
	public string _name;
	public string _type;
	public int _baseUpgradeCost;
	public int _baseFoodPrice;
	public string _desc;
	public int _unlockAt;
}
