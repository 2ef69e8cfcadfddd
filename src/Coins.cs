/*
 * Once the player flags the coin as picked up, detaches it from its parent so it moves on its own.
 * It then flies toward the object tagged CoinTarget at 15 units per second and is destroyed within
 * 0.1 of it.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    private Transform tform;

    public bool pickUp;

    private Transform coinTarget;
    private float speed = 15;

    void Awake()
    {
        tform = transform;

        // The target is looked up in Awake, so an object tagged CoinTarget must already exist when
        // a coin is created.
        coinTarget = GameObject.FindGameObjectWithTag("CoinTarget").transform;
    }
     
    void Update()
    {
        if (pickUp)
        {
            if(tform.parent != null)
            {
                tform.parent = null;

            }

            Move(tform.position, coinTarget.position);
            float distToTarget = Vector2.Distance(tform.position, coinTarget.position);

            if (distToTarget < 0.1f)
            {
                Destroy(gameObject);
            }
        }
    }


    void Move(Vector2 pos, Vector2 towards)
    {
        // MoveTowards never overshoots, so the coin stops exactly on the target and the 0.1 check
        // is reached.
        tform.position = Vector2.MoveTowards(pos, towards, speed * Time.deltaTime);
    }

}
