using UnityEngine;

public class WorldGravity : MonoBehaviour {
    private Rigidbody rb;
    public float gravityForce = 9.8f;
    // Awake is called before Start
    void Awake() {
        rb = GetComponent<Rigidbody>();
    }

    // FixedUpdate is called each physics step
    void FixedUpdate() {
        Vector3 toCentre = Vector3.zero - this.transform.position;
        // The pull grows with distance from the origin and vanishes at the centre.
        rb.AddForce(toCentre * gravityForce);
    }
}
