/*
 * Holds a game event's kind with its start and end times.
 */
using System;
using UnityEngine;

public class EventInfo
{
    public GameEventKind kind;
    public DateTime startTime;
    public DateTime endTime;
}
