using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    public void EnterLevel() {
        // level1 must name a scene included in the build settings.
        SceneManager.LoadScene(level1);
    }


    public string level1;


}
