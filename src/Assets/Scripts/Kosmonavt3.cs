using UnityEngine;

/// <summary>
/// Entry of a Player-tagged collider into this trigger loads scene index 3.
/// </summary>
public class Kosmonavt3 : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Application.LoadLevel(3);
        }
    }
}
