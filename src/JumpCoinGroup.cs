/*
 * Lays out coins along a jump parabola so that a player moving at the current forward speed passes
 * through them. SpawnCoins runs from orient when the group is placed; it takes pooled coins from
 * InfiniteObjectManager and parents them to this group. SpawnToShowCoins builds an arc from
 * instantiated copies of a LevelDesignHelper coin prefab, Clear removes the children, and
 * AutoPosition places the group relative to a launcher transform. Gravity is shared state that
 * SpawnCoins may overwrite and OnEnable restores.
 */
using UnityEngine;

public class JumpCoinGroup: CollidableObject
{
    private Vector3 pos = Vector3.zero;
    private float playerSpeed = 17f;
    public AutoJumperType jumperType;
    public float jumpVelocity;
    private float gravity = 30;
    [Range(0, 1)]
    public float curveFraction = 1;
    public float jumpHeight = 1.667f;
    public bool draw;
    public Transform launcher;
    public int singleCoinIndex = 14;

    private const int segments = 30;
    private const float coinDistance = 1.5f;
    private const float jumpSpan = 0.9f;
    private const int minSpeed = 17;
    private const int midSpeed = 20;
    private const int maxSpeed = 23;


    public override void OnEnable()
    {
        // SpawnCoins may have replaced gravity during an earlier use, so it is reset before the
        // next placement.
        gravity = 30;
        base.OnEnable();
    }

    public override void orient(PlatformObject parent, Vector3 position, Quaternion rotation)
    {
        base.orient(parent, position, rotation);
        SpawnCoins();
    }

    public override void deactivate()
    {
        base.deactivate();
    }



    public void SpawnCoins()
    {
        if (PlayerController.instance != null)
        {
            // forwardSpeed is treated as distance per frame: dividing by deltaTime gives units per
            // second, which is then clamped to 17–23.
            playerSpeed = Mathf.Clamp(PlayerController.instance.forwardSpeed / Time.deltaTime, minSpeed, maxSpeed);
        }
        else
        {
            playerSpeed = 17f;
        }
        // Time to rise and fall back at launch speed jumpVelocity is 2v/g. For example, v = 15 and
        // g = 30 give 1 s, which covers 17 units at speed 17.
        float airTime = 2 * jumpVelocity / gravity;
        float totalLength = playerSpeed * airTime;
        if(jumperType != AutoJumperType.None)
        {
            // For launcher jumps, the arc is lengthened by jumpSpan and gravity is recomputed so
            // it still lands at launch height. For example, 17 + 0.9 = 17.9 units gives an airTime
            // of about 1.053 s and a gravity of about 28.5.
            totalLength += jumpSpan;
            airTime = totalLength / playerSpeed;
            gravity = 2 * jumpVelocity * (1 / airTime);

        }
        // One coin per 1.5 units: 17 units gives 11 segments, and a curveFraction of 0.5 keeps the
        // first 5 (5.5 truncated).
        int segments = (int)(totalLength / coinDistance);
        int partialSegments = (int)(segments * curveFraction);
        float dt = airTime / segments;
        for (int i = 0; i < partialSegments; i++)
        {
            // For launcher jumps, the coin at the arc's start is left out.
            if (jumperType != AutoJumperType.None && i == 0)
                continue;
            pos = Vector3.zero;
            CollidableObject child = (CollidableObject)InfiniteObjectManager.instance.objectFromPool(singleCoinIndex, ObjectType.Coin);
            child.activate();
            child.orient(platformParent, Vector3.zero, Quaternion.identity);
            child.transform.parent = transform;
            pos.x = transform.position.x;
            // Height follows y = v·t − g·t²/2 at t = i·dt, while z advances at playerSpeed and x
            // stays at the group's x. For example, with v = 15, g = 30 and dt = 1/11, the first
            // coin after the start is about 1.24 above the group.
            pos.y = transform.position.y + (jumpVelocity * i * dt) - (gravity / 2 * i * dt * i * dt);
            pos.z = transform.position.z + playerSpeed * i * dt;
            child.transform.position = pos;
        }
    }

    public void SpawnToShowCoins()
    {
        if (PlayerController.instance != null)
        {
            playerSpeed = Mathf.Clamp(PlayerController.instance.forwardSpeed / Time.deltaTime, minSpeed, maxSpeed);
        }
        else
        {
            playerSpeed = 17f;
        }
        float airTime = 2 * jumpVelocity / gravity;
        float totalLength = playerSpeed * airTime;
        // Unlike SpawnCoins, this builds the arc without the jumpSpan stretch, though launcher
        // types still leave out the first coin.
        int segments = (int)(totalLength / coinDistance);
        int partialSegments = (int)(segments * curveFraction);
        float dt = airTime / segments;
        for (int i = 0; i < partialSegments; i++)
        {
            if (jumperType != AutoJumperType.None && i == 0)
                continue;
            pos = Vector3.zero;
            CollidableObject child = Instantiate(LevelDesignHelper.instance.infiniteObjectManager.coins[singleCoinIndex]).GetComponent<CollidableObject>();
            child.activate();
            child.transform.parent = transform;
            pos.x = transform.position.x;
            pos.y = transform.position.y + (jumpVelocity * i * dt) - (gravity / 2 * i * dt * i * dt);
            pos.z = transform.position.z + playerSpeed * i * dt;
            child.transform.position = pos;
        }
    }

    public void Clear()
    {
        PlatformConfigurator.ClearChilds(transform);
    }

    public void AutoPosition()
    {
        if (launcher != null)
        {
            switch (jumperType)
            {
                // None leaves the current position unchanged.
                case AutoJumperType.None:
                    break;
                case AutoJumperType.Trampoline:
                    transform.localPosition = launcher.localPosition + new Vector3(0, 0.221f, -0.1744f);
                    break;
                case AutoJumperType.SkateRamp:
                    transform.localPosition = launcher.localPosition + new Vector3(0, 3.4881f, -0.05f);
                    break;
            }

        }

    }
}
