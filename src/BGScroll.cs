/*
 * Moves the background left at 0.125 units per second, scaled by Time.deltaTime, and snaps it back
 * to its start position once x drops below -14.81.
 */
using UnityEngine;

public class BGScroll : MonoBehaviour
{
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        transform.Translate(Vector3.left * .125f * Time.deltaTime);
        if (transform.position.x < -14.81f)
        {
            transform.position = startPosition;
        }

    }
}
