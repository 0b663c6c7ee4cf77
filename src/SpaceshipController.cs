/*
 * Reads keyboard input each frame and applies it to a Rigidbody2D on each physics step, sharing
 * the direction, rotation input and dash flag between the two. Tapping W, A, S or D twice within
 * DOUBLE_KEY_PRESSED_TIME seconds starts a coroutine that keeps the ship dashing for dashTime
 * seconds. While dashing, the dash velocity replaces normal movement, and rotation is applied
 * either way.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class SpaceshipController : MonoBehaviour
{
    public float moveSpeed = 10;
    public Vector3 rotationSpeed = new Vector3(0, 0, 10);
    public float dashSpeed = 1000;
    public float DOUBLE_KEY_PRESSED_TIME = 0.2f;

    private Rigidbody2D rb;
    private Vector2 dir;
    private float rotationAng;
    private bool dashing;

    public float dashTime;

    /// <summary>
    /// The four entries match the fixed loop count in ProcessDashInputs.
    /// </summary>
    private DashKey[] dashKeys = new DashKey[]
    {
        new DashKey(KeyCode.W),
        new DashKey(KeyCode.A),
        new DashKey(KeyCode.S),
        new DashKey(KeyCode.D),
    };

    public class DashKey
    {
        public KeyCode key;
        public float lastPressedTime;

        public DashKey(KeyCode key)
        {
            this.key = key;
        }
    }

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        ProcessInputs();
    }

    private void FixedUpdate()
    {
        ExecuteInputs();
    }

    void ProcessInputs()
    {
        ProcessMovementInputs();
        ProcessDashInputs();
    }

    void ExecuteInputs()
    {
        if (dashing)
        {
            Dash();
        }
        else
        {
            Move();
        }
        Rotate();
    }

    void ProcessMovementInputs()
    {
        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");
        rotationAng = Input.GetAxisRaw("Rotate");

        Vector2 xDir = x * transform.right;
        Vector2 yDir = y * transform.up;

        // Axes are taken from the ship's own right and up vectors, and normalizing keeps diagonals
        // at unit length, so holding both gives no extra speed.
        dir = (xDir + yDir).normalized;
    }

    void Dash()
    {
        // Velocity scales with the physics step length: with a 0.02 second step and dashSpeed
        // 1000, the speed is 20. With no movement keys held, dir is zero and the dash does not
        // move the ship.
        rb.velocity = new Vector2(dir.x, dir.y) * dashSpeed * Time.fixedDeltaTime;
    }

    void Move()
    {
        rb.velocity = new Vector2(dir.x, dir.y) * moveSpeed;
    }

    void Rotate()
    {
        // With rotationAng 1 and rotationSpeed (0, 0, 10), the ship turns 10 degrees around Z per
        // physics step.
        Quaternion deltaRotation = Quaternion.Euler(rotationAng * rotationSpeed);
        Quaternion rotateto = Quaternion.Euler(new Vector3(0, 0, rb.rotation));
        rb.MoveRotation(rotateto * deltaRotation);
    }

    void ProcessDashInputs()
    {
        // New taps are ignored while a dash runs, so a dash cannot restart itself.
        if(!dashing)
        {
            for (int i = 0; i < 4; i++)
            {
                if (Input.GetKeyDown(dashKeys[i].key))
                {
                    // A second tap of the same key within the window counts; lastPressedTime is
                    // still updated afterwards, so the next check measures from this tap.
                    if (Time.time - dashKeys[i].lastPressedTime <= DOUBLE_KEY_PRESSED_TIME)
                    {
                        StartCoroutine(StartDash());
                    }

                    dashKeys[i].lastPressedTime = Time.time;
                }
            }
        }
    }

    IEnumerator StartDash()
    {
        dashing = true;

        yield return new WaitForSeconds(dashTime);

        dashing = false;
    }
}
