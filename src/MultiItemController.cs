/*
 * Toggles a child object by trigger contact. The child starts hidden, is shown when a
 * "RightCollider"-tagged collider enters, and is hidden again when a "LeftCollider"-tagged one
 * enters; other tags are ignored.
 */
using UnityEngine;

public class MultiItemController : MonoBehaviour {

    public GameObject child;
    // Use this for initialization
    void Start () {
        child.SetActive(false);
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        string tagName = collision.gameObject.tag;
        if (tagName.Equals("RightCollider"))
        {
            if (!child.activeSelf)
            {
                child.SetActive(true);
            }
        }
        else if (tagName.Equals("LeftCollider"))
        {
            if(child.activeSelf)
            {
                child.SetActive(false);
            }
        }
    }

}
