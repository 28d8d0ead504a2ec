/*
 * Holds a serialized list of prefab GameObjects; no behavior of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectData : MonoBehaviour
{
    public List<GameObject> prefabs;
}
