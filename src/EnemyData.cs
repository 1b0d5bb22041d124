using System.Collections.Generic;

/// <summary>
/// One enemy kind of a wave, read from columnCount cells of a table row:
/// enemy id (prefab Prefabs/Enemies/Zombie id), count, spawn weight, spawn ids ("0,2": indices
/// into the wave manager's spawns), hp, damage, speed, attack period, attack distance, points.
/// </summary>
public class EnemyData {
	internal const int columnCount = 10;
	
	private int enemyID;
	private int enemyCount;
	private int spawnProbability;
	private int[] spawnIDs;
	private int hp;
	private float damage;
	private float speed;
	private float attackPeriod;
	private float attackDistance;
	private int points;
	
	public EnemyData (string[] columns, int start) {
		enemyID = WaveData.ParseInt(columns, start);
		enemyCount = WaveData.ParseInt(columns, start + 1);
		spawnProbability = WaveData.ParseInt(columns, start + 2);
		
		List<int> ids = new List<int>();
		string[] idTexts = columns[start + 3].Split(',');
		for (int i = 0; i < idTexts.Length; i++) {
			int id;
			if (int.TryParse(idTexts[i].Trim(), out id)) {
				ids.Add(id);
			}
		}
		// Without a listed spawn the enemy comes from the first one.
		if (ids.Count == 0) {
			ids.Add(0);
		}
		spawnIDs = ids.ToArray();
		
		hp = WaveData.ParseInt(columns, start + 4);
		damage = WaveData.ParseFloat(columns, start + 5);
		speed = WaveData.ParseFloat(columns, start + 6);
		attackPeriod = WaveData.ParseFloat(columns, start + 7);
		attackDistance = WaveData.ParseFloat(columns, start + 8);
		points = WaveData.ParseInt(columns, start + 9);
	}
	public int GetEnemyID () {
		return enemyID;
	}
	public int GetEnemyCount () {
		return enemyCount;
	}
	public int GetSpawnProbability () {
		return spawnProbability;
	}
	public int GetSpawnCount () {
		return spawnIDs.Length;
	}
	public int GetSpawnID (int index) {
		return spawnIDs[index];
	}
	public int GetHP () {
		return hp;
	}
	public float GetDamage () {
		return damage;
	}
	public float GetSpeed () {
		return speed;
	}
	public float GetAttackPeriod () {
		return attackPeriod;
	}
	public float GetAttackDistance () {
		return attackDistance;
	}
	public int GetPoints () {
		return points;
	}
}
