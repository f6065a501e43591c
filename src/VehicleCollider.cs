/*
 * When this object enters a trigger on layer 12, it reports a red-light violation, unless its
 * forward axis points along the other object's right axis.
 */
using UnityEngine;



public class VehicleCollider : MonoBehaviour
{
    Vector3 from = Vector3.zero;
    Vector3 to = Vector3.zero;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(from, to);

    }

    void OnCollisionEnter(Collision col)
    {
    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.layer == 12)
        {
            float myAngle = Vector3.Dot(transform.forward, col.gameObject.transform.right);
            // A dot product above zero returns early; zero or below reports the violation.
            if (myAngle > 0)
            {
                Debug.Log("NOPE");
                return;
            }

            GameController.getInstance().redLight();
        }
    }
}
