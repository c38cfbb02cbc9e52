/*
 * Damages the tagged player when this mace collides with it, then spawns one to three blood
 * effects at the mace. The player object and its health script are looked up once in Start, so an
 * object tagged "Player" must exist by then.
 */
using UnityEngine;

public class MaceOnChainController : MonoBehaviour
{

    PlayerHealthController playerScript;

    public GameObject hurtBlood;

    GameObject player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<PlayerHealthController>();
    }

    //damage the player and show blood on hit.
    void OnCollisionEnter2D(Collision2D coll)
    {
        // The lowercase Contains test treats any tag that contains the word "player", in any
        // letter case, as a hit, not only an exact "Player" tag.
        if (coll.gameObject.tag.ToLower().Contains("Player".ToLower()))
        {
            // Converts the player's position into the mace's local space. A positive x means the
            // player is on the mace's local right, which this code reports as isLeft true.
            Vector3 playerPos = transform.InverseTransformPoint(player.transform.position);
            bool isLeft = false;
            if (playerPos.x > 0)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
            ContactPoint2D contact = coll.contacts[0];

            // A fixed hit amount of 0.3 is passed to the health script together with the side.
            playerScript.DecreaseHealthOnChainAndSawHit(isLeft, 0.3f);
            Vector3 pos = contact.point;
            ShowPlayerHurtBlood(isLeft, pos);

        }
    }

    void ShowPlayerHurtBlood(bool isLeft, Vector3 position)
    {
        // Integer Random.Range excludes its upper bound, so this yields 1, 2 or 3. That matches
        // the switch cases and the number of blood objects spawned.
        int randomNum = Random.Range(1, 4);
        Vector3 newPosition = position;
        // Both branches replace the contact point with the mace's own position, so blood always
        // appears at the mace whatever the side.
        if (isLeft)
        {
            newPosition = transform.position;
        }
        else
        {
            newPosition = transform.position;
        }

        switch (randomNum)
        {
            case 1:
                {
                    Instantiate(hurtBlood, newPosition, Quaternion.identity);
                    break;
                }
            case 2:
                {
                    Instantiate(hurtBlood, newPosition, Quaternion.identity);
                    Instantiate(hurtBlood, newPosition, Quaternion.identity);
                    break;

                }
            case 3:
                {
                    Instantiate(hurtBlood, newPosition, Quaternion.identity);
                    Instantiate(hurtBlood, newPosition, Quaternion.identity);
                    Instantiate(hurtBlood, newPosition, Quaternion.identity);
                    break;

                }
        }
    }

}
