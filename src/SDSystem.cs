/*
 * Bootstraps the client on Awake. It initializes GlobalManager and keeps the network peer, sound
 * and play-time singletons alive across scene loads. It also initializes the Google Play and
 * Facebook managers, caps the frame rate at 30, and copies the inspector's test-mode, version and
 * log flags into GlobalManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SDSystem : MonoBehaviour
{
    public bool isTestMode;
	public bool isLogOn;
    public double dVersion = 1;

	private void Awake()
    {
        GlobalManager gManager = cSingleton<GlobalManager>.instance;
        gManager.Init();
        ClientPeer sdClient = cSingleton<ClientPeer>.instance;
        DontDestroyOnLoad(cSingleton<ClientPeer>.instance.gameObject);
        ReceiveManager recvManager = cSingleton<ReceiveManager>.instance;
        GooglePlayServiceManager cManager = cSingleton<GooglePlayServiceManager>.instance;
        cManager.Init();
        FaceBookManager fbManager = cSingleton<FaceBookManager>.instance;
        fbManager.Init();

        // singlton
        DontDestroyOnLoad(cSingleton<SoundManager>.instance.gameObject);
        // Keeping the GameTimeCheck object alive keeps its hourly coroutine counting across scene
        // changes.
        DontDestroyOnLoad(cSingleton<GameTimeCheck>.instance.gameObject);
        Application.targetFrameRate = 30;

        cSingleton<GlobalManager>.instance.isTestMode = isTestMode;
        cSingleton<GlobalManager>.instance.dVersion = dVersion;
        // The log object is toggled only when one is assigned.
        if (cSingleton<GlobalManager>.instance.objLog != null)
        {
            if(isLogOn)
            {
                cSingleton<GlobalManager>.instance.objLog.SetActive(true);
            }
            else
            {
                cSingleton<GlobalManager>.instance.objLog.SetActive(false);
            }
            
        }
    }
}
