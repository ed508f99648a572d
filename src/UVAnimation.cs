using UnityEngine;

public class UVAnimation : MonoBehaviour
{

    public bool randIndex = false;

    public int uvAnimationTileX = 24; //Here you can place the number of columns of your sheet.

    public int uvAnimationTileY = 1; //Here you can place the number of rows of your sheet.

    public float framesPerSecond = 15.0f;

    // Use this for initialization
    void Start()
    {
        // With a rate of 0 a single frame is picked once and kept, since Update returns early.
        if (framesPerSecond == 0)
        {
            // Random.Range with ints excludes the upper bound and starts at 1, so frame 0 is never
            // chosen.
            int index = UnityEngine.Random.Range(1, uvAnimationTileX * uvAnimationTileY);

            SetOffset(index);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (framesPerSecond <= 0)
        {
            return;
        }

        int tempIndex = 1;
        if (randIndex)
        {
            // randIndex multiplies the time-based index by a fresh random value every frame, so
            // frames jump rather than advance in order.
            tempIndex = UnityEngine.Random.Range(1, uvAnimationTileX * uvAnimationTileY);
        }

        //Calculate index
        int index = (int)(Time.time * tempIndex * framesPerSecond);
       
        SetOffset(index);
    }

    private void SetOffset(int index)
    {
        //Repeat when exhausting all frames
        index = index % (uvAnimationTileX * uvAnimationTileY);

        // Size of every tile
        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);

        //split into horizontal and vertical index
        var uIndex = index % uvAnimationTileX;
        var vIndex = index / uvAnimationTileX;

        // build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
        Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);

        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
}
