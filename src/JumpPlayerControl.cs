/*
 * Drives the jumping character. Each frame it steers x from device tilt, bounces whenever
 * grounded, and treats falling below the camera's bottom edge as a death. Landing on a
 * Ground-tagged object sets grounded only when the player is not rising fast. A PickUp trigger
 * flags the coin and counts it in JGameManager. A death freezes the body at the camera centre. It
 * then asks JGameManager for the respawn question on the first death or the coin-doubling question
 * on the second. JGameManager.Respawn undoes the freeze.
 */
using UnityEngine;

public class JumpPlayerControl : MonoBehaviour
{

    public static JumpPlayerControl Instance;

    private Camera cam;

    public Rigidbody2D rb;

    private Transform tform;
    /// <summary>
    /// This is a fixed x limit in world units for the player's centre, separate from the screen
    /// edges CameraFollow measures.
    /// </summary>
    private float border = 2.86f;

    private float bottomBorder;

    public bool grounded;
    public LayerMask groundMask;

    public bool died;
    private int diesCounter;

    public float force = 10;
    public float speedX = 10;
    private float accelerateForce = 30;

    private float respawnForce = 50;

    private float speedMultiply = 5;

    private Animator anim;

    private JGameManager gameManger;

    void Awake()
    {
        Instance = this;
        tform = transform;
        rb = GetComponent<Rigidbody2D>();

        cam = Camera.main;

        // This read happens in Awake, which runs inside JGameManager's Instantiate call after its
        // Instance is set.
        gameManger = JGameManager.Instance;
    }

    void Start()
    {       
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        AnimationsControl();

        // The bottom edge is recomputed every frame because the camera keeps climbing.
        bottomBorder = cam.transform.position.y - cam.orthographicSize;

        // The died flag keeps the death from repeating every frame. JGameManager.Respawn clears
        // it.
        if (tform.position.y <= bottomBorder && !died)
        {
            PlayerDie();       
        }

        // The Jump button gives a 30-unit upward boost at any time, even in the air.
        if (Input.GetButtonDown("Jump"))
        {  
            Accelerate();
        }  

        // For example, tilt 0.5 on a 0.5625 aspect gives 0.5 * 2.8125 = 1.41. MoveX then moves
        // 10 * 1.41 units a second, 0.23 units in a frame at 60 fps.
        float axis = Input.acceleration.x * (cam.aspect * speedMultiply);
        MoveX(axis);

        // grounded stays true until OnCollisionExit2D fires, so Jump is retried each frame. Its
        // velocity check lets it act once per landing.
        if (grounded)
        {
            Jump(); 
        }

    }

   

    void MoveX(float axis)
    {
        Vector2 temp = tform.position;

        temp.x += speedX * axis * Time.deltaTime;

        tform.position = temp;
        // The clamp runs after the move so tilt can never push the player past ±2.86.
        tform.position = new Vector2(Mathf.Clamp(tform.position.x,-border,border), tform.position.y);
    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            // Contact counts as a landing only when the vertical speed is at most 0.5. Touching a
            // platform while rising faster does not start a bounce.
            if(rb.velocity.y <= 0.5f)
            {          
                grounded = true;
            }
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            grounded = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PickUp"))
        {
            // Every PickUp-tagged trigger must carry a Coins component. The coin flies to the
            // counter while JGameManager adds it to the round.
            other.gameObject.GetComponent<Coins>().pickUp = true;
            gameManger.GetCoin();
        }
    }


    void PlayerDie()
    {
        UnityAnalyticsIntegration.Instance.AnalizeGameOver(tform.position.y);
        Debug.Log("Height: " + tform.position.y);

        died = true;
        diesCounter++;
       


        // Moving to the camera centre places the player above the bottom edge. The kinematic body
        // holds it still while a question panel is open.
        SetRespawnPosition();
        rb.isKinematic = true;

        // The music is slowed here; RespawnAccelerate restores pitch 1.
        SoundManager.Instanse.mainTheme.pitch = 0.1f;


        // Only the first and second deaths open a panel.
        if (diesCounter == 1)
        {
            gameManger.RespawnQuestion();
        }
        if (diesCounter == 2)
        {
            gameManger.MultiplyCoinsQuestion();
        }

        
    }

    public void SetRespawnPosition()
    {
        Vector2 temp = cam.transform.position;
        tform.position = temp;
    }

    public void Jump()
    {
        
        // Requiring near-zero vertical speed stops a second bounce from being applied while the
        // player still rises from the last one.
        if (rb.velocity.y < 0.1f)
        {
            rb.velocity = new Vector2(0, force);
            SoundManager.Instanse.jump.Play();
        }

    }

    public void Accelerate()
    {
        SoundManager.Instanse.jump.Play();
        rb.velocity = new Vector2(0, accelerateForce);
    }

    public void RespawnAccelerate()
    {
        // 50 is the strongest launch here: respawn 50, boost 30, normal bounce force 10.
        rb.velocity = new Vector2(0, respawnForce);

        Debug.Log("Velocity: " + rb.velocity.y);
        Debug.Log("AcceleratForce: " + accelerateForce);
        Debug.Log("ACCELERATE");
        SoundManager.Instanse.mainTheme.pitch = 1f;
    }

    void AnimationsControl()
    {
        // A trigger is set on every frame. Any speed at or below zero counts as falling.
        if(rb.velocity.y > 0)
        {
            anim.SetTrigger("Up");     
        }
        else
        {
            anim.SetTrigger("Down");
        }
    }
}
