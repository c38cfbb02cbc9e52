/*
 * Adds coinNumber to the level's coin total, then spawns that many coins as children in a row. The
 * row starts at the object's x and steps by distance to the right, or to the left when isLeft is
 * set.
 */
using UnityEngine;

public class HorizontalCoinGenerator : MonoBehaviour {

    public int coinNumber;
    public GameObject coinObject;
    public float distance;
    float xPreviousPosition;
    public bool isLeft;
    SceneManger sceneManger;
	// Use this for initialization
	void Start () {
        xPreviousPosition = gameObject.transform.position.x;
        sceneManger = GameObject.FindWithTag("SceneManager").GetComponent<SceneManger>();
        sceneManger.IncreaseLevelCoins(coinNumber);
        // With x at 0, distance 1.5 and three coins to the left, the coins sit at 0, -1.5 and -3,
        // all at the object's y and z 0.
        for(int i = 0;i<coinNumber;i++)
        {
            GameObject coin = Instantiate(coinObject, new Vector3(xPreviousPosition,transform.position.y, 0.0f), Quaternion.identity);
            coin.transform.parent = gameObject.transform;
            if (!isLeft)
            {
                xPreviousPosition = xPreviousPosition + distance;
            }else
            {
                xPreviousPosition = xPreviousPosition - distance;
            }
            
        }
            
	}
	
	
}
