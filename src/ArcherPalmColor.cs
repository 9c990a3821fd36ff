/*
 * Tints this sprite with the background color that CameraController chose in Awake, which is
 * already set by the time Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcherPalmColor : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().color = CameraController.camColor;
    }
}
