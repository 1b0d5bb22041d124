/*
 * Drives the player. Start reads purchase flags and ad-reward timestamps from PlayerPrefs to set
 * starting HP, armor, the weapon prefab and the grenade cooldown. Update turns a drag on the left
 * two-thirds of the screen into yaw and pitch on top of the starting rotation, and counts the
 * cooldown down. ThrowGranade spends the cooldown to hit every enemy in WavesController's list.
 * SetDamage drains armor before HP, shows directional blood and calls Loose when HP falls below
 * zero, pushing each new value to the GameInterface bars.
 */
using UnityEngine;
using System;

public class PlayerController : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the most recently awoken controller.
    /// </summary>
    public static PlayerController instance;
    /// <summary>
    /// hp and armor are base values; the bars show current over base, so boosted stats start above
    /// 1, e.g. 100 HP × 2.5 gives 250 / 100 = 2.5.
    /// </summary>
    public int hp;
    public int armor;
    public GameObject[] gunParents;
    public Camera playerCamera;
    public Vector3[] startRotation;
    float currentHP;
    float currentArmor;
    public AudioClip[] hitClips;
    public AudioClip[] grenadeClips;
    AudioSource hitAudioSource;
    AudioSource grenadeAudioSource;

    float sensitivityX = 2F;
    float sensitivityY = 2F;

    /// <summary>
    /// With ±360 limits and the one-step wrap in ClampAngle, yaw is effectively free while pitch
    /// stays within ±60 degrees.
    /// </summary>
    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    /// <summary>
    /// Touch positions in a 0–1000 space per axis, with y measured from the top of the screen; Temp
    /// is the trailing reference point each drag is measured from.
    /// </summary>
    Vector2 controllerPositionNext;
    Vector2 controllerPositionTemp;

    /// <summary>
    /// The previous frame's angles; each frame adds the new drag delta to them, so rotation
    /// accumulates.
    /// </summary>
    float rotationXtemp;
    float rotationYtemp;
    float rotationX;
    float rotationY;

    Quaternion originalRotation;

    /// <summary>
    /// Seconds until the grenade is ready; it starts at 0, so the first throw is available at once,
    /// and Update keeps lowering it below 0.
    /// </summary>
    float grenadeTime;
    public float grenadeUnlockTime = 60f;
    [NonSerialized]
    public int points;

    void Awake() {
        instance = this;
        Global.gameOver = false;
        LanguageData.Initialize();
        hitAudioSource = gameObject.AddComponent<AudioSource>();
        grenadeAudioSource = gameObject.AddComponent<AudioSource>();
        float soundVolume = PlayerPrefs.GetFloat(Global.PlayerPrefsName.soundVolume, 0.5f);
        grenadeAudioSource.volume = soundVolume;
        hitAudioSource.volume = soundVolume;
    }

    void Start () {
        Global.gameCount++;
        // The default preference of 5 gives 1 + 5 / 2 = 3.5.
        sensitivityX = 1 + PlayerPrefs.GetInt(Global.PlayerPrefsName.lookSensitive, 5) / 2f;
        sensitivityY = 1 + PlayerPrefs.GetInt(Global.PlayerPrefsName.lookSensitive, 5) / 2f;

        int gunIndex = 0;

        // Buying everything gives 2.5× HP and armor, the second gun and a 30-second cooldown, and
        // the individual items are not checked.
        if (PlayerPrefs.GetInt(Global.PlayerPrefsName.buyAll, 0) == 1) {
            currentHP = hp * 2.5f;
            currentArmor = armor * 2.5f;
            gunIndex = 1;
            grenadeUnlockTime = 30f;
        } else {
            // Health is 2.5× when bought, 1.5× when its video-reward timestamp is younger than
            // Global.lockTime.
            float koef = 1f;

            if (PlayerPrefs.GetInt(Global.PlayerPrefsName.health, 0) == 1) {
                koef = 2.5f;
            } else {
                // The empty check skips parsing when no reward was recorded; GetDeltaTime counts
                // unparseable text as 365 days old.
                string str = PlayerPrefs.GetString(Global.PlayerPrefsName.healthTime, string.Empty);
                if (str != string.Empty && ShopManager.instace.GetDeltaTime(str) < Global.lockTime) {
                    koef = 1.5f;
                }
            }
            currentHP = hp * koef;

            // Armor is 2× when bought or 1.5× for a recent video reward.
            if (PlayerPrefs.GetInt(Global.PlayerPrefsName.armor, 0) == 1) {
                koef = 2f;
            } else {
                string str = PlayerPrefs.GetString(Global.PlayerPrefsName.armorTime, string.Empty);
                if (str != string.Empty && ShopManager.instace.GetDeltaTime(str) < Global.lockTime) {
                    koef = 1.5f;
                }
            }
            currentArmor = armor * koef;

            gunIndex = 0;
            // The second gun comes either from a purchase or from a recent video reward.
            if (PlayerPrefs.GetInt(Global.PlayerPrefsName.gun, 0) == 1) {
                gunIndex = 1;
            } else {
                string str = PlayerPrefs.GetString(Global.PlayerPrefsName.gunTime, string.Empty);
                if (str != string.Empty && ShopManager.instace.GetDeltaTime(str) < Global.lockTime) {
                    gunIndex = 1;
                }
            }

            if (PlayerPrefs.GetInt(Global.PlayerPrefsName.grenade, 0) == 1) {
                grenadeUnlockTime = 30f;
            } else {
                string str = PlayerPrefs.GetString(Global.PlayerPrefsName.grenadeTime, string.Empty);
                if (str != string.Empty && ShopManager.instace.GetDeltaTime(str) < Global.lockTime) {
                    grenadeUnlockTime = 45f;
                }
            }
        }

        //оружие
        GameInterface.instance.healthBar.SetValue(currentHP/hp);
        GameInterface.instance.armorBar.SetValue(currentArmor/armor);
        // gunIndex 0 loads gun1 and 1 loads gun2; the instance is parented under the matching
        // gunParents entry with its local transform reset so it sits exactly on that mount.
        string path = "Prefabs/Weapons/gun" + (gunIndex + 1);
        GameObject obj = Instantiate(Resources.Load<GameObject>(path)) as GameObject;
        obj.transform.parent = gunParents[gunIndex].transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = new Vector3(1, 1, 1);

        // originalRotation is captured after the per-level facing is applied, because Update
        // builds every rotation relative to it.
        if (!Global.survival) {
            transform.localEulerAngles = startRotation[Global.currentLevelIndex];
        }
        originalRotation = transform.localRotation;
    }

    void Update () {
        // Look and grenade cooldown both freeze while the game is over, paused or the tutorial is
        // shown.
        if (Global.gameOver || Global.pause || GameInterface.instance.tutorial.activeSelf) {
            return;
        }

        for (int i = 0; i < Input.touchCount; i++) {
            // Only the first touch on the left two-thirds steers, because of the break; the
            // integer division gives 1920 / 3 * 2 = 1280 on a 1920-wide screen.
            if (Input.GetTouch(i).position.x < Screen.width / 3 * 2) {
                // A new touch only sets the reference point, so touching down does not make the
                // view jump.
                if (Input.GetTouch(i).phase == TouchPhase.Began) {
                    controllerPositionNext = new Vector2(Input.GetTouch(i).position.x / Screen.width * 1000, (Screen.height - Input.GetTouch(i).position.y) / Screen.height * 1000);
                    controllerPositionTemp = controllerPositionNext;
                } else {
                    controllerPositionNext = new Vector2(Input.GetTouch(i).position.x / Screen.width * 1000, (Screen.height - Input.GetTouch(i).position.y) / Screen.height * 1000);

                    Vector2 temp = controllerPositionNext - controllerPositionTemp;

                    // A 20-unit drag at sensitivity 3.5 and 0.016 s frame time adds 20 × 3.5 ×
                    // 0.016 = 1.12 degrees.
                    rotationX = rotationXtemp + temp.x * sensitivityX * Time.deltaTime;
                    rotationY = rotationYtemp + (-temp.y) * sensitivityY * Time.deltaTime;

                    // The reference moves halfway to the finger each frame, so after a 20-unit
                    // move a still finger keeps turning by 10, then 5, then 2.5 units' worth,
                    // easing to a stop.
                    controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.5f);
                }
                break;
            }
        }
        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);

        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);

        transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        rotationXtemp = rotationX;
        rotationYtemp = rotationY;

        // Progress is the elapsed fraction: 15 s left of 60 gives 1 − 15 / 60 = 0.75, labelled 15.
        if (grenadeTime > 0) {
            GameInterface.instance.SetGrenadeProgress(1f - grenadeTime / grenadeUnlockTime, (int)grenadeTime);
        } else {
            GameInterface.instance.SetGrenadeProgress(1f,0);
        }
        grenadeTime -= Time.deltaTime;
    }

    public void ThrowGranade() {
        if (GameInterface.instance.tutorial.activeSelf) {
            return;
        }
        // Fires only when the cooldown has run out and GunController's GetStartTimeDelta is under
        // 0.1.
        if (grenadeTime <= 0f && GunController.instance.GetStartTimeDelta() < 0.1f) {
            if (WavesController.instance.enemyList.Count > 0) {
                // One random index explodes and every other enemy in the list takes 500 damage,
                // walking the list from its end.
                int r = UnityEngine.Random.Range(0, WavesController.instance.enemyList.Count);
                for (int i = WavesController.instance.enemyList.Count - 1; i >= 0; i--) {
                    if (i != r) {
                        ((GameObject)WavesController.instance.enemyList[i]).GetComponent<EnemyController>().SetDamage(500);
                    } else {
                        ((GameObject)WavesController.instance.enemyList[i]).GetComponent<EnemyController>().Explode();
                    }
                }
            }
            // Flash, cooldown reset and sound happen even when the list is empty.
            GameInterface.instance.FlashGrenade();
            grenadeTime = grenadeUnlockTime;
            grenadeAudioSource.clip = grenadeClips[UnityEngine.Random.Range(0, grenadeClips.Length)];
            grenadeAudioSource.Play();
        }
    }

    /// <summary>
    /// Wraps once by 360 before clamping, so −370 becomes −10 and is then clamped to the limits.
    /// </summary>
    float ClampAngle(float angle, float min, float max) {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    public void SetDamage(float damage, Vector3 enemyPos) {
        // Armor soaks damage first and any overflow passes to HP: 10 armor hit for 25 leaves armor
        // at −15 and removes 15 HP, and later hits go straight to HP.
        if (currentArmor > 0) {
            currentArmor -= damage;
            GameInterface.instance.armorBar.SetValue(currentArmor/armor);
            if (currentArmor < 0) {
                currentHP += currentArmor;
                GameInterface.instance.healthBar.SetValue(currentHP/hp);
            }
        } else {
            currentHP -= damage;
            GameInterface.instance.healthBar.SetValue(currentHP/hp);
        }
        AddBlood(enemyPos);
		// A new hit clip starts only after the previous one finishes, so rapid hits do not cut
		// each other off.
		if (!hitAudioSource.isPlaying) {
			hitAudioSource.clip = hitClips[UnityEngine.Random.Range(0, hitClips.Length)];
			hitAudioSource.Play();
		}

		// Strictly below zero, so exactly 0 HP does not end the game; the gameOver check skips
		// Loose once the game is already over.
		if (currentHP < 0 && !Global.gameOver) {
			GameInterface.instance.Loose();
		}
    }

    void AddBlood(Vector3 enemyPos) {
        // Both vectors are flattened to the ground plane: offset points from the enemy toward the
        // player and view is the facing direction.
        Vector3 temp = transform.position - enemyPos;
        Vector2 offset;
        offset.x = temp.x;
        offset.y = temp.z;
        offset.Normalize();

        Vector2 view;
        view.x = transform.forward.x;
        view.y = transform.forward.z;
        view.Normalize();

        float cos = offset.x * view.x + offset.y * view.y;
        float angle = (float)Mathf.Acos(cos);
        // An enemy straight ahead gives an offset pointing back at the player, so the angle is
        // near 180.
        float result = angle * 180 / (float)Math.PI;

        // At 155 degrees or more the enemy is roughly in front and both flags are shown; below
        // that one flag is picked from the quadrants.
        if (result < 155) {
            int viewQuadant, offsetQuadant;
            // Quadrants run clockwise on the ground plane: 0 is +x/+z, 1 is +x/−z, 2 is −x/−z, 3
            // is −x/+z.
            if (view.x >= 0 && view.y >= 0) {
                viewQuadant = 0;
            } else if (view.x >= 0 && view.y < 0) {
                viewQuadant = 1;
            } else if (view.x < 0 && view.y < 0) {
                viewQuadant = 2;
            } else {
                viewQuadant = 3;
            }
            if (offset.x >= 0 && offset.y >= 0) {
                offsetQuadant = 0;
            } else if (offset.x >= 0 && offset.y < 0) {
                offsetQuadant = 1;
            } else if (offset.x < 0 && offset.y < 0) {
                offsetQuadant = 2;
            } else {
                offsetQuadant = 3;
            }
            // Same quadrant compares x components, with the comparison flipped between the +z
            // quadrants (0, 3) and the −z ones.
            if (viewQuadant == offsetQuadant) {
                if (viewQuadant==0 || viewQuadant==3) {
                    GameInterface.instance.ShowBlood(view.x <= offset.x);
                } else {
                    GameInterface.instance.ShowBlood(view.x > offset.x);
                }
            } else {
                // Opposite quadrants compare the sizes of the x components instead.
                if (Mathf.Abs(viewQuadant - offsetQuadant) == 2) {
                    if (viewQuadant == 0 || viewQuadant == 2) {
                        GameInterface.instance.ShowBlood(Mathf.Abs(view.x) >= Mathf.Abs(offset.x));
                    } else {
                        GameInterface.instance.ShowBlood(Mathf.Abs(view.x) < Mathf.Abs(offset.x));
                    }
                } else {
                    // Adjacent quadrants give true when offset lies in the next quadrant clockwise
                    // from view, e.g. view 0 with offset 1.
                    if (viewQuadant == 0) {
                        GameInterface.instance.ShowBlood(offsetQuadant == 1);
                    } else if (viewQuadant == 1) {
                        GameInterface.instance.ShowBlood(offsetQuadant == 2);
                    } else if (viewQuadant == 2) {
                        GameInterface.instance.ShowBlood(offsetQuadant == 3);
                    } else if (viewQuadant == 3) {
                        GameInterface.instance.ShowBlood(offsetQuadant == 0);
                    }
                }
            }
        } else {
            GameInterface.instance.ShowBlood(true);
            GameInterface.instance.ShowBlood(false);
        }
    }

    public float GetHP() {
        return currentHP;
    }

    public float GetArmor() {
        return currentArmor;
    }

    /// <summary>
    /// Can be negative once the cooldown has passed.
    /// </summary>
    public float GetGrenadeTime() {
        return grenadeTime;
    }
}
