/*
 * Each frame, moves a log right by 0.03 plus the player's speedUp, which is read once at spawn,
 * and destroys the log at x ≥ 4.5.
 */
using UnityEngine;

public class LogController : MonoBehaviour
{
    public float movingSpeed;

    void Start()
    {
        movingSpeed = 0.03f + GameObject.Find("player").GetComponent<PlayerController>().speedUp;
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        LogMove();
    }

    public void LogMove()
    {
        Vector3 position = transform.position;
        // The step is per frame and not scaled by deltaTime, so at 60 fps a step of 0.03 is 1.8
        // units per second.
        position.x += movingSpeed;
        transform.position = position;
        if (transform.position.x >= 4.5)
        {
            Destroy(gameObject);
        }
    }
}
