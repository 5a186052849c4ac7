/*
 * W moves the object along direction, and D and A turn it about Rotation228; every step is scaled
 * by Time.deltaTime so speeds are per second.
 */
using UnityEngine;

public class Controls2 : MonoBehaviour
{

    public float Speed;
    public float SpeedR1;
    public float SpeedR2;
    public Vector3 Rotation228;
    public Vector3 direction;
    public GameObject Player;
    public bool T;

    void Update()
    {

        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(direction * Speed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(Rotation228, SpeedR1 * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Rotate(Rotation228, SpeedR2 * Time.deltaTime);
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Being hit by a Bullet-tagged trigger removes the bullet and loads scene index 1.
        if (col.gameObject.tag == "Bullet")
        {
            Destroy(col.gameObject);
            Application.LoadLevel(1);
        }
    }
}
