/*
 * Paints scanner hits onto textures. For each hit in a DrawEvent it scales the hit's UV point to
 * pixels and maps it into one cell of a three-by-three atlas layout, picked by the signs of the
 * hit normal. It fills a solid block there in one random color from that hit's list, publishes
 * particles at the hit and uploads the texture. Block size starts from dotWidth and dotHeight,
 * shrinks on faces of larger local scale and grows on smaller, and DotSizeCollectible events
 * enlarge it.
 */
using UnityEngine;

public class DrawColors : MonoBehaviour
{
    [SerializeField]
    private int dotWidth = 10; // Pixel width of the texture at default
    [SerializeField]
    private int dotHeight = 10; // Pixel height of the texture at default

    private Subscription<DrawEvent> subDraw;
    private Subscription<DotSizeCollectible> subDotCollectible;

    void Start()
    {
        subDraw = EventBus.Subscribe<DrawEvent>(_OnDrawPoints);
        subDotCollectible = EventBus.Subscribe<DotSizeCollectible>(_OnDotSizeCollectiblePickup);
    }

    void OnDestroy()
    {
        EventBus.Unsubscribe(subDraw);
        EventBus.Unsubscribe(subDotCollectible);
    }

    /// <summary>
    /// Each check below skips its own hit alone, so one unpaintable hit leaves the other hits in
    /// the same event to be painted.
    /// </summary>
    private void _OnDrawPoints(DrawEvent drawEvent)
    {
        for (int i = 0; i < drawEvent.hits.Count; i++)
        {
            RaycastHit hit = drawEvent.hits[i];
            Renderer rend = hit.transform.GetComponent<Renderer>();
            MeshCollider meshCollider = hit.collider as MeshCollider;

            if (rend == null)
            {
                Debug.Log("No renderer");
                continue;
            }
            if (rend.sharedMaterial == null)
            {
                Debug.Log("No shared material");
                continue;
            }
            // The check is needed because RaycastHit.textureCoord is only meaningful for mesh
            // colliders.
            if (meshCollider == null)
            {
                Debug.Log("No mesh collider");
                continue;
            }
            if (rend.sharedMaterial.mainTexture == null)
            {
                Debug.Log("No main texture");
                continue;
            }

            Texture2D tex = rend.material.mainTexture as Texture2D;
            Vector2 pix = hit.textureCoord;
            pix.x *= tex.width;
            pix.y *= tex.height;

            int colorWidth;
            int colorHeight;

            // After this, pix is the lower-left corner of the block and the two sizes are its
            // pixel extent.
            pix = ConvertToLocation(pix, hit, tex.width, tex.height, out colorWidth, out colorHeight);

            Color32[] cols = new Color32[colorWidth * colorHeight];

            // colors[i] is the list paired with hits[i]; the integer Random.Range excludes its
            // maximum, so any entry can be drawn and a one-entry list always gives that entry.
            int random_int = Random.Range(0, drawEvent.colors[i].Count);
            Color pixel_color = drawEvent.colors[i][random_int];
            for (int j = 0; j < cols.Length; j++)
            {
                cols[j] = pixel_color;
            }

            EventBus.Publish(new SpawnParticles(hit.point, hit.normal, pixel_color));
            // Clamping in ConvertToLocation keeps the whole block inside the face's cell, and
            // Apply uploads the change before the next hit is handled.
            tex.SetPixels32((int)pix.x, (int)pix.y, colorWidth, colorHeight, cols);
            tex.Apply();
        }
    }

    private Vector2 ConvertToLocation(Vector2 pix, RaycastHit hit, int width, int height, out int colorWidth, out int colorHeight)
    {
        //For texture atlases size must be 150x150, 450x450 divide both by 3
        pix.x = pix.x / 3;
        pix.y = pix.y / 3;

        colorWidth = dotWidth;
        colorHeight = dotHeight;

        Transform t = hit.collider.GetComponent<Transform>();
        // Branches test normal z first, then x, then y, so a slanted normal goes to the first
        // nonzero component; an all-zero normal keeps the unscaled size and the divided point.
        // Example front: width 450, uv x 0.5 gives 225, then 75; localScale.x 2 gives width 5,
        // clamped into [0, 145], so x stays 75.
        if (hit.normal.z > 0) //Front
        {
            // Max keeps at least one pixel: localScale.x 20 gives 0.5, raised to 1.
            colorWidth = (int)Mathf.Max(colorWidth * (1f / t.localScale.x), 1);
            colorHeight = (int)Mathf.Max(colorHeight * (1f / t.localScale.y), 1);
            pix.x = Mathf.Clamp(pix.x, 0, width / 3 - colorWidth);
            pix.y = Mathf.Clamp(pix.y, 0, height / 3 - colorHeight);
        }
        else if (hit.normal.z < 0) //Back
        {
            // The back face mirrors both axes inside the cell and then shifts two cells right:
            // with width 450, x 50 becomes 100 and then 400.
            pix.x = width / 3 - pix.x;
            pix.y = height / 3 - pix.y;
            pix.x += width * 2 / 3;
            colorWidth = (int)Mathf.Max(colorWidth * (1f / t.localScale.x), 1);
            colorHeight = (int)Mathf.Max(colorHeight * (1f / t.localScale.y), 1);
            pix.x = Mathf.Clamp(pix.x, width * 2 / 3, width - colorWidth);
            pix.y = Mathf.Clamp(pix.y, 0, height / 3 - colorHeight);
        }
        else if (hit.normal.x < 0) //Left
        {
            // Side faces take their across size from localScale.z instead of x and sit in the
            // middle row.
            pix.x += width / 3;
            pix.y += height / 3;
            colorWidth = (int)Mathf.Max(colorWidth * (1f / t.localScale.z), 1);
            colorHeight = (int)Mathf.Max(colorHeight * (1f / t.localScale.y), 1);
            pix.x = Mathf.Clamp(pix.x, width / 3, width * 2 / 3 - colorWidth);
            pix.y = Mathf.Clamp(pix.y, height / 3, height * 2 / 3 - colorHeight);
        }
        else if (hit.normal.x > 0) //Right
        {
            pix.x += width * 2 / 3;
            pix.y += height / 3;
            colorWidth = (int)Mathf.Max(colorWidth * (1f / t.localScale.z), 1);
            colorHeight = (int)Mathf.Max(colorHeight * (1f / t.localScale.y), 1);
            pix.x = Mathf.Clamp(pix.x, width * 2 / 3, width - colorWidth);
            pix.y = Mathf.Clamp(pix.y, height / 3, height * 2 / 3 - colorHeight);
        }
        else if (hit.normal.y > 0) //Top
        {
            pix.x += width / 3;
            colorWidth = (int)Mathf.Max(colorWidth * (1f / t.localScale.x), 1);
            colorHeight = (int)Mathf.Max(colorHeight * (1f / t.localScale.z), 1);
            pix.x = Mathf.Clamp(pix.x, width / 3, width * 2 / 3 - colorWidth);
            pix.y = Mathf.Clamp(pix.y, 0, height / 3 - colorHeight);
        }
        else if (hit.normal.y < 0) //Bottom
        {
            pix.y += height / 3;
            colorWidth = (int)Mathf.Max(colorWidth * (1f / t.localScale.x), 1);
            colorHeight = (int)Mathf.Max(colorHeight * (1f / t.localScale.z), 1);
            pix.x = Mathf.Clamp(pix.x, 0, width / 3 - colorWidth);
            pix.y = Mathf.Clamp(pix.y, height / 3, height * 2 / 3 - colorHeight);
        }

        return pix;

    }

    /// <summary>
    /// Width and height grow by the same amount, 10 to 15 with the default increase, though the
    /// toast reports only the width.
    /// </summary>
    private void _OnDotSizeCollectiblePickup(DotSizeCollectible dsc)
    {
        EventBus.Publish(new ToastRequest("Scanner size increased from " + dotWidth + " to " + (dotWidth + dsc.sizeIncrease) + "!", new Color32(255, 255, 127, 255), false, KeyCode.None));
        this.dotWidth += dsc.sizeIncrease;
        this.dotHeight += dsc.sizeIncrease;
    }
}
