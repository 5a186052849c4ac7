/*
 * Slides the object back and forth along Vector228 by negating Speed once a second, which reverses
 * the motion in Update.
 */
using UnityEngine;
using System.Collections;

public class TurretMoveBok : MonoBehaviour {

    public Vector3 Vector228;
    public float Speed;

	void Start () 
    {
        StartCoroutine(TurretTimerMoving());
	}
	
	void Update ()
    {
        transform.Translate(Vector228 * Speed * Time.deltaTime);
	}

    IEnumerator TurretTimerMoving()
    {
        // The flip comes before the wait, so the first second already runs with the opposite of
        // the inspector's sign.
        Speed = -Speed;
        yield return new WaitForSeconds(1f);
        returnTurretTimerMoving();
    }

    void returnTurretTimerMoving()
    {
        StartCoroutine(TurretTimerMoving());
    }
}
