// The start: builds the scene and runs its frames.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// World places the player at (0, 10, 0), pickups at x = 1.2, -1.4 and 1.6, and returns the NPC at
// the origin.
GameObject npc = World(1.2f, -1.4f, 1.6f);
npc.AddComponent<WorldGravity>();
Renderer look = npc.GetComponent<Renderer>();
Transform player = GameObject.FindGameObjectWithTag("Player").transform;
Transform camera = new GameObject().AddComponent<CameraController>().transform;
GameManager gameManager = new GameObject().AddComponent<GameManager>();
gameManager.level1 = "level1";
void Print() => Console.WriteLine($"NPC {npc.transform.position:F1} {look.sharedMaterial.name}, pickups left {GameObject.FindGameObjectsWithTag("Pickups").Length}, camera {camera.position:F1}");

// Five rounds of 40 steps of 0.02 s each, so 0.8 s of engine time passes between prints and 4 s in
// all.
for (int i = 0; i < 5; i++) {
    Run(40);
    Print();
}
while (look.sharedMaterial.name != "infected") {
    // Enter events fire only for colliders that were not touching on the previous step. So the
    // player sits on the NPC for one step and is then lifted away, which makes each pass a new
    // hit.
    player.position = npc.transform.position;
    Run(1);
    Print();
    player.position = new(0f, 10f, 0f);
    Run(1);
}
gameManager.EnterLevel();
Console.WriteLine($"Loaded scene {SceneManager.GetActiveScene().name}");

public static partial class Program {
    public static void Run(int frames) { for (int i = 0; i < frames; i++) Engine.Step(0.02f); }

    public static GameObject Spawn(string tag, float x, float y, float z) {
        GameObject gameObject = new() { tag = tag };
        gameObject.transform.position = new(x, y, z);
        // Only pickups are triggers, so touching one sends OnTriggerEnter, while NPC and player
        // contacts send OnCollisionEnter.
        gameObject.AddComponent<Collider>().isTrigger = tag == "Pickups";
        if (tag == "Pickups") gameObject.AddComponent<PickupController>();
        if (tag == "NPC") {
            gameObject.AddComponent<Rigidbody>();
            gameObject.AddComponent<Renderer>();
            gameObject.AddComponent<NPCController>().infectedMaterial = Array.ConvertAll("infected,vida 1,vida 2,vida 3".Split(','), name => new Material { name = name });
        }
        return gameObject;
    }

    // The player, pickups at these x, the NPC at the centre.
    public static GameObject World(params float[] pickups) {
        Spawn("Player", 0f, 10f, 0f);
        foreach (float x in pickups) Spawn("Pickups", x, 0f, 0f);
        return Spawn("NPC", 0f, 0f, 0f);
    }
}
