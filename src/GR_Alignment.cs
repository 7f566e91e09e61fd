/*
 * Computes a world position that pins an object to an edge or the centre of the main camera's
 * orthographic view, then adds fixed offsets. With a SpriteRenderer and WithSprite set, the
 * position is moved inward by the sprite's half size so the whole sprite stays on screen. Without
 * them, the pivot itself sits on the edge. GetAlignedPosition only returns the result, and
 * SetAlignment applies it. StartPosition records the position at Awake or when ResetStartPos is
 * called.
 */
using UnityEngine;

public class GR_Alignment : MonoBehaviour
{
    public bool WithSprite = true;

    public vAlignment vAlign;
    public hAlignment hAlign;
    public float xOffset;
    public float yOffset;

    public Vector3 StartPosition;

    /// <summary>
    /// These are recomputed on every GetAlignedPosition call and are not kept between calls.
    /// </summary>
    bool rendererIncluded;
    Vector2 camPosition;
    SpriteRenderer renderer;
    float rendererX;
    float rendererY;

    void Awake()
    {
        StartPosition = transform.position;
    }
    public void ResetStartPos() {
        StartPosition = transform.position;
    }
    void Start()
    {
    }
    void GetRenderBounds()
    {
        // Bounds extents are half the sprite's world size, so subtracting them puts the sprite's
        // edge, not its centre, on the screen edge.
        rendererX = renderer.bounds.extents.x;
        rendererY = renderer.bounds.extents.y;
    }

    public Vector3 GetAlignedPosition()
    {
        // Fetched on every call, so a SpriteRenderer added or removed later is picked up.
        renderer = GetComponent<SpriteRenderer>();

        if (renderer && WithSprite) {
            rendererIncluded = true;
        } else {
            rendererIncluded = false;
        }

        // Stored as a Vector2, so only the camera's x and y are used.
        camPosition = Camera.main.transform.position;

        // Starting from the current position means an axis set to none keeps its present
        // coordinate.
        Vector3 pos = transform.position;

        if (rendererIncluded) {
            GetRenderBounds();

            switch (hAlign) {
                case hAlignment.left:
                    // Half the view width is orthographicSize times aspect. With size 5, aspect
                    // 1.6, camera x 0 and sprite extent 0.5, this gives -8 + 0.5 = -7.5.
                    pos.x = (camPosition.x - Camera.main.orthographicSize * Camera.main.aspect) + rendererX;
                    break;
                case hAlignment.center:
                    pos.x = camPosition.x;
                    break;
                case hAlignment.right:
                    pos.x = (Camera.main.orthographicSize * Camera.main.aspect + camPosition.x) - rendererX;
                    break;
                default:
                    break;
            }
            switch (vAlign) {
                case vAlignment.top:
                    // With size 5, camera y 2 and sprite extent 1, this gives 5 + 2 - 1 = 6.
                    pos.y = (Camera.main.orthographicSize + camPosition.y) - rendererY;
                    break;
                case vAlignment.center:
                    pos.y = camPosition.y;
                    break;
                case vAlignment.bottom:
                    pos.y = (camPosition.y - Camera.main.orthographicSize) + rendererY;
                    break;
                default:
                    break;
            }
        } else {
            // These are the same view-edge formulas without the sprite inset.
            switch (hAlign) {
                case hAlignment.left:
                    pos.x = camPosition.x - Camera.main.orthographicSize * Camera.main.aspect;
                    break;
                case hAlignment.center:
                    pos.x = camPosition.x;
                    break;
                case hAlignment.right:
                    pos.x = Camera.main.orthographicSize * Camera.main.aspect + camPosition.x;
                    break;
                default:
                    break;
            }
            switch (vAlign) {
                case vAlignment.top:
                    pos.y = Camera.main.orthographicSize + camPosition.y;
                    break;
                case vAlignment.center:
                    pos.y = camPosition.y;
                    break;
                case vAlignment.bottom:
                    pos.y = camPosition.y - Camera.main.orthographicSize;
                    break;
                default:
                    break;
            }
        }
        
        // Offsets are added after alignment, even when both axes are none, and the new vector's z
        // is 0, so z is left unchanged.
        pos += new Vector3(xOffset, yOffset);
        
        return pos;
    }
    public void SetAlignment()
    {
        transform.position = GetAlignedPosition();
    }
    public void SetOffsets(float x, float y) {
        xOffset = x;
        yOffset = y;
    }
    public enum vAlignment
    {
        none,
        top,
        center,
        bottom
    }
    public enum hAlignment
    {
        none,
        left,
        center,
        right
    }
}
