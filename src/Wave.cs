/*
 * Holds the runtime state of one wave built from its WaveData: a remaining count for each enemy
 * type and a running total of spawn weights. SpawnEnemy picks a type by weight and instantiates
 * its prefab from Resources. It then copies the stats onto the EnemyController, hands the enemy to
 * the chosen spawn point and decrements the counts. A type with none left is removed along with
 * its weight.
 */
using UnityEngine;
using System.Collections;

public class Wave {
	private WaveData waveData;
	private int totalProbability = 0;
	private int totalEnemyToAddCount = 0;
	private ArrayList enemies = new ArrayList();
	
	/// <summary>
	/// The list holds boxed copies of this struct, so any change must be written back into it.
	/// </summary>
	private struct Enemy {
		public int enemiesToAdd;
		public EnemyData enemyData;
	}
	
	public Wave(WaveData data) {
		waveData = data;
		
		for (int i = 0; i < waveData.GetEnemiesCount(); i++) {
			totalProbability += waveData.GetEnemy(i).GetSpawnProbability();
			totalEnemyToAddCount += waveData.GetEnemy(i).GetEnemyCount();
			Enemy enemy;
			enemy.enemiesToAdd = waveData.GetEnemy(i).GetEnemyCount();
			enemy.enemyData = waveData.GetEnemy(i);
			enemies.Add(enemy);
		}
	}
	public float GetSpawnPeriod () {
		return waveData.GetSpawnPeriod();
	}
	public float GetPropability () {
		return waveData.GetProbability();
	}
	public float GetNewWavePeriod () {
		return waveData.GetNewWavePeriod();
	}
	public int GetMaxEnemyInScene () {
	    return waveData.GetMaxEnemyInScene();
	}
	public int GetTotalEnemyToAddCount () {
	    return totalEnemyToAddCount;
	}
	public GameObject SpawnEnemy (int extraHP = 0, float extraDamage = 0) {
	    if (totalEnemyToAddCount == 0) {
	        return null;
	    }
		// For example, with weights 3 and 1, rolls 0 to 2 pick the first type and a roll of 3
		// picks the second.
		int random = Random.Range(0, totalProbability);
		int probability = 0;
		for (int i = 0; i < enemies.Count; i++) {
			Enemy enemy = (Enemy)enemies[i];
			probability += enemy.enemyData.GetSpawnProbability();
			if (random < probability) {
				if (enemy.enemiesToAdd > 0) {
					int spawnID = enemy.enemyData.GetSpawnID(Random.Range(0, enemy.enemyData.GetSpawnCount()));
					// A spawn index beyond the controller's spawn points yields no enemy and uses
					// up no count.
					if (spawnID >= WavesController.instance.spawns.Length) {
					    return null;
					}
					string path = "Prefabs/Enemies/Zombie";
					path += enemy.enemyData.GetEnemyID().ToString();
					GameObject zombie = Object.Instantiate(Resources.Load<GameObject>(path)) as GameObject;
					EnemyController controller = zombie.GetComponent<EnemyController>();
					controller.attackPeriod = enemy.enemyData.GetAttackPeriod();
					controller.damage = enemy.enemyData.GetDamage() + extraDamage;
					controller.hp = enemy.enemyData.GetHP() + extraHP;
					controller.speed = enemy.enemyData.GetSpeed();
					controller.attackDistance = enemy.enemyData.GetAttackDistance();
					controller.points = enemy.enemyData.GetPoints();
					WavesController.instance.spawns[spawnID].Spawn(zombie);
					totalEnemyToAddCount--;
					enemy.enemiesToAdd--;
					if (enemy.enemiesToAdd == 0) {
						totalProbability -= enemy.enemyData.GetSpawnProbability();
						enemies.RemoveAt(i);
					} else {
						// Writes the decremented copy back, since the local variable is a copy of
						// the list entry.
						enemies[i] = enemy;
					}
					return zombie;
				}
				break;
			}
		}
		return null;
	}
}
