/*
 * Places an enemy at a random point in a square of half-width spawnAreaSize around this transform,
 * then registers it in the first free slot of Navigator.enemies.
 */
using UnityEngine;

public class SpawnController : MonoBehaviour {
    public float spawnAreaSize = 1;
    public void Spawn (GameObject enemy) {
        Vector3 newPos = transform.position + new Vector3(Random.Range(-spawnAreaSize, spawnAreaSize), 0, Random.Range(-spawnAreaSize, spawnAreaSize));
        // Only x and z are randomised; the enemy keeps its own height.
        newPos.y = enemy.transform.position.y;
        enemy.transform.position = newPos;
        AddToNavi(enemy);
    }
    public void AddToNavi (GameObject obj) {
        // If no slot is null, the enemy is not registered.
        for (int i = 0; i < Navigator.enemies.Length; i++) {
            if (Navigator.enemies[i] == null) {
                Navigator.enemies[i] = obj;
                return;
            }
        }
    }
}
