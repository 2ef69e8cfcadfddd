/*
 * Keeps a list of rooms, steps through them with wrap-around in either direction, and after each
 * step leaves the current room active and tells the UI manager the new index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour 
{
	public static GameManager Instance;

	public List<Room> rooms = new List<Room> ();

	public int currentRoomIndex;

	private UIManager uiManager;

	void Awake()
	{
		Instance = this; 

		uiManager = UIManager.Instance;
		currentRoomIndex = 0;
		HideRooms ();
	}

	void Start () 
	{
		
	}

	public void NextRoom()
	{
		// Wraps past the end: with three rooms, index 2 steps to 3 and resets to 0.
		currentRoomIndex++;
		if (currentRoomIndex >= rooms.Count) {
			currentRoomIndex = 0;
		}
		HideRooms ();
		uiManager.GetRoom(currentRoomIndex);
	}

	public void PrevRoom()
	{
		// Below zero wraps to the last room, so index 0 with three rooms becomes 2.
		currentRoomIndex--;
		if (currentRoomIndex < 0) {
			currentRoomIndex = rooms.Count - 1;
		}
		HideRooms ();
		uiManager.GetRoom(currentRoomIndex);
	}

	void HideRooms()
	{
		for (int i = 0; i < rooms.Count; i++) {
			rooms [i].roomObj.SetActive (false); 
			rooms [currentRoomIndex].roomObj.SetActive (true);
		}
	}
}
