/*
 * Mirrors LogController but moves the log left by the same spawn-time step and destroys it at x ≤
 * -4.5.
 */
using UnityEngine;

public class LogControllerRight : MonoBehaviour
{
    public float movingSpeed;

    void Start()
    {
        movingSpeed = 0.03f + GameObject.Find("player").GetComponent<PlayerController>().speedUp;
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        LogMoveR();
    }

    public void LogMoveR()
    {
        Vector3 position = transform.position;
        // The step is per frame, so with speedUp 0.001 the log moves 0.031 each frame, about 1.86
        // units per second at 60 fps.
        position.x -= movingSpeed;
        transform.position = position;
        if (transform.position.x <= -4.5)
        {
            Destroy(gameObject);
        }
    }
}
