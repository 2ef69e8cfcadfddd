/*
 * Shares the backdrop sprites and a stage-change flag through a static Instance set in Awake:
 * JGameManager.NewStage sets the flag and JumpBackground clears it.
 */
using UnityEngine;

public class BGManagerJump : MonoBehaviour
{

    public static BGManagerJump Instance;

    public bool backReadyToChange = false;

    public Sprite[] backSprites;

    public GameObject[] decals;

    void Awake()
    {
        Instance = this;
    }

}
