using UnityEngine;

public class LogControllerRight : MonoBehaviour
{
    public float movingSpeed;

    void Start()
    {
        // Same spawn-time speed capture as LogController, mirrored for leftward logs.
        movingSpeed = 0.03f + GameObject.Find("player").GetComponent<PlayerController>().speedUp;
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        LogMoveR();
    }

    public void LogMoveR()
    {
        Transform transform1 = this.transform;
        Vector3 position = transform1.position;
        position.x -= movingSpeed;
        transform1.position = position;
        // Leftward logs are destroyed once they pass x -4.5.
        if (transform1.position.x <= -4.5)
        {
            Destroy(gameObject);
        }
    }
}
