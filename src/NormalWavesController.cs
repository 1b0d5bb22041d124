/*
 * Runs a level's fixed sequence of waves. AfterAwake builds one Wave per entry in the current
 * level's data. Update spawns from the current wave on a countdown while the scene holds fewer
 * enemies than the wave allows. EnemyKilled moves to the next wave once the current one has no
 * live enemies and none left to add, and after the last wave it reports a win and saves the next
 * level index.
 */
using UnityEngine;

public class NormalWavesController : WavesController {
    private Wave[] waves;
    private float time;
    private float spawnPeriod;
    void Start () {
        
    }
    protected override void AfterAwake () {
        LevelData levelData = ContentData.GetLevelData(Global.currentLevelIndex);
        waves = new Wave[levelData.GetWaveCount()];
        for (int i = 0; i < waves.Length; i++) {
            waves[i] = new Wave(levelData.GetWave(i));
        }
    }
    void Update () {
        if (Global.gameOver) {
            return;
        }
        time -= Time.deltaTime;
        // time starts at zero, so the first enemy appears on the first frame; the timer resets
        // only after a spawn succeeds, so a null spawn is retried on the next frame.
        if (time <= 0 && enemyList.Count < waves[currentWaveIndex].GetMaxEnemyInScene()) {
            var enemy = waves[currentWaveIndex].SpawnEnemy();
            if (enemy != null) {
                enemyList.Add(enemy);
                time = waves[currentWaveIndex].GetSpawnPeriod();
            }
        }
    }
    public override void EnemyKilled (GameObject enemy) {
        if (Global.gameOver) {
            return;
        }
        enemyList.Remove(enemy);
        if (enemyList.Count == 0 && waves[currentWaveIndex].GetTotalEnemyToAddCount() == 0) {
            currentWaveIndex++;
            if (currentWaveIndex < waves.Length) {
                // The next wave waits its new-wave period before its first spawn.
                time = waves[currentWaveIndex].GetNewWavePeriod();
            } else {
                GameInterface.instance.Win();
                Global.currentLevelIndex++;
                // The saved level only moves forward, so replaying an earlier level never lowers
                // it.
                if (Global.currentLevelIndex > PlayerPrefs.GetInt(Global.PlayerPrefsName.level, 0)) {
                    PlayerPrefs.SetInt(Global.PlayerPrefsName.level, Global.currentLevelIndex);
                }
            }
        }
        GameInterface.instance.UpdateEnemyLeft();
    }
    public override int GetEnemyLeftCount () {
        if (currentWaveIndex < waves.Length) {
            int result = enemyList.Count;
            // Counts the live enemies plus every enemy still to be added in this wave and all
            // later ones.
            for (int i = currentWaveIndex; i < waves.Length; i++) {
                result += waves[i].GetTotalEnemyToAddCount();
            }
            return result;
        }
        return 0;
    }
}
