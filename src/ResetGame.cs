/*
 * Returns to the MainMenu scene on any frame Submit is held, or when Reset is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetGame : MonoBehaviour
{
    void Update()
    {
        if(Input.GetButton("Submit")){
        SceneManager.LoadScene("MainMenu");
        }
    }

    public void Reset(){
        SceneManager.LoadScene("MainMenu");
        
    }
}
