/*
 * Moves an NPC rigidbody toward the nearest active pickup and makes it infected after enough hits
 * from the player. Awake caches the player, the pickups and the rigidbody, then picks a target and
 * repeats that choice every second. FixedUpdate pushes the NPC with a random-strength force that
 * depends on its state, and OnCollisionEnter counts vida down, swapping materials until the NPC
 * reaches the Infected state.
 */
using UnityEngine;

public class NPCController : MonoBehaviour {
    enum State {
        Idle,
        Recollecting,
        Escape,
        Infected
    }
    public Transform player;
    private GameObject[] pickups;
    private GameObject optimalPickup;

    [SerializeField]
    private float optimalDistance;

    [SerializeField]
    private State currState;
    private Rigidbody rb;
    public Material[] infectedMaterial;
    private Material defaultMat;
    public float maxMoveForce = 5f;
    public float minMoveForce = 2f;
    public int vida = 3;

    private void Awake() {

        //Initialize FSM
        currState = State.Recollecting;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        pickups = GameObject.FindGameObjectsWithTag("Pickups");
        rb = GetComponent<Rigidbody>();

        // infectedMaterial must hold at least vida + 1 entries, because vida indexes it here and
        // each later hit indexes it down to 0.
        this.gameObject.GetComponent<Renderer>().sharedMaterial = infectedMaterial[vida];

        SelectTarget();

        // Choosing again every second lets the target follow the NPC as it moves, even when no
        // pickup disappears.
        InvokeRepeating("SelectTarget", 0f, 1f);

    }

    void FixedUpdate() {
        switch (currState) {
            case State.Idle:
                SelectTarget();
            break;

            case State.Recollecting:
                if (optimalPickup.activeInHierarchy) {
                    Vector3 toPickup = optimalPickup.transform.position - transform.position;
                    rb.AddForce(toPickup.normalized * Random.Range(minMoveForce, maxMoveForce));
                } else {
                    SelectTarget();
                }
            break;

            case State.Escape:
                Vector3 toPlayer = player.position - transform.position;
                rb.AddForce(toPlayer.normalized * Random.Range(minMoveForce, maxMoveForce));
            break;

            case State.Infected:

            break;

        }
    }

    public void SelectTarget() {
        // Resetting the distance makes each search start fresh, but if no pickup is active,
        // optimalPickup keeps its previous value.
        optimalDistance = 10000000f;
        for (int i = 0; i < pickups.Length; i++) {
            if (pickups[i].activeInHierarchy) {
                float dist = Vector3.Distance(this.transform.position, pickups[i].transform.position);

                if (dist < optimalDistance) {
                    optimalDistance = dist;
                    optimalPickup = pickups[i];
                }
            }

        }
    }

    /// <summary>
    /// Starting from vida 3, hits show materials 3, 2 and 1 and leave vida at 0; the fourth hit
    /// sets material 0, switches to Infected and stops the NPC.
    /// </summary>
    public void OnCollisionEnter(Collision coll) {
        if (coll.gameObject.tag == "Player" && vida == 0) {
            this.gameObject.GetComponent<Renderer>().sharedMaterial = infectedMaterial[0];
            currState = State.Infected;
            rb.velocity = Vector3.zero;

        } else if (coll.gameObject.tag == "Player" && vida > 0) {
            this.gameObject.GetComponent<Renderer>().sharedMaterial = infectedMaterial[vida];
            vida--;
        }
    }



}
