// Part of the Unity player stand-in's scene table: the start of the game, scenes FirstStart, Logo
// and Login.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // Voice numbers run from 0 to 87 (Genealogy and Genealogy_Godori soundKey); each voice's
        // result clips are indexed by them.
        const int VoiceClips = 88;

        static void FirstStartScene()
        {
            GlobalManagerObject();
            SoundManagerObject();
            SDSystem system = new GameObject("SDSystem").AddComponent<SDSystem>();
            system.isTestMode = false;
            system.isLogOn = false;
            system.dVersion = 1;
            new GameObject("FirstStart").AddComponent<FirstStart>();
            TimeCheckPanel();
        }

        static void GlobalManagerObject()
        {
            GlobalManager manager = new GameObject("GlobalManager").AddComponent<GlobalManager>();
            manager.commonPopupPrefab = Prefab<CommonPopup>("CommonPopup").gameObject;
            manager.escapePopupPrefab = Prefab<EscapePopup>("EscapePopup").gameObject;
            manager.inputPopupPrefab = Prefab<InputPopup>("InputPopup").gameObject;
            manager.shopItemBuyPopupPrefab = Prefab<ShopItemBuyPopup>("ShopItemBuyPopup").gameObject;
            // CreateEventPopup adds to the depth of the UIPanel at the popup's root.
            manager.eventPopupPrefab = Prefab<EventPopup>("EventPopup").gameObject;
            manager.eventPopupPrefab.AddComponent<UIPanel>();
            manager.loadingPrefab = Prefab<SDLoading>("Loading").gameObject;
            // The limit notices remove themselves when their TweenAlpha ends; the notice shows its
            // text on its UILabel and removes itself when its TweenScale ends.
            manager.oneDayLimitePrefab = Prefab<TweenAlpha>("OneDayLimit").gameObject;
            manager.oneGameLimitePrefab = Prefab<TweenAlpha>("OneGameLimit").gameObject;
            manager.noticePrefab = Prefab<UILabel>("Notice").gameObject;
            manager.noticePrefab.AddComponent<TweenScale>();
            // The log viewer, shown when SDSystem.isLogOn.
            manager.objLog = Engine.Child(manager.gameObject, "Reporter");
            manager.objLog.AddComponent<Reporter>();
            manager.objLog.AddComponent<ReporterGUI>();
            // Set at run time; the scene holds none.
            manager.objLoading = null;
            manager.sceneCameraTrans = null;
            manager.atlasCard = null;
        }

        static void SoundManagerObject()
        {
            SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
            sound.NormalGirl = Clips("NormalGirl", VoiceClips);
            sound.CuteGirl = Clips("CuteGirl", VoiceClips);
            sound.NormalMan = Clips("NormalMan", VoiceClips);
            sound.DeepMan = Clips("DeepMan", VoiceClips);
            // OnTimerNumber(5) to (1) play element number - 1.
            sound.timerNumberEffect = Clips("timerNumberEffect", 5);
            sound.w_timer = Clips("w_timer", 5);
            sound.m_timer = Clips("m_timer", 5);
            // SoundPlay(0) to (3), the test keys 1 to 4.
            sound.testAudioSource = Engine.Children<AudioSource>(sound.gameObject, "testAudioSource", 4);
            sound.testClip = Clips("testClip", 4);
        }

        static void LogoScene()
        {
            LogoManager logo = new GameObject("LogoManager").AddComponent<LogoManager>();
            logo.Logo = Engine.Child(logo.gameObject, "Logo");
            logo.logoTween = logo.Logo.AddComponent<TweenAlpha>();
            logo.logoTween.duration = 2f;
            logo.Info = Engine.Child(logo.gameObject, "Info");
            logo.infoTween = logo.Info.AddComponent<TweenAlpha>();
            logo.Info.SetActive(false);
            logo.InfoDuration = 2f;
            TimeCheckPanel();
        }

        static void LoginScene()
        {
            Login login = new GameObject("Login").AddComponent<Login>();
            // The ID field gives way to the nickname field on a first login.
            login.idObj = Engine.Child(login.gameObject, "idObj");
            login.lbID = Engine.Child(login.idObj, "lbID").AddComponent<UILabel>();
            login.btnID = Engine.Child(login.idObj, "btnID").AddComponent<UIButton>();
            login.nicknameObj = Engine.Child(login.gameObject, "nicknameObj");
            login.lbNickname = Engine.Child(login.nicknameObj, "lbNickname").AddComponent<UILabel>();
            login.btnNickname = Engine.Child(login.nicknameObj, "btnNickname").AddComponent<UIButton>();
            login.nicknameObj.SetActive(false);
            // The test-server picker, shown in test mode only.
            login.objTestLogin = Engine.Child(login.gameObject, "objTestLogin");
            login.btnConnect_IP1 = Engine.Child(login.objTestLogin, "btnConnect_IP1").AddComponent<UIButton>();
            login.btnConnect_IP2 = Engine.Child(login.objTestLogin, "btnConnect_IP2").AddComponent<UIButton>();

            // Term is the panel itself: hidden at once when the terms were accepted before, as OK
            // hides it.
            TermPanel term = new GameObject("TermPanel").AddComponent<TermPanel>();
            term.Term = term.gameObject;
            // The shadow lies over the OK button.
            covers.Add(term.OkButton.gameObject, term.Shdow);
            TimeCheckPanel();
        }
    }
}
