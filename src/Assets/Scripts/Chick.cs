/*
 * Precomputes jump trajectories per power into a shared static table and plays one point back per
 * FixedUpdate. SetPositions must run before any Launch or static query. Launch starts playback;
 * reaching the end of the list sets the chick landed, shows idle sprites and calls onLanded.
 * Charge and SetSprite drive the head, body and optional hand through MultiSprite indices that
 * follow the State order.
 */
using UnityEngine;
using System.Collections;

public class Chick : MonoBehaviour
{
    /// <summary>
    /// Indexed by power; each entry is an ArrayList of Vector2 points.
    /// </summary>
    private static ArrayList positionList;
    /// <summary>
    /// Scratch state for GeneratePosition while one trajectory is built.
    /// </summary>
    private static float speedY;
    private static float positionX;
    private static float positionY;

    public enum State { Idle, Charge, Jump, Hit }
    State state;

    int power;

    public static readonly string[] names = { "Random", "Chicko", "Chicka", "Mighty Chick", "Kakachick", "Redhead Chick", "Afro Chick", "Chill", "Spidey Chick", "Chickerman", "Biyo Chick", "Swag Chick", "Kenchick", "Soldier Chick", "Choconel", "Dino Chick", "Pirate Chick", "Chororo", "Chickiroth", "Redpool", "King Bob" };
    /// <summary>
    /// Coin price for each character id, parallel to names.
    /// </summary>
    public static readonly int[] cost = { 0, 0, 250, 250, 250, 250, 250, 500, 500, 500, 500, 500, 500, 1000, 1000, 1000, 1000, 1000, 0, 0, 0 };
    public static readonly float gravity = 0.03f;
    private static readonly float speedX = 0.3f;
    private static readonly float launchSpeed = 0.017f;
    public static readonly float width = 0.5f;
    public static readonly float height = 1.08f;

    private int updateCount;
    private bool landed;

    public System.Action onLanded;

    Transform head;
    Transform body;
    Transform hand;

    /// <summary>
    /// Powers below minPower get empty lists so indices still line up. For power 10 the start speed
    /// is 0.17; each step adds 0.3 to x and lowers the speed by 0.03, so y rises by 0.14, 0.11,
    /// 0.08 and so on until the first point clamped to the floor.
    /// </summary>
    public static void SetPositions(Vector2 initialPosition, int minPower, int maxPower)
    {
        positionList = new ArrayList(maxPower + 1);
        for (int power = 0; power <= maxPower; power++)
        {
            positionList.Add(new ArrayList());

            if (power >= minPower)
            {
                speedY = power * launchSpeed;
                positionX = initialPosition.x;
                positionY = initialPosition.y;

                do
                {
                    (positionList[power] as ArrayList).Add(GeneratePosition());
                } while (positionY > -2.8f);
            }
        }
    }
    private static Vector2 GeneratePosition()
    {
        positionX += speedX;
        speedY -= gravity;
        positionY += speedY;
        // Clamping puts the last point exactly on the -2.8 floor, which also ends the loop in
        // SetPositions.
        if (positionY < -2.8f)
        {
            positionY = -2.8f;
        }
        return new Vector2(positionX, positionY);
    }

    /// <summary>
    /// Returns the largest chick top (y + height) among points that overlap the platform
    /// horizontally, or float.MinValue when none do.
    /// </summary>
    public static float GetMinTop(int power, float platformPositionX)
    {
        ArrayList list = positionList[power] as ArrayList;
        float minTop = float.MinValue;
        for (int i = 0; i < list.Count; i++)
        {
            Vector2 position = (Vector2)list[i];
            if (Mathf.Abs(position.x - platformPositionX) < width / 2 + Platform.width / 2 && (position.y + height) > minTop)
                minTop = position.y + height;
        }
        return minTop;
    }
    /// <summary>
    /// Returns the lowest y among overlapping points, or float.MaxValue when none overlap.
    /// </summary>
    public static float GetMinBottom(int power, float platformPositionX)
    {
        ArrayList list = positionList[power] as ArrayList;
        float minBottom = float.MaxValue;
        for (int i = 0; i < list.Count; i++)
        {
            Vector2 position = (Vector2)list[i];
            if (Mathf.Abs(position.x - platformPositionX) < width / 2 + Platform.width / 2 && position.y < minBottom)
                minBottom = position.y;
        }
        return minBottom;
    }

    public static ArrayList GetPositions(int power)
    {
        return positionList[power] as ArrayList;
    }

    /// <summary>
    /// X of the last point, where the jump ends; the list must be non-empty, so power must be at
    /// least minPower.
    /// </summary>
    public static float GetLandingPosition(int power)
    {
        ArrayList list = positionList[power] as ArrayList;
        return ((Vector2)list[list.Count - 1]).x;
    }

    void Awake()
    {
        // Starts landed so FixedUpdate does nothing until Launch.
        landed = true;

        head = transform.FindChild("Head");
        body = transform.FindChild("Body");
        hand = transform.FindChild("Hand");

        SetSprite(State.Idle);
    }

    public void Charge(int power)
    {
        SetSprite(State.Charge);
        // Squash grows with power up to 35: at 35 the head drops 0.15 and body and hand are scaled
        // to 0.6 in height.
        head.localPosition = new Vector2(head.localPosition.x, power / 35f * -0.15f);
        body.localScale = new Vector3(1f, 1f - (power / 35f * 0.4f), 1f);
        if (hand != null)
            hand.localScale = new Vector3(1f, 1f - (power / 35f * 0.4f), 1f);
    }

    public void Launch(int power)
    {
        landed = false;
        this.power = power;
        updateCount = 0;
        SetSprite(State.Jump);
    }

    void FixedUpdate()
    {
        // Hit freezes the chick wherever playback stopped.
        if (state != State.Hit && !landed)
        {
            if (updateCount < (positionList[power] as ArrayList).Count)
            {
                transform.position = (Vector2)(positionList[power] as ArrayList)[updateCount];
                updateCount++;
            }
            else
            {
                landed = true;
                SetSprite(State.Idle);
                if (onLanded != null)
                    onLanded();
            }
        }
    }

    public void SetSprite(State state)
    {
        // Head offset and scales reset only on a real state change, so repeated Charge calls keep
        // their squash.
        if (this.state != state)
        {
            this.state = state;
            int index = (int)state;

            head.GetComponent<MultiSprite>().SetSprite(index);
            body.GetComponent<MultiSprite>().SetSprite(index);
            if (hand != null)
                hand.GetComponent<MultiSprite>().SetSprite(index);

            head.localPosition = new Vector3(0f, 0f, 0f);
            body.localScale = new Vector3(1f, 1f, 1f);
            if (hand != null)
                hand.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
