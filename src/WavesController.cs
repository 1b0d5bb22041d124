/*
 * Serves as the base wave controller, shared through a static instance. Awake registers the
 * instance and initialises ContentData before calling AfterAwake, so subclass setup can read
 * content data. It holds the spawn points, the current wave index and the live enemy list.
 */
using UnityEngine;
using System.Collections;

public class WavesController : MonoBehaviour {
    public static WavesController instance;
    public SpawnController[] spawns;
    protected int currentWaveIndex = 0;
    public ArrayList enemyList = new ArrayList();
    void Awake () {
        instance = this;
        ContentData.Initialize();
        AfterAwake();
    }
    protected virtual void AfterAwake () {

    }
    public int GetWaveIndex() {
        return currentWaveIndex;
    }
    public virtual void EnemyKilled (GameObject enemy) {

    }
    public virtual int GetEnemyLeftCount () {
        return 0;
    }
}
