/*
 * Opens a fixed web page in the system browser when OpenLink is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class openURL : MonoBehaviour
{
    

    public void OpenLink(){
        Application.OpenURL("https://globalgamejam.org/2019/games/casa-tomada");
    }
}
