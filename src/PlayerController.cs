/*
 * Runs the player's fixed-height hop, the landing cooldown, riding on logs and the end-of-game
 * check. A tap or Space moves the player jumpDistance up. The next jump is allowed only after the
 * player has landed and the cooldown has run out. Landing on a Wood-layer trigger parents the
 * player to that log, adds a point and raises speedUp, which log movers read when they spawn.
 * Every eighth jump sets both static flags that the log generators consume to move their rows up.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed;
    public float jumpDistance;
    public float jumpSpeed;
    public float jumpWaitTime;
    private Vector2 targetPos;
    private Rigidbody2D rigidBody;
    private Animator animator;
    private bool isJumping;
    private bool canJump;
    private bool isOnWood;
    private float jumpCD;
    public GameObject gameOverText;
    public float speedUp;
    private int jumpCount;
    public static bool isPlus;
    public static bool isPlus2;
    public LogGeneratorRight logGeneratorRight { get; set; }
    public LogGenerator logGenerator { get; set; }

    private void Awake()
    {
        // timeScale is reset here because GameOver sets it to 0 and loading a scene does not
        // restore it. isOnWood starts true so the frames before the first trigger do not end the
        // game.
        Time.timeScale = 1;
        isOnWood = true;
        isJumping = false;
        canJump = true;
        // The cooldown starts full because Check only allows a jump while jumpCD equals
        // jumpWaitTime.
        jumpCD = jumpWaitTime;

        rigidBody = GetComponent<Rigidbody2D>();
       animator = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        Check();
        Jump();
    }

    private void Move()
    {
        if (!isJumping)
        {
            float x = Input.GetAxis("Horizontal");
            rigidBody.velocity = new Vector2(x * moveSpeed, rigidBody.velocity.y);
        }
    }

    private void Check()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            // Example: with jumpCount at 7, this jump makes it 8, sets both flags and resets the
            // count.
            if (canJump && jumpCD == jumpWaitTime)
            {
                targetPos = transform.position + Vector3.up * jumpDistance;
                isJumping = true;
                canJump = false;
                jumpCount += 1;

                if (jumpCount == 8)
                {
                    isPlus = true;
                    isPlus2 = true;
                    jumpCount = 0;
                }

            }
        }

        // The game also ends once the player is 3.3 units or more from x = 0 on either side, for
        // example when a log carries it there.
        if(Mathf.Abs(gameObject.transform.position.x) >= 3.3f)
        {
            GameOver();
        }

        // isOnWood only matters while the player is landed, so crossing gaps between logs mid-jump
        // is allowed.
        if (!isJumping && !isOnWood) //the player is not standing on the wood
        {
            GameOver();
        }
    }

    public void Jump()
    {
        // This block runs from takeoff until the cooldown ends, because canJump stays false for
        // that whole time.
        if (!canJump)
        {
            if (isJumping)
            {
                animator.SetBool("Jump", true);
                rigidBody.velocity = new Vector2(0, rigidBody.velocity.y); // Stop horizontal movement during jump
                // The player moves toward the fixed world target by at most jumpSpeed × deltaTime
                // per frame. A straight hop of 2 units at jumpSpeed 8 therefore takes 0.25
                // seconds.
                transform.position = Vector2.MoveTowards(transform.position, targetPos, jumpSpeed * Time.deltaTime);
            }
            else
            {
                animator.SetBool("Jump", false);
            }

            // Only the vertical gap is tested. Once it is within 0.001, the hop ends and the
            // cooldown drops by deltaTime each frame until it reaches zero or below; then jumping
            // is re-enabled with a full cooldown.
            if (targetPos.y - transform.position.y < 0.001f) //if the distance is really small
            {
                isJumping = false;
                if (jumpCD > 0)
                {
                    jumpCD -= Time.deltaTime;
                }
                else
                {
                    canJump = true;
                    jumpCD = jumpWaitTime;
                }
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Wood"))
        {
            // Each landing adds 0.0005 to speedUp, so after 10 landings new logs move 0.035 per
            // frame instead of 0.03.
            ScoreText.score += 1;
            isOnWood = true;
            gameObject.transform.parent = other.transform; //make the wood a parent of the character
            speedUp += 0.0005f;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Wood"))
        {
            // isOnWood is set again on every step of overlap with any wood, so it returns to true
            // if it was cleared while another log is still being touched.
            isOnWood = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Only leaving the log that carries the player clears the parent.
        if (other.transform == gameObject.transform.parent)
        {
            isOnWood = false;
            gameObject.transform.parent = null;
        }
    }

    private void GameOver()
    {
        // Stopping time freezes everything scaled by deltaTime. Destroying the player turns it
        // null for code that checks it, such as LogCopy. The main camera's PostProcessVolume is
        // then switched on.
        Time.timeScale = 0;
        gameOverText.SetActive(true);
        Destroy(gameObject);
        Camera.main.gameObject.GetComponent<PostProcessVolume>().enabled = true;
    }
}
