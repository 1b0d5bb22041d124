/*
 * Runs endless mode by drawing waves at random from a pool built from the survival wave data,
 * weighted by each wave's probability. A finished wave leaves the pool and its weight is
 * subtracted. When the pool is empty it is rebuilt, so every wave plays once before any repeats.
 * Every wavesCountToProgress picks raise progress by one, and each step adds hpProgress and
 * damageProgress to every enemy spawned. Each kill adds the enemy's points to the player.
 */
using UnityEngine;
using System.Collections;

public class SurvivalWavesController : WavesController {
    public int wavesCountToProgress;
    public int hpProgress;
    public float damageProgress;
    private ArrayList waves = new ArrayList();
    private float totalProbability = 0;
    private float time;
    private int waveCount = 0;
    private int progress = 0;
    void Start () {
        CreateWaveList();
        RandomWave();
    }
    void CreateWaveList () {
        totalProbability = 0;
        waves = new ArrayList();
        for (int i = 0; i < ContentData.GetSurvivalWavesCount(); i++) {
            Wave wave = new Wave(ContentData.GetSurvivalWave(i));
            waves.Add(wave);
            totalProbability += wave.GetPropability();
        }
    }
    void RandomWave () {
        // Weighted pick: the first wave whose running total of probabilities reaches the roll is
        // chosen; the last wave when float drift leaves the roll above every total.
        float random = Random.Range(0, totalProbability);
        float probability = 0;
        for (int i = 0; i < waves.Count; i++) {
            probability += ((Wave)waves[i]).GetPropability();
            if (random <= probability || i == waves.Count - 1) {
                currentWaveIndex = i;
                waveCount++;
                // For example, with wavesCountToProgress at 3, the 3rd, 6th and 9th picks each add
                // one step; a value of zero turns scaling off.
                if (waveCount != 0 && wavesCountToProgress != 0 && (waveCount % wavesCountToProgress) == 0) {
                    progress++;
                }
                break;
            }
        }
    }
    void Update () {
        if (Global.gameOver) {
            return;
        }
        time -= Time.deltaTime;
        if (time <= 0 && enemyList.Count < ((Wave)waves[currentWaveIndex]).GetMaxEnemyInScene()) {
            // For example, with progress 2 and hpProgress 10, each enemy spawns with 20 extra HP.
            var enemy = ((Wave)waves[currentWaveIndex]).SpawnEnemy(progress * hpProgress, progress * damageProgress);
            if (enemy != null) {
                enemyList.Add(enemy);
                time = ((Wave)waves[currentWaveIndex]).GetSpawnPeriod();
            }
        }
    }
    public override void EnemyKilled (GameObject enemy) {
        enemyList.Remove(enemy);
        PlayerController.instance.points += enemy.GetComponent<EnemyController>().points;
        if (enemyList.Count == 0 && ((Wave)waves[currentWaveIndex]).GetTotalEnemyToAddCount() == 0) {
            // The wave's weight is removed before the wave itself, so the next RandomWave roll
            // covers only the waves that remain.
            totalProbability -= ((Wave)waves[currentWaveIndex]).GetPropability();
            waves.RemoveAt(currentWaveIndex);
            if (waves.Count == 0) {
                CreateWaveList();
            }
            RandomWave();
        }
    }
}
