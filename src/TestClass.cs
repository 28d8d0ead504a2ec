/*
 * On click, loads the Login scene and disconnects the ClientPeer singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestClass : MonoBehaviour
{
    public void BtnOnClick()
    {
        SceneManager.LoadScene("Login");
        cSingleton<ClientPeer>.instance.Disconnect();
    }
}
