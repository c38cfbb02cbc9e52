/*
 * Launches a blood particle upward with a random velocity and turns it to face its motion while
 * airborne. On hitting ground it leaves a ground blood mark and removes itself.
 */
using UnityEngine;

public class HurtBloodEffectController : MonoBehaviour {
    Rigidbody2D body;
    bool isGroundTouch;
    public GameObject groundBlood;
  // Use this for initialization
    void Start () {
        body = GetComponent<Rigidbody2D>();
        int rotat = Random.Range(0, 10);
        // Integer Random.Range excludes its upper bound, so vertical speed is 10 to 15 and
        // horizontal speed is -4 to 3.
        int speed = Random.Range(10, 16);
        int xSpeed = Random.Range(-4, 4);
        if(rotat < 5)
        {
            body.velocity = new Vector2(xSpeed, speed);
        }else
        {
            body.velocity = new Vector2(xSpeed,  speed);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(!isGroundTouch)
        {
            if (body.velocity != Vector2.zero)
           {
            Vector2 v = body.velocity;
            // A velocity of (0, 10) gives 90 degrees, pointing the sprite straight up. The zero
            // check above skips a body at rest.
            float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
            }
        }
        
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag.Equals("Ground_tag"))
        {
            // The flag stops Update from rotating and kinematic stops physics before the object is
            // hidden and then destroyed half a second later.
            isGroundTouch = true;
            body.isKinematic = true;
            Instantiate(groundBlood, transform.position, Quaternion.identity);
            gameObject.SetActive(false);
            Destroy(this.gameObject,0.5f);
        }
    }

    void DestroySprite()
    {
        Destroy(this.gameObject);
    }
}
