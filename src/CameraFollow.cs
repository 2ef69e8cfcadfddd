/*
 * Raises the camera to the player's height whenever the player climbs above it, and re-centres it
 * at x = 0 each time. It never moves down. In Start it also works out the world x of the screen's
 * left and right edges, which PaltformManager and PlatformsBehaviour use to keep platforms on
 * screen.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public static CameraFollow Instance;

    private GameObject player;
    private Transform tform;
    private Camera cam;

    public float leftSideOfScreen;
    public float rightSideOfScreen;

    void Awake()
    {
        Instance = this;
        tform = transform;
    }

    // Use this for initialization
    void Start()
    {
        cam = Camera.main;
        player = GameObject.FindGameObjectWithTag("Player");
        // Half the visible width of an orthographic camera is orthographicSize times width/height.
        // For example, size 5 on a 1080x1920 screen gives 5 * 1080 / 1920 = 2.81. The right edge
        // is the mirror of the left, which matches the real edge only while the camera sits at x =
        // 0.
        leftSideOfScreen = cam.transform.position.x - cam.orthographicSize * Screen.width / Screen.height;
        rightSideOfScreen = -leftSideOfScreen;
    }

    // Update is called once per frame
    void Update()
    {
        if (player.transform.position.y > tform.position.y)
        {
            tform.position = new Vector3(0, player.transform.position.y, tform.position.z);
        }
    }

}
