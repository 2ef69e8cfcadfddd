/*
 * Runs each spawned platform. It can slide the platform between the screen's left and right
 * limits. Once the platform is more than 10 units from the player and below them, it switches off
 * its collider. It reacts to a grounded player landing according to platformsType. PaltformManager
 * sets moveable, reached and the coin right after Instantiate, before this Start runs.
 */
using UnityEngine;

public class PlatformsBehaviour : MonoBehaviour
{
    public enum Platforms
    {
        simple,
        destroyable,
        acceleration
    }

    public Platforms platformsType;

    private Transform tform;

    private CameraFollow cam;

    private Transform player;

    private float widthPlatform;
    private float xMax;
    private float xMin;

    private float destroyDistance = 10;

    /// <summary>
    /// false means the platform heads for xMax, true means it heads for xMin. It flips on each
    /// arrival.
    /// </summary>
    public bool reached = false;
    public bool moveable = false;

    /// <summary>
    /// This is in units per second through MoveTowards. At the default 0.05, crossing 4 units takes
    /// 80 seconds.
    /// </summary>
    public float speed = 0.05f;
    private float distance;

    private Vector2 toMax;
    private Vector2 toMin;

    public GameObject coin;

    private Animator anim;

    private BoxCollider2D boxCollider;

    void Awake()
    {
        tform = transform;

        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Use this for initialization
    void Start()
    {
        cam = CameraFollow.Instance;
        widthPlatform = GetComponent<BoxCollider2D>().size.x;
        // This uses the same edge formula as PaltformManager. The targets keep the y from Start,
        // so a moving platform stays at its spawn height.
        xMax = cam.rightSideOfScreen - widthPlatform / 2;
        xMin = -xMax;
        toMax = new Vector2(xMax, tform.position.y); 
        toMin = new Vector2(xMin, tform.position.y);

                
        anim = GetComponent<Animator>();
        boxCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        MovePlatform();
        CheckDistance();
    }

    void CheckDistance()
    {
        distance = Vector2.Distance(player.position, tform.position);
        // The platform must be below the player as well as far away. Only the collider is turned
        // off, so the player falls through while the sprite stays.
        if (tform.position.y < player.position.y && distance > destroyDistance)
        {
            DestroyPlatform();
        }
    }

    void MovePlatform()
    {
        if (moveable)
        {
            if (!reached)
            {
                distance = Vector2.Distance(tform.position, toMax);
                // Arrival within 0.1 flips direction. MoveTowards cannot overshoot, so this is
                // reached.
                if (distance > 0.1f)
                {
                    Move(tform.position, toMax);
                }
                else
                {
                    reached = true;
                }
            }
            else
            {
                distance = Vector2.Distance(tform.position, toMin);

                if (distance > 0.1f)
                {
                    Move(tform.position, toMin);
                }
                else
                {
                    reached = false;
                }
            }
        }
    }

    void Move(Vector2 pos, Vector2 towards)
    {
        tform.position = Vector2.MoveTowards(pos, towards, speed * Time.deltaTime);
    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            // This relies on the player's own collision handler having set grounded, which it does
            // only for a slow landing.
            if(JumpPlayerControl.Instance.grounded)
            {
                switch (platformsType)
                {
                    case Platforms.simple:
                        break;

                    case Platforms.destroyable:
                        // A destroyable platform only fires the animator trigger here. Any removal
                        // is up to the animation.
                        anim.SetTrigger("Destroy");
                        break;

                    case Platforms.acceleration:
                        Accelerate();
                        break;
                }
            }
           
        }
       
    }

    void Accelerate()
    {
        Debug.Log("TOCUCH PALTFORM");
        // This routes through the player's Accelerate, so landing here gives the same 30-unit
        // boost as the Jump button.
        player.GetComponent<JumpPlayerControl>().Accelerate();
        Debug.Log("AFTER ACCELERATE: " + player.GetComponent<JumpPlayerControl>().rb.velocity.y);
        anim.SetTrigger("Accelerate");
    }


    void DestroyPlatform()
    {
        boxCollider.enabled = false;
    }
}
