/*
 * Shows and hides four groups of pre-placed scene objects as the player climbs. Start leaves only
 * the Log1/Log2 pair active. Each frame, Update compares the player's y with six thresholds and
 * calls the four setters, which toggle their objects with SetActive. Every referenced object must
 * be assigned, or the setters throw.
 */
using UnityEngine;

public class LogCopy : MonoBehaviour
{
    public GameObject Player;
    public GameObject WoodCopy1;
    public GameObject WoodCopy2;
    public GameObject Log1;
    public GameObject Log2;
    public GameObject Log3;
    public GameObject Log4;
    public GameObject WoodCopy3;
    public GameObject WoodCopy4;
    public GameObject WoodCopy5;

    // Reference to the PlayerController script
    public PlayerController playerController { get; set; }
    public LogGeneratorRight logGeneratorRight { get; set; }

    public LogGenerator logGenerator { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        WoodSetObjectVisibility(false);
        LogSetObjectVisibility(true);
        WoodSetObjectVisibility2(false);
        LogSetObjectVisibility2(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The player is destroyed at game over.
        if (Player == null)
        {
            // After the player object is gone, the groups keep their last state.
            return;
        }
        // The checks overlap and all of them run every frame, so a later matching check overrides
        // an earlier one. At y = 40, for example, the first wood pair is switched on by the y ≥ 6
        // check and off again by the y ≥ 34 check.
        if (Player.transform.position.y >= 6)
        {
            WoodSetObjectVisibility(true);
        }
        if (Player.transform.position.y >= 14)
        {
            LogSetObjectVisibility(false);

        }
                if (Player.transform.position.y >= 26)
        {
            LogSetObjectVisibility2(true);

        }


        // The resulting bands are: Log1/Log2 below 14, the first wood pair from 6 to 34, Log3/Log4
        // from 26 to 54, and the wood trio from 46 up.
        if (Player.transform.position.y >= 34)
        {
            WoodSetObjectVisibility(false);
        }
        if (Player.transform.position.y >= 46)
        {
            WoodSetObjectVisibility2(true);

        }
        if (Player.transform.position.y >= 54)
        {
            LogSetObjectVisibility2(false);

        }
    }

    public void WoodSetObjectVisibility(bool isVisible)
    {
            WoodCopy1.SetActive(isVisible);
        WoodCopy2.SetActive(isVisible);
    }
    public void LogSetObjectVisibility(bool isVisible)
    {
            Log1.SetActive(isVisible);
        Log2.SetActive(isVisible);
    }
    public void LogSetObjectVisibility2(bool isVisible)
    {
            Log3.SetActive(isVisible);
        Log4.SetActive(isVisible);
    }
    public void WoodSetObjectVisibility2(bool isVisible)
    {
            WoodCopy3.SetActive(isVisible);
        WoodCopy4.SetActive(isVisible);
        WoodCopy5.SetActive(isVisible);
    }
}
