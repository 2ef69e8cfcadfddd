/*
 * Hides as many fade panels as SaveData.Achievement counts, in array order, revealing those
 * achievements.
 */
using UnityEngine;

public class Achievements : MonoBehaviour 
{

	public static Achievements Instance;

	public GameObject[] fadePanels;

	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		
		for (int i = 0; i < SaveData.Achievement; i++) {
			fadePanels [i].SetActive (false);
		}
	}

}
