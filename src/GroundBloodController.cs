/*
 * Fades a ground blood sprite through four preset colours, one step every 0.2 s, then destroys it.
 */
using UnityEngine;

public class GroundBloodController : MonoBehaviour {
    public Color color75, color50, color25, color00;
    private SpriteRenderer bloodSprite;
    private int colorCounter; 
	// Use this for initialization
	void Start () {
        bloodSprite = GetComponent<SpriteRenderer>();
        DecreaseColor();
	}
	
    /// <summary>
    /// Start makes the first call. Calls 1 to 4 set colours at 0, 0.2, 0.4 and 0.6 s, and the fifth
    /// call, at 0.8 s, destroys the object.
    /// </summary>
    private void DecreaseColor()
    {
        colorCounter = colorCounter + 1;
        if(colorCounter < 5)
        {
            if(colorCounter == 1)
            {
                bloodSprite.color = color75;
            }else if(colorCounter == 2)
            {
                bloodSprite.color = color50;
            }else if(colorCounter == 3)
            {
                bloodSprite.color = color25;
            }else if(colorCounter == 4)
            {
                bloodSprite.color = color00;
            }
        }else
        {
            DestroyGameobject();
            CancelInvoke();
        }
        Invoke("DecreaseColor", 0.2f);
    }

    private void DestroyGameobject()
    {
        Destroy(this.gameObject);
    }


}
