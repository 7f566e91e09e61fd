/*
 * Slides an obstacle left at the corridor's scrolling speed while moving is allowed, and returns
 * it to the corridor once it reaches the left border. Spawning code places it with SetPosition,
 * sets its lane with SetCurrentLineNumber and SetLineLayer, then calls AllowMoving, since canMove
 * starts false.
 */
using UnityEngine;

public class StaticObstacle : MonoBehaviour {

    Rigidbody2D rigidBody;
    float leftBorder;
    public int CurrentLine;
    public float[] StartYCoordinates;
    SpriteRenderer spriteRenderer;
    Vector2 tempVector;
    bool canMove;
    float speed;

    void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rigidBody = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Both values are copied once here, so a later change to the corridor's speed leaves an
    /// obstacle that is already moving unaffected.
    /// </summary>
    void Start() {
        leftBorder = Corridor.Instance.LeftBorder;
        speed = Corridor.Instance.ScrollingSpeed;
    }

    void Update() {
        if (canMove) {
            // Moves left by speed times frame time, e.g. speed 5 over a 0.02 s frame gives 0.1
            // units.
            tempVector.Set(transform.position.x - speed * Time.deltaTime, transform.position.y);
            rigidBody.MovePosition(tempVector);
            if (transform.position.x <= leftBorder) {
                // Clearing canMove first stops later frames from calling RemoveStaticObstacle
                // again for the same obstacle.
                StopMoving();
                Corridor.Instance.RemoveStaticObstacle(transform);
            }
        }
    }

    public void StopMoving() {
        canMove = false;
    }

    public void AllowMoving() {
        canMove = true;
    }

    /// <summary>
    /// number must be a valid index into StartYCoordinates; static obstacles start one unit left of
    /// SpawningX.
    /// </summary>
    public void SetPosition(int number, bool isStatic) {
        if (isStatic)
            transform.localPosition = new Vector2(Corridor.Instance.SpawningX - 1f, StartYCoordinates[number]);
        else
            transform.localPosition = new Vector2(Corridor.Instance.SpawningX, StartYCoordinates[number]);
    }

    public void SetCurrentLineNumber(int number) {
        CurrentLine = number;
    }

    public void SetLineLayer(int layerIndex) {
        spriteRenderer.sortingLayerName = "Line_" + layerIndex;
    }
}
