/*
 * Picks one entry of colors at random, sets it as the main camera background and keeps it in
 * camColor for other scripts. colors must not be empty.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Color[] colors;
    public static Color camColor;

    // Use this for initialization
    void Awake()
    {
        int n = Random.Range(0, colors.Length);
        camColor = colors[n];
        Camera.main.backgroundColor = camColor;
    }
}
