/*
 * Represents a room entry in the lobby. It shows as locked when the user's gold is below the
 * room's entry cost for its kind and mode, and it asks LobbyManager to join the room when clicked.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{

    public UIButton btnStage;
    public RoomKind roomKind = RoomKind.ROOM1;
    public GameMode gameMode;

    public GameObject spLock;
    public GameObject objEffect;

    public LobbyManager lobbyManager;

    public void Init(LobbyManager lm)
    {
        this.lobbyManager = lm;
        StageUpdate();
        // A stage without a button still shows its lock state. The join request is sent even while
        // the lock is shown.
        if (this.btnStage)
        {
            EventDelegate.Add(this.btnStage.onClick, delegate ()
            {
                this.lobbyManager.RequestJoinRoom(this);
            });
        }
    }

    public void StageUpdate()
    {
        // Gold equal to the cost unlocks the stage. With a cost of 1000, 999 gold shows the lock
        // and 1000 shows the effect.
        if (GlobalManager.instance.user.gold < Utility.GetNeedRoomMoneyByRoomKind(this.roomKind, this.gameMode))
        {
            spLock.SetActive(true);
            objEffect.SetActive(false);
        }
        else
        {
            spLock.SetActive(false);
            objEffect.SetActive(true);
        }
    }

}
