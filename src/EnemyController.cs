using UnityEngine;

/// <summary>
/// A zombie: walks on the ground toward the player, stops at attackDistance and hits every
/// attackPeriod. Wave sets the fields from the level table when it spawns one.
/// </summary>
public class EnemyController : MonoBehaviour {
    public float hp;
    public float damage;
    public float speed;
    public float attackPeriod;
    public float attackDistance;
    public int points;

    bool paused;
    bool dead;
    float attackTime;

    void Update () {
        // Zombies that come while the game is paused wait too, as those paused by GameInterface do.
        if (paused || dead || Global.gameOver || Global.pause) {
            return;
        }
        // The player is followed on the ground plane only: the zombie keeps its own height.
        Vector3 target = PlayerController.instance.transform.position;
        target.y = transform.position.y;
        Vector3 offset = target - transform.position;
        float distance = offset.magnitude;
        if (distance > 0.001f) {
            transform.eulerAngles = new Vector3(0, Mathf.Atan2(offset.x, offset.z) * Mathf.Rad2Deg, 0);
        }

        if (distance > attackDistance) {
            // Never steps past the attack distance, so it stops right at its reach.
            float step = Mathf.Min(speed * Time.deltaTime, distance - attackDistance);
            transform.position = transform.position + offset * (step / distance);
        } else {
            // The first hit lands on arrival, then one every attackPeriod.
            attackTime -= Time.deltaTime;
            if (attackTime <= 0) {
                attackTime = attackPeriod;
                PlayerController.instance.SetDamage(damage, transform.position);
            }
        }
    }

    public void SetDamage (float amount) {
        if (dead) {
            return;
        }
        hp -= amount;
        if (hp <= 0) {
            Die();
        }
    }

    /// <summary>
    /// Killed by the grenade: the explosion effect shows where the zombie stands.
    /// </summary>
    public void Explode () {
        if (dead) {
            return;
        }
        GrenadeEffect effect = GameInterface.instance.grenadeEffect;
        effect.transform.position = transform.position;
        effect.Show();
        Die();
    }

    public void Pause (bool value) {
        paused = value;
    }

    void Die () {
        // dead guards against a second report, e.g. a shot and a grenade in the same frame.
        dead = true;
        WavesController.instance.EnemyKilled(gameObject);
        Destroy(gameObject);
    }
}
