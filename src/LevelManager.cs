[System.Serializable]
public class LevelManager
{
	// One instance for the whole run: it outlives every scene load.
	public static LevelManager Instance = new LevelManager ();

	public LevelManager currentLevel;
	public int levelNumber;
	public int gameEnvirement;
	public int PlayerPosition;
	public int EnemyWave;
	public int enemycount;
	public int benemycount;
}
