/*
 * Moves the enemy continuously along EnemyMoving at SpeedEnemy and turns it by EnemyRotation every
 * two seconds. Because Translate uses local space, each turn changes the direction of the movement
 * that follows.
 */
using UnityEngine;
using System.Collections;

public class EnemyMove : MonoBehaviour {

    public Vector3 EnemyMoving;
    public Vector3 EnemyRotation;
    public float SpeedEnemy;

    void Start ()
    {
        StartCoroutine(EnemyTimer());
    }

    void Update ()
    {
        transform.Translate(EnemyMoving * SpeedEnemy * Time.deltaTime);
    }

    IEnumerator EnemyTimer()
    {
        yield return new WaitForSeconds(2f);
        transform.Rotate (EnemyRotation);
        returnEnemyTimer();
    }

    void returnEnemyTimer()
    {
        StartCoroutine(EnemyTimer());
    }
}
