/*
 * Starts the Unity Analytics SDK and sends custom events for game over, free respawns, double
 * money and paid respawns, each with a small parameter dictionary.
 */
using UnityEngine;

using UnityEngine.Cloud.Analytics;

using System.Collections.Generic;


public class UnityAnalyticsIntegration : MonoBehaviour 
{

	public static UnityAnalyticsIntegration Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");
	}


	public void AnalizeGameOver(float height)
	{
		string eventName = "gameOver";
		Dictionary<string, object> h = new Dictionary<string, object>();
		h.Add ("height", height);
		// Time.time is seconds since the game started, not since the current round.
		h.Add ("gameTime",Time.time);

		UnityAnalytics.CustomEvent (eventName, h);
	}

	public void AnalyzeRespawnFree(int respCount)
	{
		// The passed count is raised by one before sending, so a caller passing 0 reports 1; the
		// two methods below do the same.
		respCount = respCount + 1;
		string eventName = "respawn_Free";
		Dictionary<string, object> h = new Dictionary<string, object>();
		h.Add ("respawn_Free",respCount);
		UnityAnalytics.CustomEvent (eventName, h);
	}

	public void AnalyzeDoubleMoney(int countDounleMoney)
	{
		countDounleMoney = countDounleMoney + 1;
		string eventName = "double_Money";
		Dictionary<string, object> h = new Dictionary<string, object>();
		h.Add ("double_Money",countDounleMoney);
		UnityAnalytics.CustomEvent (eventName, h);
	}

	public void AnalyzeRespawnByMoney(int countRespByMoney)
	{
		countRespByMoney = countRespByMoney + 1;
		string eventName = "resp_by_money";
		Dictionary<string, object> h = new Dictionary<string, object>();
		h.Add ("resp_by_money",countRespByMoney);
		UnityAnalytics.CustomEvent (eventName, h);
	}

}
