/*
 * Holds the UI image reference used by the save-me watch countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveMeController : MonoBehaviour
{

    public Image watchImage;

}
