using UnityEngine;

/// <summary>
/// Plain per-player data with no logic.
/// </summary>
public class SutdaPlayer
{
    public string picURL;          // picturePath
    public string nickname;        // nickName
    public long gold;               // money
    public bool isPlaying;          // 플레이어가 현재 사용하고 있는지
    public bool isDead;             // 죽었다면 true
    public bool isAllIn;            // 올인을 해었다면 true
}
