/*
 * Narrows the camera's viewport to the reference sprite's width and centres it. With orthographic
 * size 5 and aspect 1.6 the view is 16 units wide, so a 12-unit sprite gives scale 0.75 and rect x
 * 0.125.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour
{
    float CameraHeight;
    float CameraWidth;
    float Ratio;
    Rect R;
    public float scale;
    public GameObject RefSprite;

	void Start()
	{
        CameraHeight = 2f * GetComponent<Camera>().orthographicSize;
        CameraWidth = CameraHeight * GetComponent<Camera>().aspect;

        float SpriteWidth = RefSprite.GetComponent<SpriteRenderer>().sprite.bounds.size.x * RefSprite.transform.localScale.x;
        scale = SpriteWidth / CameraWidth;

        R = GetComponent<Camera>().rect;
        R.x = (1f - scale) / 2f;
        R.width = scale;

        GetComponent<Camera>().rect = R;
	}

	void Update()
	{
	}
}
