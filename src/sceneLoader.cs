/*
 * Loads the scene named in gameSceneName when loadGame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class sceneLoader : MonoBehaviour
{
    public string gameSceneName;
    public void loadGame(){
        SceneManager.LoadScene(gameSceneName);
    }
}
