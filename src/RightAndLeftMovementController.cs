using UnityEngine;

/// <summary>
/// Moves this platform back and forth between pointA and pointB, and carries the player while the
/// player stands on it.
/// </summary>
public class RightAndLeftMovementController : MonoBehaviour
{
    public Transform pointA;
    public Transform pointB;
    public Transform pointPlayer;

    private Vector3 pointAPosition;
    private Vector3 pointBPosition;

    public bool isRight = true;

    // Units per second: 0.3 a frame at the game's 64 frames a second.
    public float speed = 19.2f;

    GameObject playerObject;
    private bool isColliding = false;


    void Start()
    {
        // Only x is kept, so turning round depends on horizontal position alone and the y or z of
        // the end points never matter.
        pointAPosition = new Vector3(pointA.position.x, 0, 0);
        pointBPosition = new Vector3(pointB.position.x, 0, 0);

        if (!Constants.isGameOver)
        {
            playerObject = GameObject.FindGameObjectWithTag("Player");
        }

    }

    void Update()
    {
        Vector3 currentPoint = new Vector3(transform.position.x, 0, 0);


        if (isRight)
        {
            // MoveTowards never overshoots, so x eventually lands exactly on pointB's x and the
            // exact Equals check below can succeed. The step is scaled by deltaTime, so the platform
            // stops while game time is paused.
            transform.position = Vector3.MoveTowards(transform.position, pointB.position, speed * Time.deltaTime);

            // currentPoint was taken before this frame's move, so the turn happens one frame after
            // the end point is reached.
            if (currentPoint.Equals(pointBPosition))
            {
                isRight = false;
            }
        }

        else
        {
            transform.position = Vector3.MoveTowards(transform.position, pointA.position, speed * Time.deltaTime);

            if (currentPoint.Equals(pointAPosition))
            {
                isRight = true;
            }
        }
    }

    private void OnCollisionStay2D(Collision2D coll)
    {

        // Matches any tag containing "player" in any letter case.
        if (coll.gameObject.tag.ToLower().Contains("Player".ToLower()))
        {
            isColliding = true;

            // Parenting the player to the platform makes the player ride along with it. Only done
            // when the player has no parent, so an existing parent is never replaced.
            if (playerObject.transform.parent == null)
            {
                playerObject.transform.parent = this.gameObject.transform;
            }

        }

    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag.ToLower().Contains("Player".ToLower()))
        {
            isColliding = false;

            // Unparents the player on leaving, whatever the parent is at that moment.
            if (playerObject.transform.parent != null)
            {
                playerObject.transform.parent = null;
            }

        }
    }
}
