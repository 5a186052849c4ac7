 /*
  * Drifts the meteor along VectorMeteor at SpeedMeteor units per second in its local space.
  */
 using UnityEngine;

public class meteor : MonoBehaviour {

    public Vector3 VectorMeteor;
    public float SpeedMeteor;
	
	void Start () {
	
	}
	
	void Update () 
    {
        transform.Translate(VectorMeteor * SpeedMeteor * Time.deltaTime);
	}
}
