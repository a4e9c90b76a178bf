/*
 * Moves the player around planets: each physics step points the global Physics2D.gravity at
 * currentPlanet and turns the sprite to stand on it, Update turns arrow keys into flags, and
 * MovePlayer turns those flags into velocities along the surface. GravitySwitcher, PuzzleDisplay
 * and PuzzleReset swap currentPlanet; StopPlayer and EnablePlayer freeze and restore movement.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [Header("General Settings")]
    public Transform playerCollider;
    public Transform playerSprite;
    public Rigidbody2D rb;
    /// <summary>
    /// Must be set before the first FixedUpdate, since CalculateGravity reads its position every
    /// step.
    /// </summary>
    public Transform currentPlanet;
    public float jumpForce;
    /// <summary>
    /// Walking speed is velocityFactor times the distance to the planet's center, since g is not
    /// normalized: distance 3 and factor 5 give speed 15.
    /// </summary>
    public int velocityFactor = 5;

    /// <summary>
    /// Radians, the direction from the planet's center to the player.
    /// </summary>
    private float angle;

    public float Angle
    {
        get { return angle; }
    }

    private enum EnumCurrentDirection
    {
        None,
        Right,
        Left,
        Up
    };

    [Header("Audio Settings")]
    public AudioClip jumpAudio;
    public AudioClip movementAudio;
    public AudioClip idleAudio;
    public AudioSource playerAudio;

    /// <summary>
    /// Unnormalized vector from the player collider to the planet's center.
    /// </summary>
    private Vector3 g;

    private bool canMoveRight;
    private bool canMoveLeft;
    /// <summary>
    /// One-shot flags set on key release and cleared by MovePlayer after zeroing the velocity.
    /// </summary>
    private bool stopRight;
    private bool stopLeft;

    private bool isWalking;
    private bool isJumping;

    private int dir = 0;

    private bool playerCanMove = true;

    public bool PlayerCanMove
    {
        get { return playerCanMove; }
        set { playerCanMove = value; }
    }

    //Enum internal private values
    private EnumCurrentDirection currentDir = EnumCurrentDirection.None;
    private EnumCurrentDirection previousDir = EnumCurrentDirection.None;

    private void OnGUI()
    {
    }

    void OnDrawGizmos()
    {
    }

    void FixedUpdate()
    {
        //calcula la dirección de la fuerza de gravedad, en base a la posición del player y del planeta actual  
        CalculateGravity();

        if (playerCanMove)
        {
            MovePlayer();
        }
        
    }

    void Update()
    {
        CapturePlayerInput();
    }

    void CapturePlayerInput()
    {
        //Input para Salto
        if (Input.GetKeyDown(KeyCode.UpArrow) && !isJumping)
        {
            // Physics2D.gravity was normalized by CalculateGravity, so the impulse is jumpForce
            // straight away from the planet at any distance.
            rb.AddForce(-Physics2D.gravity * jumpForce, ForceMode2D.Impulse);
            previousDir = currentDir;
            ChangeDir(EnumCurrentDirection.Up);
        }


        // Input para caminar

        if (Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow))
        {
            canMoveRight = true;

            previousDir = currentDir;
            ChangeDir(EnumCurrentDirection.Right);
        }
        else if (Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
        {
            canMoveLeft = true;

            previousDir = currentDir;
            ChangeDir(EnumCurrentDirection.Left);       
        }
        else if (!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
        {
            // A player already idle stays so; the key-up checks below still run.
            if (dir != 0)
                ChangeDir(EnumCurrentDirection.None);
        }

        // Releases are checked after the direction branches, so a release always queues a velocity
        // stop, even when the other key is still held.
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            canMoveRight = false;
            stopRight = true;
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            canMoveLeft = false;
            stopLeft = true;
        }
    }

    void MovePlayer()
    {
        // Example with the planet straight below, g = (0, -3) and factor 5: forceDir = (-15, 0),
        // so right sets velocity (15, 0) and left (-15, 0).
        if (canMoveRight)
        {
            // (g.y, -g.x) is perpendicular to the gravity vector, so walking follows the planet's
            // surface; both parts are scaled by velocityFactor.
            Vector2 forceDir = new Vector2(g.y * velocityFactor, -g.x * velocityFactor);

            // Assigning velocity replaces its whole value, including any fall or jump part along
            // gravity.
            rb.velocity = -forceDir;
        }

        if (canMoveLeft)
        {
            Vector2 forceDir = new Vector2(g.y * velocityFactor, -g.x * velocityFactor);

            rb.velocity = forceDir;
        }

        // Stops run after the moves, so a release zeroes the velocity for that step even if the
        // other direction was just applied.
        if (stopRight)
        {
            stopRight = false;
            rb.velocity = Vector2.zero;
        }

        if (stopLeft)
        {
            stopLeft = false;
            rb.velocity = Vector2.zero;
        }

        // Exact zero speed toward or away from the planet is treated as landed.
        if (Vector2.Dot(rb.velocity, Physics2D.gravity) == 0)
        {
            isJumping = false;
        }
    }

    /// <summary>
    /// Zeroing gravityScale keeps the body from drifting while frozen; FixedUpdate skips MovePlayer
    /// while playerCanMove is false.
    /// </summary>
    public void StopPlayer()
    {
        playerCanMove = false;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0f;
        rb.gravityScale = 0;
    }

    public void EnablePlayer()
    {
        playerCanMove = true;
        // Restores a fixed scale of 5, not the scale set before StopPlayer.
        rb.gravityScale = 5;
    }

    /// <summary>
    /// Sounds restart only on a change of state, walking audio when not already walking and jump
    /// audio when not already jumping, so turning from right to left keeps the clip playing.
    /// </summary>
    void ChangeDir(EnumCurrentDirection _currentDir)
    {
        currentDir = _currentDir;
       
        switch (currentDir)
        {
            case EnumCurrentDirection.None:
                isWalking = false;
                dir = 0;
                break;
            case EnumCurrentDirection.Right:
                if (!isWalking)
                {
                    playerAudio.Stop();
                    playerAudio.clip = movementAudio;
                    playerAudio.Play();
                }
                isWalking = true;
                dir = 1;
                break;
            case EnumCurrentDirection.Left:
                if (!isWalking)
                {
                    playerAudio.Stop();
                    playerAudio.clip = movementAudio;
                    playerAudio.Play();
                }
                isWalking = true;
                dir = -1;
                break;
            case EnumCurrentDirection.Up:
                if (!isJumping)
                {
                    playerAudio.Stop();
                    playerAudio.clip = jumpAudio;
                    playerAudio.Play();
                }
                isJumping = true;
                dir = 2;
                break;
        }
    }

    void CalculateGravity()
    {
        g = currentPlanet.transform.position - playerCollider.transform.position;
        // This is the scene-wide gravity, so every rigidbody using gravity falls toward the
        // current planet; Normalize gives length 1, scaled by each body's gravityScale, and a zero
        // vector stays zero.
        Physics2D.gravity = Vector3.Normalize(g);

        // Rotacion
        Vector3 upDown = -g;
        // Example: player straight above the planet gives upDown = (0, d), angle = π/2, and a
        // sprite rotation of 90 - 90 = 0 degrees.
        angle = Mathf.Atan2(upDown.y, upDown.x);
        // Rotacion solo del sprite
        playerSprite.eulerAngles = Vector3.forward * (angle * Mathf.Rad2Deg - 90);
    }
}
