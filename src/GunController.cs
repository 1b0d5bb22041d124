using UnityEngine;

/// <summary>
/// The player's gun: fires while a touch is held on the right third of the screen, at most once
/// per shotPeriod, and reloads over reloadTime when the clip is empty.
/// </summary>
public class GunController : MonoBehaviour {
    public static GunController instance;
    public float damage = 25;
    public float shotPeriod = 0.2f;
    public int clipSize = 30;
    public float reloadTime = 2;
    public float range = 200;

    int roundsLeft;
    float shotTime;
    float reloadLeft;
    bool reloading;
    bool paused;
    bool firing;
    int fingerId;
    float startTime;

    void Awake () {
        instance = this;
        roundsLeft = clipSize;
    }

    void Update () {
        if (paused || Global.gameOver || GameInterface.instance.tutorial.activeSelf) {
            StopShooting();
            return;
        }

        if (shotTime > 0) {
            shotTime -= Time.deltaTime;
        }
        if (reloading) {
            reloadLeft -= Time.deltaTime;
            if (reloadLeft <= 0) {
                reloading = false;
                roundsLeft = clipSize;
            }
        }

        UpdateFiringTouch();
        if (firing && !reloading && shotTime <= 0) {
            Shoot();
        }

        if (reloading) {
            GameInterface.instance.SetGunProgress(1f - reloadLeft / reloadTime, 0);
        } else {
            GameInterface.instance.SetGunProgress((float)roundsLeft / clipSize, roundsLeft);
        }
    }

    /// <summary>
    /// Keeps the finger that started firing while it stays on the right third; otherwise takes any
    /// other touch there as a new firing touch.
    /// </summary>
    void UpdateFiringTouch () {
        if (firing) {
            for (int i = 0; i < Input.touchCount; i++) {
                if (Input.GetTouch(i).fingerId == fingerId && OnFireSide(Input.GetTouch(i).position)) {
                    return;
                }
            }
            firing = false;
        }
        for (int i = 0; i < Input.touchCount; i++) {
            if (OnFireSide(Input.GetTouch(i).position)) {
                firing = true;
                fingerId = Input.GetTouch(i).fingerId;
                startTime = Time.time;
                return;
            }
        }
    }

    // The exact complement of PlayerController's look area (x < Screen.width / 3 * 2).
    bool OnFireSide (Vector2 position) {
        return position.x >= Screen.width / 3 * 2;
    }

    void Shoot () {
        shotTime = shotPeriod;
        roundsLeft--;

        Camera playerCamera = PlayerController.instance.playerCamera;
        Ray ray = playerCamera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
        RaycastHit hit;
        // Only the Default layer, so interface colliders never stop a shot.
        if (Physics.Raycast(ray, out hit, range, 1 << 0)) {
            // The collider may sit on a child of the zombie.
            Transform hitTransform = hit.collider.transform;
            while (hitTransform != null) {
                EnemyController enemy = hitTransform.GetComponent<EnemyController>();
                if (enemy != null) {
                    enemy.SetDamage(damage);
                    break;
                }
                hitTransform = hitTransform.parent;
            }
        }

        if (roundsLeft <= 0) {
            reloading = true;
            reloadLeft = reloadTime;
        }
    }

    /// <summary>
    /// Seconds since the current firing touch began; 0 when not firing.
    /// </summary>
    public float GetStartTimeDelta () {
        if (!firing) {
            return 0;
        }
        return Time.time - startTime;
    }

    public void Pause (bool value) {
        paused = value;
        if (paused) {
            StopShooting();
        }
    }

    public void StopShooting () {
        firing = false;
    }
}
