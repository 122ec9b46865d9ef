using UnityEngine;

public class WaitScene : MonoBehaviour
{
    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        Invoke("loadPlayScene", 1f);
    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// Loads the play scene.
    /// </summary>
    void loadPlayScene()
    {
        Application.LoadLevel("Menu");
    }
}
