using UnityEngine;

public class Waves_test : MonoBehaviour
{
    public string SLayerName;
    public float speed;
    MeshRenderer myRend;

    // Use this for initialization
    void Start()
    {
        myRend = gameObject.GetComponent<MeshRenderer>();
        myRend.sortingLayerName = SLayerName;
    }
    // Update is called once per frame
    void Update()
    {
        // Scrolls the texture horizontally at speed units per second. Using .material gives this
        // renderer its own material copy.
        Vector2 textureOffset = new Vector2(Time.time * speed, -0.01f);
        myRend.material.mainTextureOffset = textureOffset;
    }
}
