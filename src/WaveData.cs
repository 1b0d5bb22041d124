using System.Collections;
using System.Globalization;

/// <summary>
/// One wave, read from a tab-separated table row:
/// 0 level id (or wave number), 1 spawn period (s), 2 new wave period (s), 3 max enemies in scene,
/// 4 probability (survival weight), then one group of EnemyData.columnCount columns per enemy kind.
/// </summary>
public class WaveData {
	private const int enemyStartColumn = 5;
	
	private float spawnPeriod;
	private float newWavePeriod;
	private int maxEnemyInScene;
	private float probability;
	private ArrayList enemies = new ArrayList();
	
	public void Initialize (string row) {
		string[] columns = row.TrimEnd('\r').Split('\t');
		spawnPeriod = ParseFloat(columns, 1);
		newWavePeriod = ParseFloat(columns, 2);
		maxEnemyInScene = ParseInt(columns, 3);
		probability = ParseFloat(columns, 4);
		
		enemies = new ArrayList();
		// A group starting with an empty enemy id ends the list, so rows may leave trailing groups blank.
		for (int start = enemyStartColumn; start + EnemyData.columnCount <= columns.Length; start += EnemyData.columnCount) {
			if (columns[start].Trim() == string.Empty) {
				break;
			}
			enemies.Add(new EnemyData(columns, start));
		}
	}
	public float GetSpawnPeriod () {
		return spawnPeriod;
	}
	public float GetNewWavePeriod () {
		return newWavePeriod;
	}
	public int GetMaxEnemyInScene () {
		return maxEnemyInScene;
	}
	public float GetProbability () {
		return probability;
	}
	public int GetEnemiesCount () {
		return enemies.Count;
	}
	public EnemyData GetEnemy (int index) {
		if (index < 0 || index >= enemies.Count) {
			return null;
		}
		return (EnemyData)enemies[index];
	}
	
	// Table numbers always use a dot, whatever the device's language; a missing or bad cell reads 0.
	internal static float ParseFloat (string[] columns, int index) {
		float value = 0;
		if (index < columns.Length) {
			float.TryParse(columns[index].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}
		return value;
	}
	internal static int ParseInt (string[] columns, int index) {
		int value = 0;
		if (index < columns.Length) {
			int.TryParse(columns[index].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}
		return value;
	}
}
