/*
 * Spawns platforms up a column 1.5 units apart: ten at start, then one more whenever the player
 * comes within about 6.3 units of the newest. Choose draws a prefab at random, weighted by
 * chanceToSpawn, among those whose indexAppear the current stage has reached. Every spawn counts
 * toward the stage thresholds and reports the score. Every fifth spawn enables the platform's
 * coin. The next x is random within the screen edges from CameraFollow, less half the platform
 * width.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PaltformManager : MonoBehaviour
{

    List<PlatformsProperies> platformsProps = new List<PlatformsProperies>();

    private float xMin;
    private float xMax;

    private float playerHeight;

    private int[] indexToChange = new int[] { 100, 500, 1000, 5000 };
    private float distanceBetweenPlatforms = 1.5f;

    private Vector2 spawnPoint;

    private GameObject player;
    private GameObject platform;

    /// <summary>
    /// This is the number of platforms spawned in Start before the distance check takes over.
    /// </summary>
    private int ammountPlatforms = 10;
    private int countToCoin;
    private int platformCount;

    /// <summary>
    /// This caps the stages PaltformManager can raise, and with them the index into the backdrop
    /// sprites.
    /// </summary>
    public int maxOrderIndex = 5;

    public float moveableChance = 0.1f;

    private CameraFollow cam;

    private JGameManager gameManager;

    private bool succesLaunch;

    void Awake()
    {

        // Weights are relative. At stage 0 only the first three entries can spawn: 70, 30 and 5 of
        // 105. From stage 1 the two double variants join, for 180 in all.
        platformsProps.Add(new PlatformsProperies("platform_static", 70, 0));
        platformsProps.Add(new PlatformsProperies("platform_destr", 30, 0));
        platformsProps.Add(new PlatformsProperies("platform_accel", 5, 0));

        platformsProps.Add(new PlatformsProperies("platform_staticDouble", 70, 1));
        platformsProps.Add(new PlatformsProperies("platform_accelDouble", 5, 1));
    }

    // Use this for initialization
    void Start()
    {
        gameManager = JGameManager.Instance;
        cam = CameraFollow.Instance;
        player = GameObject.FindGameObjectWithTag("Player");
        spawnPoint = new Vector2(0, distanceBetweenPlatforms);

        for (int i = 0; i < ammountPlatforms; i++)
        {
            SpawnPlatform();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (player && platform)
        {
            // sqrMagnitude < 40 means a distance below √40 ≈ 6.32, about four platform gaps.
            if((player.transform.position - platform.transform.position).sqrMagnitude < 40)
            {
                SpawnPlatform();
            }
        }

        // This case only arises while every spawn so far returned no prefab. It retries each frame
        // until one succeeds.
        if(platformCount == 0)
        {
            SpawnPlatform();
        }
    }

    private GameObject Choose(List<PlatformsProperies> platforms)
    {
       
        // The sorted copy is only used to total the weights. The pick below walks the list in its
        // own order.
        List<PlatformsProperies> sortedPlatforms = platforms.OrderByDescending(p => p.chanceToSpawn).ToList();
        float chance = 0;

        foreach (PlatformsProperies p in sortedPlatforms)
        {
            if (gameManager.orderIndex >= p.indexAppear)
                chance += p.chanceToSpawn;
        }

        // For example, with a total of 180 at stage 1, a draw of 80 passes static (80 ≥ 70,
        // leaving 10) and lands on destr (10 < 30).
        float randomNumber = Random.value * chance;

        for (int i = 0; i < platforms.Count; i++)
        {
            // Entries the stage has not reached are skipped without reducing the draw.
            if (gameManager.orderIndex >= platforms[i].indexAppear)
            {
                if (randomNumber < platforms[i].chanceToSpawn)
                {
                    return platforms[i].platform;
                }

                randomNumber -= platforms[i].chanceToSpawn;
            }
        }
        // This is reached only when the draw falls past the weights of the entries that are open,
        // which the total above counts alone; SpawnPlatform then skips the call.
        return null;
    }

    public void IncreaseValues()
    {
        platformCount++;

        for (int i = 0; i < indexToChange.Length; i++)
        {
            // At each threshold the stage rises, up to maxOrderIndex, and moveableChance grows by
            // 0.1 while under 0.9. With four thresholds and the default 0.1 it ends near 0.5.
            if (platformCount == indexToChange[i])
            {
                if (gameManager.orderIndex < maxOrderIndex)
                {
                    gameManager.NewStage();
                }

                if (moveableChance < 0.9f)
                {
                    moveableChance += 0.1f;
                }
            }
        }
    }

    void SpawnPlatform()
    {
        GameObject obj = Choose(platformsProps);

        if (!obj)
            return;

        IncreaseValues();

        // The score is the player's height in platform gaps: y 30 gives 20.
        gameManager.GetScore((int)(player.transform.position.y / distanceBetweenPlatforms));

        // The newest platform is kept so Update can measure how close the player is to the top of
        // the column.
        platform = Instantiate(obj, spawnPoint, Quaternion.identity);
        

        PlatformsBehaviour props = platform.GetComponent<PlatformsBehaviour>();

        float value = Random.value;

        // One draw decides both steps. Below moveableChance the platform moves, and a value above
        // 0.5 makes it start toward xMin. That second case needs moveableChance above 0.5.
        if (value < moveableChance)
        {
            props.moveable = true;

            if (value > 0.5f)
            {
                props.reached = true;
            }
            else
            {
                props.reached = false;
            }
        }

        countToCoin++;
        // The counter resets at 5, so every fifth spawned platform shows its coin.
        if (countToCoin == 5)
        {
            props.coin.SetActive(true);
            countToCoin = 0;
        }

        // These limits are worked out from this platform's width but used for the next spawn's x.
        // For example, right edge 2.81 and width 1.2 give x in [-2.21, 2.21].
        float boxWidth = platform.GetComponent<BoxCollider2D>().size.x;

        float camX = cam.rightSideOfScreen;
        xMax = camX - boxWidth / 2;
        xMin = -xMax;

        

        // The spawn point advances after placement. The first platform sits at x 0, y 1.5.
        spawnPoint.y += distanceBetweenPlatforms;
        spawnPoint.x = Random.Range(xMin, xMax);
    }
}
