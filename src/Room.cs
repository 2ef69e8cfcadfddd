/*
 * One room of the kitchen scene: the object GameManager shows while it is the current room.
 */
using UnityEngine;

[System.Serializable]
public class Room
{
    public GameObject roomObj;
}
