using UnityEngine;

/// <summary>
/// Steers with W, D and A as the other Controls scripts do, and teleports by VectorHyper in local
/// space on each LeftShift press while HyperAmmo stays positive, spending one charge each time.
/// OnGUI shows the charges left, and a Bullet-tagged trigger loads scene index 4.
/// </summary>
public class Controls5 : MonoBehaviour
{

    public float Speed;
    public float SpeedR1;
    public float SpeedR2;
    public Vector3 Rotation228;
    public Vector3 direction;
    public GameObject Player;
    public bool T;

    public float HyperAmmo;
    public Vector3 VectorHyper;

    void OnGUI()
    {

        GUI.Label(new Rect(25f, 50f, 100f, 50f), "HyperJumps: " + HyperAmmo);

    }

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

        // Since GetKeyDown fires once per press, holding Shift cannot drain several charges.
        if (Input.GetKeyDown(KeyCode.LeftShift) && HyperAmmo > 0)
        {
            // The offset is applied all at once and is not multiplied by deltaTime.
            transform.Translate(VectorHyper);
            HyperAmmo--;
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            Destroy(col.gameObject);
            Application.LoadLevel(4);
        }
    }
}
