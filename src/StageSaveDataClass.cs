/// <summary>
/// Saved progress of one stage.
/// </summary>
[System.Serializable]
public class StageSaveDataClass
{
	public bool _isUnlocked;
	public int _starCount;
	public float _highScore;
}
