using UnityEngine;

public class CameraController : MonoBehaviour {
    private GameObject player;

    // Start is called before the first frame update
    void Start() {
        //camera setup
        this.player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update() {
        // Sits on the ray from the world centre through the player, distanceToWorld units out.
        transform.position = player.transform.position.normalized * distanceToWorld;
        transform.LookAt(Vector3.zero);
    }

    public float distanceToWorld = 30.0f;

}
