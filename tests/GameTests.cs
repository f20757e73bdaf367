/*
 * Tests drive the game scripts through the stub engine: each one builds objects with Program's
 * Spawn and World, advances 0.02 s steps with Run, and checks a position, velocity, material name
 * or scene name. The constructor's LoadScene empties the static component list, so each test
 * starts with no objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

// One class: the scene is shared.
public class GameTests {
    public GameTests() { SceneManager.LoadScene("test"); }

    [Fact]
    public void CameraSitsOnThePlayersRay() {
        Spawn("Player", 3f, 4f, 0f);
        Transform camera = new GameObject().AddComponent<CameraController>().transform;
        Run(1);
        // The camera is expected at six times the player's position. From (18, 24) to the player
        // is (-15, -20), of length 25, so forward is (-0.6, -0.8).
        Assert.Equal("<18.0, 24.0, 0.0> <-0.6, -0.8, 0.0>", $"{camera.position:F1} {camera.forward:F1}");
    }

    [Fact]
    public void EnterLevelLoadsLevel1() {
        GameManager gameManager = new GameObject().AddComponent<GameManager>();
        gameManager.level1 = "level1";
        gameManager.EnterLevel();
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NpcHeadsForTheNearestPickup() {
        Rigidbody body = World(4f, -5f).GetComponent<Rigidbody>();
        Run(45);
        Assert.True(body.velocity.X > 0f);
        // The pickup at x = -5 is now 1.5 away, against 7.5 for x = 4. Velocity is zeroed before
        // one step so its sign shows only that step's change.
        body.transform.position = new(-3.5f, 0f, 0f);
        Run(10);
        body.velocity = new();
        Run(1);
        Assert.True(body.velocity.X < 0f);
    }

    [Fact]
    public void NpcCollectsAPickup() {
        // The pickup at x = 0.5 lies within the 1-unit contact distance of the NPC, so it is
        // touched on the first step.
        Rigidbody body = World(0.5f, -3f).GetComponent<Rigidbody>();
        GameObject.FindGameObjectWithTag("Player").transform.position = new(-3f, 0f, 0f);
        Run(10);
        Assert.Single(GameObject.FindGameObjectsWithTag("Pickups"));
        Assert.True(body.velocity.X < 0f);
    }

    [Fact]
    public void PlayerHitsInfectTheNpc() {
        NPCController npc = World(3f).GetComponent<NPCController>();
        Spawn("Untagged", 0f, -10f, 0f);
        string seen = "";
        foreach (string tag in new[] { "Untagged", "Player", "Player", "Player", "Player" }) {
            // Moving the NPC onto a target and back to the origin makes each pass a new contact.
            // The expected text shows the Untagged hit changing nothing and the material name
            // trailing the count by one hit.
            npc.transform.position = GameObject.FindGameObjectWithTag(tag).transform.position;
            Run(1);
            npc.transform.position = new();
            Run(1);
            seen += $"{npc.GetComponent<Renderer>().sharedMaterial.name}/{npc.vida} ";
        }
        Assert.Equal("vida 3/3 vida 3/2 vida 2/1 vida 1/0 infected/0 ", seen);
        Assert.Equal(0f, npc.GetComponent<Rigidbody>().velocity.Length());
    }

    [Fact]
    public void WorldGravityPullsToTheCentre() {
        GameObject body = Spawn("Untagged", 0f, 5f, 0f);
        body.AddComponent<Rigidbody>();
        body.AddComponent<WorldGravity>();
        Run(1);
        Assert.True(body.transform.position.Y < 5f);
    }
}
