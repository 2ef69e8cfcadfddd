/*
 * Destroys its own GameObject once the player is higher than it and at least 20 units away. The
 * distance is straight-line, so sideways offset counts too.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {


    public static Destroyer Instance;


    private Transform tform;

    private JumpPlayerControl player;

    private float distToDestroy = 20;

    void Awake()
    {
        Instance = this;

        tform = transform;
    }

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<JumpPlayerControl>();
	}
	
	// Update is called once per frame
	void Update () {

        float dist = Vector2.Distance(player.transform.position, tform.position);

	    // The height test keeps objects that are far above the player; distance alone would remove
	    // them as well.
	    if(player.transform.position.y > tform.position.y)
        {
            if (dist >= distToDestroy)
            {
                Destroy(gameObject);
            }
        }
	}
}
