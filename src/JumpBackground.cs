/*
 * Moves a backdrop tile upward in steps as the player climbs. Once the player is above the tile
 * and at least one sprite height away, it jumps up by two sprite heights. It then takes the sprite
 * for the current stage from BGManagerJump.
 */
using UnityEngine;

public class JumpBackground : MonoBehaviour
{
    private Transform player;
    private Transform tform;
    private SpriteRenderer backSpriteRender;

    private BGManagerJump bgManager;

    private float heightSprite;
    private float distance;

    
    private Vector2 decalSpawnPoint;

    void Awake()
    {
        tform = transform;     
    }

    // Use this for initialization
    void Start()
    {
        bgManager = BGManagerJump.Instance;

        player = GameObject.FindGameObjectWithTag("Player").transform;
        // The height comes from the renderer's world bounds, so it includes the object's scale.
        heightSprite = GetComponent<SpriteRenderer>().bounds.size.y;
        backSpriteRender = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }


    void ChangeBackground(int spriteIndex)
    {
        backSpriteRender.sprite = bgManager.backSprites[spriteIndex];
        // The sprite is replaced on every move whether or not the flag was set. The flag is only
        // cleared here.
        if(bgManager.backReadyToChange)
        {
            bgManager.backReadyToChange = false;
        }
    }


    void Move()
    {
        distance = Vector2.Distance(player.position, tform.position);

        // For example, with sprite height 10 and the tile at y 0, once the player passes y 10
        // directly above it the tile moves to y 20. The distance is straight-line, so x offset
        // also counts.
        if (player.position.y > tform.position.y && distance >= heightSprite)
        {

            Vector2 temp = tform.position;
            temp.y += heightSprite * 2;
            tform.position = temp;

            decalSpawnPoint = new Vector2(tform.position.x, tform.position.y - heightSprite / 2); 

            // orderIndex must stay below the length of backSprites. PaltformManager caps it at
            // maxOrderIndex.
            ChangeBackground(JGameManager.Instance.orderIndex);
        }
    }
}
