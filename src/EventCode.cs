using System;

/// <summary>
/// Backed by byte with sparse explicit values, so a new event needs a value that is not already
/// taken.
/// </summary>
public enum EventCode : byte
{
    NoticeMessage = 2,              // 공지
    DisconnectedMessage = 3,        // 연결 끊음
    SavedJackpot = 10,              // 잭팟 저장
    SavedJackpot2 = 11,             // 잭팟(god) 저장
}

public delegate void EventHandler(string message);
