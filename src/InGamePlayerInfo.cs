/*
 * Shows one seated player's nickname, gold, waiting marker and portrait, and copies its gold,
 * playing and dead state into GlobalManager.playersDic. SetPlayerInfo stores playerPosition, which
 * GoldUpdate, Die, GameStart and Revival then use as the dictionary key. Each of those skips the
 * dictionary write when the key is absent. RemovePlayerInfo sets the position back to NONE. The
 * portrait is either a texture downloaded in a coroutine or a sprite looked up in illustKeyDic,
 * depending on the portrait type.
 */
using UnityEngine;
using System.Collections;

public class InGamePlayerInfo : MonoBehaviour
{
    public UILabel name;
    public UILabel money;
    public GameObject wait;
    public bool isDie = true;
    public bool isPlaying;
    public bool isCardOpen;
    public WWW www;
    public UISprite spIllust;
    public UITexture urlTexture;
    public UISprite uisprite;
    public GameObject TxtureObj;
    public GameObject SpriteObj;

    public PlayerPosition playerPosition;

    public void SetPlayerInfo(SutdaPlayer info, PlayerPosition pos)
    {
        // Both portrait holders start hidden and only the one matching the portrait type is shown
        // below, so for any other type neither appears.
        TxtureObj.SetActive(false);
        SpriteObj.SetActive(false);

        name.text = info.nickname;
        // The position is set first, so the playersDic write inside GoldUpdate goes to pos.
        playerPosition = pos;
        GoldUpdate(info.gold);
        isPlaying = info.isPlaying;
        // The waiting marker shows while the player is not taking part in the current round.
        wait.SetActive(!isPlaying);
        isDie = info.isDead;

        this.gameObject.SetActive(true);
        Debug.Log("playerInfo obj active : " + this.gameObject.active);

        this.gameObject.SetActive(true);

        // The local player's portrait settings come from GlobalManager.user, while every other
        // seat reads them from GlobalManager.players by position.
        if (pos == cSingleton<GlobalManager>.instance.myPlayerPos)
        {
            if(cSingleton<GlobalManager>.instance.user.portraitType == PortraitType.PICTURE)
            {
                TxtureObj.SetActive(true);

                StartCoroutine(DownLoadURLTexture(info.picURL));
            }

            else if ( cSingleton<GlobalManager>.instance.user.portraitType == PortraitType.ILLUST)
            {
                SpriteObj.SetActive(true);
                string spName = string.Empty;
                // When illustNum has no key, TryGetValue sets spName to null, and that null
                // becomes the sprite name.
                cSingleton<GlobalManager>.instance.illustKeyDic.TryGetValue(cSingleton<GlobalManager>.instance.user.illustNum, out spName);
                uisprite.spriteName = spName;
            }
        }
       else
        {
            PlayerInfo playerInfo;
            cSingleton<GlobalManager>.instance.players.TryGetValue(pos, out playerInfo);

            if(playerInfo.poType == PortraitType.PICTURE)
            {
                TxtureObj.SetActive(true);
                StartCoroutine(DownLoadURLTexture(playerInfo.picURL));
            }

            else if (playerInfo.poType == PortraitType.ILLUST)
            {
                SpriteObj.SetActive(true);
                string spName = string.Empty;
                cSingleton<GlobalManager>.instance.illustKeyDic.TryGetValue(playerInfo.illustNum, out spName);
                uisprite.spriteName = spName;
            }
        }
    }

    /// <summary>
    /// Each download keeps its own request. The texture is fitted to its own aspect ratio at a
    /// fixed width of 97.
    /// </summary>
    private IEnumerator DownLoadURLTexture(string picURL)
    {
        WWW www = new WWW(picURL);
        yield return www;

        urlTexture.mainTexture = www.texture;
        urlTexture.MakePixelPerfect();
        urlTexture.fixedAspect = true;
        urlTexture.width = 97;
    }

    public void RemovePlayerInfo()
    {
        name.text = string.Empty;
        money.text = string.Empty;
        isPlaying = false;
        isDie = true;
        wait.SetActive(false);
        // With NONE stored, later writes from GoldUpdate, Die, GameStart or Revival reach the
        // dictionary only if playersDic holds a NONE key.
        playerPosition = PlayerPosition.NONE;
        isCardOpen = false;
    }

    public void GoldUpdate(long gold)
    {
        // The label is updated even when no dictionary entry exists for the position.
        money.text = Utility.GetMoneyString(gold, false);

        if (cSingleton<GlobalManager>.instance.playersDic.ContainsKey(playerPosition))
            cSingleton<GlobalManager>.instance.playersDic[playerPosition].gold = gold;
    }

    public void Die()
    {
        isDie = true;
        if (cSingleton<GlobalManager>.instance.playersDic.ContainsKey(playerPosition))
            cSingleton<GlobalManager>.instance.playersDic[playerPosition].isDead = isDie;
    }

    public void ResetPlayer()
    {
        isCardOpen = false;
    }

    public void GameStart()
    {
        // Clears the card-open flag and marks the player alive and playing, both locally and in
        // the shared entry, before hiding the waiting marker.
        isCardOpen = false;
        isPlaying = true;
        isDie = false;
        if (cSingleton<GlobalManager>.instance.playersDic.ContainsKey(playerPosition))
        {
            cSingleton<GlobalManager>.instance.playersDic[playerPosition].isPlaying = isPlaying;
            cSingleton<GlobalManager>.instance.playersDic[playerPosition].isDead = isDie;
        }

        wait.SetActive(false);
    }

    public void Revival()
    {
        isDie = false;
        if (cSingleton<GlobalManager>.instance.playersDic.ContainsKey(playerPosition))
            cSingleton<GlobalManager>.instance.playersDic[playerPosition].isDead = isDie;
    }
}
