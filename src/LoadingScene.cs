/*
 * On start, loads the Godori game scene when GlobalManager's game mode is GODORI, and the InGame
 * scene for any other mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
        {
            SceneManager.LoadScene("InGame_Godori");
        }
        else
        {
            SceneManager.LoadScene("InGame");
        }
    }
}
