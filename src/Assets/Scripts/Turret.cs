/*
 * Fires a bullet from BulletTurretSpawner every FireRate seconds, with the first shot one interval
 * after Start. The coroutine starts a fresh copy of itself after each shot, which keeps the cycle
 * going.
 */
using UnityEngine;
using System.Collections;

public class Turret : MonoBehaviour {

    public Transform BulletTurretSpawner;
    public GameObject Bullet228;
    public float FireRate;

    void Start()
    {
        StartCoroutine(FireRateFunction());
    }

    IEnumerator FireRateFunction()
    {
        yield return new WaitForSeconds(FireRate);
        Fire();
        returnFire();
    }

    void returnFire()
    {
        StartCoroutine(FireRateFunction());
    }

    void Fire()
    {
        GameObject bullet = Instantiate(Bullet228, BulletTurretSpawner.position, BulletTurretSpawner.rotation);
        // Each bullet is destroyed 15 seconds after it is spawned.
        Destroy(bullet, 15);
    }

}
