/*
 * Fires bullets from Bulletspawner228 while Space is held and ammo remains. A coroutine that
 * restarts itself sets FireBool every FireRate seconds, and each shot clears it, so at most one
 * bullet leaves per interval.
 */
using UnityEngine;
using System.Collections;

public class BulletSpawner : MonoBehaviour {

    public Transform Bulletspawner228;
    public GameObject Bullet228;
    public float ammo;
    public float FireRate;
    public bool FireBool;

    void OnGUI()
    {
        GUI.Label(new Rect(25f, 25f, 75f, 50f), "Ammo: " + ammo);
    }

    void Start()
    {
        StartCoroutine(FireRateNum());
    }

	void Update () {

        if (Input.GetKey(KeyCode.Space) && ammo > 0 && FireBool == true)
        {
            GameObject bullet = Instantiate(Bullet228, Bulletspawner228.position, Bulletspawner228.rotation);
            // Each spawned bullet is removed 15 seconds after it appears.
            Destroy(bullet, 15);
            ammo--;
            FireBool = false;
        }

	}

    IEnumerator FireRateNum()
    {
        yield return new WaitForSeconds(FireRate);
        FireBool = true;
        returnFire();
    }

    void returnFire()
    {
        StartCoroutine(FireRateNum());
    }
}
