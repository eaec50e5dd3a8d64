using UnityEngine;

public class UVAnimation : MonoBehaviour {

    UITexture texture;
    public float xVel = 1f;
    public float yVel = 1f;

    // Use this for initialization
    void Start()
    {
        texture = GetComponent<UITexture>();
    }

    // Update is called once per frame
    void Update()
    {
        // Without a UITexture on the object nothing scrolls. uvRect offsets grow without bound,
        // which relies on the texture wrapping.
        if (texture != null)
        {
            Rect rect = texture.uvRect;
            rect.x += xVel * Time.deltaTime;
            rect.y += yVel * Time.deltaTime;
            texture.uvRect = rect;
        }
    }
}
