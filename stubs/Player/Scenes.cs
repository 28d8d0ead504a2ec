// Part of the Unity player stand-in: the scene table, what the game's scene and prefab assets would
// hold and the code reads (root objects, prefab roots, the counts of children the code indexes,
// inspector values). Each scene is one method that makes the scene's root objects; every field
// left unset gets the engine's blank placeholder.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // What lies over what in the scenes' layout: while the object over a button is active, it
        // takes the button's taps.
        static readonly ConditionalWeakTable<GameObject, GameObject> covers = new ConditionalWeakTable<GameObject, GameObject>();

        /// <summary>
        /// True while an object that lies over go in its scene is active: a tap does not reach go.
        /// </summary>
        public static bool Covered(GameObject go)
        {
            GameObject cover;
            return covers.TryGetValue(go, out cover) && cover != null && cover.activeInHierarchy;
        }

        /// <summary>
        /// Registers every scene, in build order.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("FirstStart", FirstStartScene);
            Engine.RegisterScene("Logo", LogoScene);
            Engine.RegisterScene("Login", LoginScene);
            RegisterLobby();
            RegisterGameRooms();
        }

        // Written in the files that build the Lobby (Lobby) and the game rooms (Loading, InGame,
        // InGame_Godori).
        static partial void RegisterLobby();
        static partial void RegisterGameRooms();

        /// <summary>
        /// The object named TimeCheckPanel that every scene holds, for GameTimeCheck's hourly
        /// warning: its back sprite, with the label on it, shows only while the warning does.
        /// </summary>
        static void TimeCheckPanel()
        {
            TimeCheckLabel panel = new GameObject("TimeCheckPanel").AddComponent<TimeCheckLabel>();
            panel.BackSprite = Engine.Child(panel.gameObject, "BackSprite").AddComponent<UISprite>();
            panel.TimeLabel = Engine.Child(panel.BackSprite.gameObject, "TimeLabel").AddComponent<UILabel>();
            panel.BackSprite.gameObject.SetActive(false);
        }

        // A prefab asset whose root carries T.
        static T Prefab<T>(string name) where T : Component
        {
            return Engine.CreatePrefab(name).AddComponent<T>();
        }

        // count blank clips named name0, name1, ...
        static AudioClip[] Clips(string name, int count)
        {
            AudioClip[] clips = new AudioClip[count];
            for (int i = 0; i < count; i++)
            {
                clips[i] = new AudioClip();
                clips[i].name = name + i;
            }
            return clips;
        }
    }
}
