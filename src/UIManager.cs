/*
 * Shows the UI of the current room: GameManager tells it the room index after each step, and only
 * that room's panel stays active.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject[] roomPanels;

    void Awake()
    {
        Instance = this;
    }

    public void GetRoom(int index)
    {
        for (int i = 0; i < roomPanels.Length; i++)
        {
            roomPanels[i].SetActive(i == index);
        }
    }
}
