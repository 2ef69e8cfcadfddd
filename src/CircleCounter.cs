/*
 * Drains a radial UI fill from full to empty by one step per TimeToAnswer call, and ends the round
 * when the fill runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleCounter : MonoBehaviour {

    private Image circleImage;
    private float currentAmount = 0;
    private float timeToAnswer = 0.5f;

    // Use this for initialization
	void Start () {
        circleImage = GetComponent<Image>();
        currentAmount = 100;
           
	}

    public void TimeToAnswer()
    {
        circleImage.fillAmount = currentAmount / 100;

        if (currentAmount > 0)
        {
            // Each call removes 0.5 from 100, so 200 calls empty the fill. JGameManager calls it
            // once per frame, so the time depends on frame rate: about 3.3 s at 60 fps. The time
            // scale has no effect.
            currentAmount -= timeToAnswer;
        }
        if (currentAmount <= 0)
        {
            JGameManager.Instance.EndGame();
        }
    }
	
}
