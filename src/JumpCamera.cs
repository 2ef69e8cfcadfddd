/*
 * Raises the camera to the player's height whenever the player climbs above it, keeping its x and
 * z. The view ratchets upward and never follows a fall.
 */
using UnityEngine;

public class JumpCamera : MonoBehaviour {

    public static JumpCamera Instance;

    private GameObject player;
    private Transform tform;
	
    void Awake()
    {
        Instance = this;

        tform = transform;
    }

	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
        // Only upward moves are copied, so a falling player drops out of view. JumpPlayerControl
        // treats leaving the bottom of the view as a death.
        if(player.transform.position.y > tform.position.y)
        {
            tform.position = new Vector3(tform.position.x, player.transform.position.y, tform.position.z);
        }
	}
}
