/*
 * Spins the object about Vector228 at Speed per second and reverses the spin every five seconds.
 * The first flip happens at Start, so the initial spin runs opposite to the inspector's sign.
 */
using UnityEngine;
using System.Collections;

public class Turret_rotate : MonoBehaviour {

    public Vector3 Vector228;
    public float Speed;

    void Start()
    {
        StartCoroutine(TurretTimerRotation());
    }

    void Update()
    {
        transform.Rotate(Vector228 * Speed * Time.deltaTime);
    }

    IEnumerator TurretTimerRotation()
    {
        Speed = -Speed;
        yield return new WaitForSeconds(5f);
        returnTurretTimerRotation();
    }

    void returnTurretTimerRotation()
    {
        StartCoroutine(TurretTimerRotation());
    }
}
