using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One floor tile of the corridor. Corridor moves it left and wraps it to the right end; while a
/// door of the tile is on screen, it is offered to Corridor as a spawning point for crutch walkers.
/// </summary>
public class ScrollingElement : MonoBehaviour
{
    public Transform[] SpawningPoints;
    public GameObject[] Patients;

    private Rigidbody2D rigidBody;
    private List<Transform> shownPoints = new List<Transform>();
    private Vector2 tempVector;

    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    public Rigidbody2D GetCashedRigidbody()
    {
        return rigidBody;
    }

    /// <summary>
    /// Moves the tile left by speed per second. A door point is added when it comes on screen and
    /// removed when it leaves (removing a point Corridor already took does nothing).
    /// </summary>
    public void Moving(float speed)
    {
        tempVector.Set(transform.position.x - speed * Time.deltaTime, transform.position.y);
        transform.position = tempVector;

        var halfWidth = Camera.main.orthographicSize * Camera.main.aspect;

        foreach (var point in SpawningPoints)
        {
            var isOnScreen = Mathf.Abs(point.position.x - Camera.main.transform.position.x) < halfWidth;

            if (isOnScreen && !shownPoints.Contains(point))
            {
                shownPoints.Add(point);
                Corridor.Instance.AddSpawningPoint(point);
            }
            else if (!isOnScreen && shownPoints.Remove(point))
            {
                Corridor.Instance.RemoveSpawningPoint(point);
            }
        }
    }

    /// <summary>
    /// Called when the tile wraps to the right end: seats a new random set of waiting patients.
    /// </summary>
    public void PatientSet()
    {
        foreach (var patient in Patients)
        {
            patient.SetActive(Random.Range(0, 2) == 0);
        }
    }
}
