// Part of the Unity player stand-in's scene table: scene Lobby. LobbyManager's fields are filled with
// blank placeholders named after them (the top bar, profile, buttons, panels and DorrilioManager
// under it); this file sets what the code needs beyond a blank: the stage grids, prefabs, arrays
// and children the code collects, the inspector values it reads, and the windows it shows and hides.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterLobby()
        {
            Engine.RegisterScene("Lobby", LobbyScene);
        }

        static void LobbyScene()
        {
            LobbyManager lobby = new GameObject("LobbyManager").AddComponent<LobbyManager>();
            // Both grids are active at load: Init collects their stages before showing one mode.
            lobby.stageRoomGrid = StageGrid(lobby.gameObject, "stageRoomGrid", GameMode.NONE);
            lobby.stageRoomGrid_Godori = StageGrid(lobby.gameObject, "stageRoomGrid_Godori", GameMode.GODORI);
            // SetGameMode shows the chosen mode on each button's sprite.
            lobby.btnModeGodori.gameObject.AddComponent<UISprite>();
            lobby.btnModeThree.gameObject.AddComponent<UISprite>();

            Shop shop = lobby.shop;
            shop.prefabShopItem = Prefab<UIButton>("ShopItem").gameObject;
            shop.prefabShopItem.AddComponent<ShopItem>();
            shop.toggleCash = Tab(shop.gameObject, "toggleCash");
            shop.toggleGold = Tab(shop.gameObject, "toggleGold");
            shop.toggleItem = Tab(shop.gameObject, "toggleItem");

            // The board's days, 1 to 28; the board shows only when a check-in is due.
            for (int day = 1; day <= 28; day++)
            {
                Engine.Child(lobby.attendance.gameObject, "Day" + day).AddComponent<AttendanceDay>();
            }

            // A banner is a button showing a texture.
            lobby.bannerController.bannerPrefab = Prefab<UIButton>("Banner").gameObject;
            lobby.bannerController.bannerPrefab.AddComponent<Banner>();

            // The profile window opens the photo and voice panel and the card panel; the photo
            // button is number 0, the illustrations 1 and 2; the voices 1 to 4; the card sets 1, 2.
            ProfileSetting profile = lobby.profileSetting;
            profile.objProfileChange = profile.photoSetting.gameObject;
            profile.objCardChange = profile.cardChange.gameObject;
            foreach (UIButton portrait in Engine.Children<UIButton>(profile.photoSetting.objProfile, "Portrait", 3))
            {
                portrait.gameObject.AddComponent<UILabel>();
            }
            for (int i = 1; i <= 4; i++)
            {
                Tab(profile.photoSetting.objSoundButton, "Voice" + i);
            }
            Engine.Child(profile.cardChange.objCardSets, "CardSet1").AddComponent<UIButton>();
            Engine.Child(profile.cardChange.objCardSets, "CardSet2").AddComponent<UIButton>();

            DorrilioManager dorrilio = lobby.dorrilioManager;
            DorrilioMailPanel mail = dorrilio.MailPanel;
            mail.MailBoxGrid = mail.MaillBoxObj.gameObject.AddComponent<UIGrid>();
            // Each mail slot is the button that reads it; the slots show as mails arrive.
            for (int i = 0; i < mail.MailBox.Length; i++)
            {
                GameObject slot = Engine.Child(mail.MaillBoxObj.gameObject, "Mail" + i);
                slot.AddComponent<UIButton>();
                slot.AddComponent<DorrilioMailBox>();
                slot.SetActive(false);
            }
            Window(mail.LargetMail);

            // Each ranking card shows a badge for places 1 to 3, or a plate and its label.
            DorrilioRankingPanel ranking = dorrilio.RankingPanel;
            DorrilioRankingData card = Prefab<DorrilioRankingData>("RankingData");
            card.st = new GameObject[5];
            for (int i = 0; i < card.st.Length; i++)
            {
                card.st[i] = Engine.Child(card.gameObject, "st" + i);
            }
            card.st[4].AddComponent<UILabel>();
            ranking.dataGenerator.RankingData = card.gameObject;
            ranking.Ranking1 = RankingTab(ranking.gameObject, "Ranking1", true);
            ranking.Ranking2 = RankingTab(ranking.gameObject, "Ranking2", false);
            ranking.Ranking3 = RankingTab(ranking.gameObject, "Ranking3", false);
            Window(ranking.RankingLarge);

            // A record card: the time, up to four other players with their gold, and the player.
            DorrilioRecordPanel record = dorrilio.RecordPanel;
            DorrilioRecordData line = Prefab<DorrilioRecordData>("RecordData");
            line.recordPlayer = Engine.Children<UILabel>(line.gameObject, "recordPlayer", 4);
            line.recordGold = Engine.Children<UILabel>(line.gameObject, "recordGold", 4);
            record.RecordData = line.gameObject;
            record.RecordGird = record.RecordDatabox.gameObject.AddComponent<UIGrid>();
            record.RecordGird.arrangement = UIGrid.Arrangement.Vertical;
            Window(record.LargeRecord);

            // Each setting is an on/off pair of buttons that are also radio toggles.
            DorrilioSettingPanel setting = dorrilio.SettingPanel;
            UIButton[] pairs = { setting.BGM_ON, setting.BGM_OFF, setting.EffectSound_ON, setting.EffectSound_OFF, setting.Push_ON, setting.Push_OFF, setting.Voice_ON, setting.Voice_OFF };
            for (int i = 0; i < pairs.Length; i++)
            {
                pairs[i].gameObject.AddComponent<UIToggle>().group = 1 + i / 2;
            }
            setting.ExplainPanel.SetActive(false);
            setting.CouponObj.SetActive(false);
            Window(setting.LargeSetting);

            // While any of these is open the back key leaves the lobby alone.
            lobby.objWindow = new GameObject[]
            {
                shop.gameObject, profile.gameObject, lobby.attendance.gameObject, lobby.eventPopupPanelTrans.gameObject,
                mail.LargetMail, ranking.RankingLarge, record.LargeRecord, setting.LargeSetting,
            };
            TimeCheckPanel();
        }

        // A grid of the six stages ROOM1 to ROOM6 of the mode side by side, each a button.
        static GameObject StageGrid(GameObject parent, string name, GameMode mode)
        {
            GameObject grid = Engine.Child(parent, name);
            for (int i = 1; i <= 6; i++)
            {
                GameObject go = Engine.Child(grid, "Stage" + i);
                go.transform.localPosition = new Vector3(250f * (i - 1), 0f, 0f);
                go.AddComponent<UIButton>();
                Stage stage = go.AddComponent<Stage>();
                stage.roomKind = (RoomKind)i;
                stage.gameMode = mode;
            }
            return grid;
        }

        // A two-state button (SDToggle): its collider is sized from its front sprite.
        static SDToggle Tab(GameObject parent, string name)
        {
            GameObject go = Engine.Child(parent, name);
            go.AddComponent<UIButton>();
            go.AddComponent<BoxCollider2D>();
            SDToggle tab = go.AddComponent<SDToggle>();
            tab.front.AddComponent<UISprite>();
            return tab;
        }

        // A ranking tab: radio toggle 10 showing its own list marker while on.
        static UIToggledObjects RankingTab(GameObject parent, string name, bool on)
        {
            GameObject go = Engine.Child(parent, name);
            UIToggle toggle = go.AddComponent<UIToggle>();
            toggle.group = 10;
            toggle.value = on;
            UIToggledObjects tab = go.AddComponent<UIToggledObjects>();
            tab.activate = new List<GameObject> { Engine.Child(go, "activate") };
            tab.activate[0].SetActive(on);
            return tab;
        }

        // A panel's window, the object code shows and hides: it takes the panel's other children
        // (its widgets) and starts hidden.
        static void Window(GameObject window)
        {
            Transform panel = window.transform.parent;
            List<Transform> widgets = new List<Transform>();
            for (int i = 0; i < panel.childCount; i++)
            {
                widgets.Add(panel.GetChild(i));
            }
            foreach (Transform widget in widgets)
            {
                if (widget != window.transform)
                {
                    widget.parent = window.transform;
                }
            }
            window.SetActive(false);
        }
    }
}
