// Part of the Unity player stand-in's scene table: the game rooms, scenes Loading, InGame (the
// 3-card mode) and InGame_Godori. InGameManager's fields are filled with blank placeholders named
// after them (labels, buttons, panels and their own parts); this file sets what the code needs
// beyond a blank: the five seats and their card places, the arrays the code indexes, the
// components that must share an object, the seats' clips with their animation events, and what
// starts hidden.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterGameRooms()
        {
            Engine.RegisterScene("Loading", LoadingScreen);
            Engine.RegisterScene("InGame", () => GameRoom(3, 2));
            Engine.RegisterScene("InGame_Godori", () => GameRoom(6, 3));
        }

        // Passed through on a room move: it loads the room of the mode.
        static void LoadingScreen()
        {
            new GameObject("Loading").AddComponent<LoadingScene>();
            TimeCheckPanel();
        }

        // A room whose seats hold up to cardPlaces cards, of which a hand deals each seat dealt.
        static void GameRoom(int cardPlaces, int dealt)
        {
            InGameManager manager = new GameObject("InGameManager").AddComponent<InGameManager>();
            manager.btnLeaveRoom.gameObject.AddComponent<UISprite>();
            manager.btnMoveRoom.gameObject.AddComponent<UISprite>();
            manager.currentBettingMoney.gameObject.AddComponent<TweenAlpha>();
            manager.currentBettingMoney.gameObject.AddComponent<TweenPosition>();

            // Five seats, mine first, then the seats after mine in order; active at load.
            List<UISprite> cards = new List<UISprite>();
            for (int i = 0; i < 5; i++)
            {
                cards.AddRange(Seat(manager.slots, "Slot" + i, cardPlaces));
            }
            manager.allCards = cards.ToArray();

            // One button for each action the server may offer, shown by its front sprite.
            GameObject betting = Engine.Child(manager.gameObject, "Betting");
            BettingAction[] actions = { BettingAction.HALF, BettingAction.CALL, BettingAction.PING, BettingAction.DOUBLE, BettingAction.DIE, BettingAction.CHECK };
            manager.btnBettingAction = Array.ConvertAll(actions, action =>
            {
                GameObject go = Engine.Child(betting, action.ToString());
                return new InGameManager.BtnBettingAction { btn = go.AddComponent<UIButton>(), beAction = action, front = Engine.Child(go, "front").AddComponent<UISprite>(), back = Engine.Child(go, "back") };
            });

            // The pool of face-down cards that fly to the seats, and the last card's drag reveal.
            CardManager deck = manager.cardManager;
            for (int i = 0; i < 5; i++)
            {
                GameObject go = Engine.Child(deck.gameObject, "VoidCard" + i);
                go.AddComponent<TweenPosition>();
                go.AddComponent<TweenRotation>();
                go.AddComponent<UISprite>();
                go.AddComponent<VoidCard>();
            }
            deck.slots = null;
            deck.lastCardOpenAction = null;
            deck.lastCardOpenAction2 = null;
            LastCardOpenAction3 reveal = deck.lastCardOpenAction3;
            reveal.objActionCard.AddComponent<UISprite>();
            reveal.tsActionCard = reveal.objActionCard.AddComponent<TweenScale>();
            reveal.tsActionCard.duration = 0.3f;
            // The finger pulls the hand down: its top (at the hand) passes the two marks below it.
            HandDragDropItem hand = reveal.handDragDropItem;
            hand.gameObject.AddComponent<UIDragObject>();
            hand.gameObject.AddComponent<BoxCollider2D>();
            hand.sp = hand.gameObject.AddComponent<SpringPosition>();
            hand.transRangePos_1 = Engine.Child(reveal.gameObject, "RangePos1").transform;
            hand.transRangePos_1.localPosition = new Vector3(0f, -150f, 0f);
            hand.transRangePos_2 = Engine.Child(reveal.gameObject, "RangePos2").transform;
            hand.transRangePos_2.localPosition = new Vector3(0f, -300f, 0f);

            // The chips, each rank badge (one per seat, in seat order) and the best hand's effect.
            EffectManager effects = manager.effectManager;
            for (int i = 0; i < 16; i++)
            {
                GameObject go = Engine.Child(effects.gameObject, "Money" + i);
                go.AddComponent<TweenPosition>();
                go.AddComponent<UISprite>();
                go.AddComponent<TweenAlpha>();
                go.AddComponent<Money>();
            }
            effects.effectGenealogys = new EffectManager.EffectGenealogy[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject go = Engine.Child(effects.gameObject, "Rank" + i);
                effects.effectGenealogys[i] = new EffectManager.EffectGenealogy
                {
                    ts = go.AddComponent<TweenScale>(),
                    sprite = Engine.Child(go, "sprite").AddComponent<UISprite>(),
                    label = Engine.Child(go, "label").AddComponent<UILabel>(),
                    bg = Engine.Child(go, "bg").AddComponent<UISprite>(),
                };
            }
            effects.lastGenealogyEffect.AddComponent<UISprite>();
            effects.lastGenealogyEffect.AddComponent<TweenScale>();
            effects.lastGenealogyEffect.SetActive(false);
            effects.lastGenealogyEffectCards = Array.ConvertAll(Engine.Children<UISprite>(effects.lastGenealogyEffectBack, "card", 4), s => s.gameObject);
            effects.lastGenealogyEffectBack.SetActive(false);

            // The first-card choice offers each dealt card.
            FirstOpenSelect open = manager.firstOpenSelect;
            open.cards = Engine.Children<UISprite>(open.gameObject, "card", dealt);
            foreach (UISprite card in open.cards)
            {
                card.gameObject.AddComponent<UIButton>();
            }
            manager.gameResult.lbResults = Engine.Children<UILabel>(manager.gameResult.gameObject, "lbResult", 5);

            // The rank table: one template row under the grid, cloned for each rank.
            GenealogyView view = manager.genealogyView;
            view.previousGenealogy = null;
            Engine.Child(view.uiGrid.gameObject, "Rank").AddComponent<UILabel>();

            // The choice of the hand: the three pairs of my three cards, or all three; each option
            // gets a clone of the rank badge.
            SelectGenealogy select = manager.selectGenealogy;
            select.genealogyTwoCards = new SelectGenealogy.GenealogyTwoCardsSprite[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject go = Engine.Child(select.gameObject, "Pair" + i);
                go.AddComponent<UIButton>();
                select.genealogyTwoCards[i] = new SelectGenealogy.GenealogyTwoCardsSprite { select = go, card1 = Engine.Child(go, "card1").AddComponent<UISprite>(), card2 = Engine.Child(go, "card2").AddComponent<UISprite>() };
            }
            GameObject three = Engine.Child(select.gameObject, "Three");
            three.AddComponent<UIButton>();
            select.genealogyTreeCard = new SelectGenealogy.GenealogyTreeCardsSprite { select = three, card1 = Engine.Child(three, "card1").AddComponent<UISprite>(), card2 = Engine.Child(three, "card2").AddComponent<UISprite>(), card3 = Engine.Child(three, "card3").AddComponent<UISprite>() };
            select.effectGenealogy = Prefab<EffectGenealogy>("EffectGenealogy");

            // The rematch offer: its buttons show with its grid, OK greys out when the buy-in is
            // beyond my gold.
            RematchPopup rematch = manager.rematchPopup;
            rematch.btnOk.gameObject.AddComponent<UISprite>();
            rematch.btnOk.gameObject.AddComponent<BoxCollider2D>();
            rematch.btnOk.transform.parent = rematch.gridObj.transform;
            rematch.btnCancel.transform.parent = rematch.gridObj.transform;
            rematch.gameObject.SetActive(false);

            manager.bannerController.bannerPrefab = Prefab<UIButton>("Banner").gameObject;
            manager.bannerController.bannerPrefab.AddComponent<Banner>();

            // The emotes: one for each seat, in seat order, and the twelve buttons in eEmotion order.
            EmotionPanel emotions = new GameObject("EmotionPanel").AddComponent<EmotionPanel>();
            emotions.emotionss = new Emotion[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject go = Engine.Child(emotions.gameObject, "Emotion" + i);
                go.AddComponent<UISprite>();
                go.AddComponent<UISpriteAnimation>();
                emotions.emotionss[i] = go.AddComponent<Emotion>();
            }
            emotions.emotionbutton = new UIButton[12];
            for (int i = 0; i < 12; i++)
            {
                emotions.emotionbutton[i] = Engine.Child(emotions.ChioceEmotionObj, ((eEmotion)(i + 1)).ToString()).AddComponent<UIButton>();
            }

            // Every tween rests until the code plays it, but the flying cards': theirs play whenever
            // their card is shown.
            foreach (UITweener tween in manager.GetComponentsInChildren<UITweener>(true))
            {
                tween.enabled = tween.GetComponent<VoidCard>() != null;
            }
            TimeCheckPanel();
        }

        // A seat: its animator, with CardAnimation receiving the clips' events, holds the card
        // places in order; returns their sprites.
        static UISprite[] Seat(GameObject slots, string name, int cardPlaces)
        {
            InGameUserSlot slot = Engine.Child(slots, name).AddComponent<InGameUserSlot>();
            GameObject cards = Engine.Child(slot.gameObject, "cards");
            slot.animator = cards.AddComponent<Animator>();
            SeatClips(slot.animator);
            slot.cardAni = cards.AddComponent<CardAnimation>();
            UISprite[] places = new UISprite[cardPlaces];
            GameObject[] objects = new GameObject[6];
            for (int i = 0; i < cardPlaces; i++)
            {
                places[i] = Engine.Child(cards, "card" + (i + 1)).AddComponent<UISprite>();
                objects[i] = places[i].gameObject;
            }
            slot.cardAni.spCards = places;
            slot.card1Pos = objects[0];
            slot.card2Pos = objects[1];
            slot.card3Pos = objects[2];
            slot.card4Pos = objects[3];
            slot.card5Pos = objects[4];
            slot.card6Pos = objects[5];
            return places;
        }

        // The states of a seat's animator (one controller for both rooms), their lengths in seconds
        // and the animation events each fires on CardAnimation when it ends.
        static void SeatClips(Animator animator)
        {
            animator.AddClip("AniTreeOriginPos", 0.3f);
            animator.AddClip("AniGodoriOriginPos", 0.3f);
            animator.AddClip("AniMoveLeft", 0.3f);
            animator.AddClip("AniMoveRight", 0.3f, "AniMoveRightFinished");
            animator.AddClip("AniOpenPos2", 0.3f, "AniOpenPos2Call");
            animator.AddClip("AniOpenPos3_Godori", 0.3f, "AniOpenPos3Call_Godori");
            foreach (string open in new[] { "AniOpenAll", "AniOpenAll_Godori", "AniReGameOpenAll", "AniReGameOpenAll_Godori" })
            {
                animator.AddClip(open, 0.8f, "AniOpenAll", "AniOpenAllFinished");
            }
            foreach (string close in new[] { "AniCloseAll", "AniCloseAll_Godori", "AniCloseAll2Card", "AniCloseAll3Card", "AniReGameDie", "AniReGameDie_Godori" })
            {
                animator.AddClip(close, 0.3f, "AniAllCloseCard");
            }
            animator.AddClip("AniReGameCardPos", 0.3f);
            animator.AddClip("AniReGameCardPos_Godori", 0.3f);
            animator.AddClip("AniReGameOpenPos1", 0.3f, "AniOpenPos1FinishedCall");
        }
    }
}
