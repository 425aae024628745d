using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Rigidbody))]
public class PlayerMove : MonoBehaviour
{
    [SerializeField]
    private float BaseMoveSpeed = 5f;
    [SerializeField]
    private float BaseJumpPower = 5f;
    private Rigidbody rb;
    private Collider col;
    private float movementModifier = 1f;
    private float jumpModifier = 1f;
    private bool paused;
    private bool finished;
    private bool moved;
    private bool canResetSpeed = true;
    private Subscription<PausePlay> subPause;
    private Subscription<ResumePlay> subResume;
    private Subscription<FinishedGame> subFinish;
    private Subscription<ModifyPlayerSpeed> submps;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        col = GetComponent<Collider>();
        paused = false;
        moved = false;
        StartCoroutine(toastWASDDelay());
        subPause = EventBus.Subscribe<PausePlay>(_OnGamePause);
        subResume = EventBus.Subscribe<ResumePlay>(_OnGameResume);
        subFinish = EventBus.Subscribe<FinishedGame>(_OnGameFinish);
        submps = EventBus.Subscribe<ModifyPlayerSpeed>(_OnSpeedChange);
    }

    // Update is called once per frame
    void Update()
    {
        if (paused) { return; }
        Vector3 velocity = rb.velocity;

        // Get keys for movement direction
        bool right = Input.GetKey(KeyCode.D);
        bool left = Input.GetKey(KeyCode.A);
        bool forward = Input.GetKey(KeyCode.W);
        bool backward = Input.GetKey(KeyCode.S);
        bool up = Input.GetKey(KeyCode.Space);
        bool down = Input.GetKey(KeyCode.LeftShift);

        // On the ground, the speed goes back to 1 unless a boost took effect within the last 0.25
        // seconds, or the game has finished.
        if(canResetSpeed && isGrounded() && !finished) { movementModifier = 1; }

        // Create velocity from player controls based on movement direction and modifiers
        Vector3 move = (right ? transform.right * BaseMoveSpeed * movementModifier : Vector3.zero) +
                (left ? transform.right * -BaseMoveSpeed * movementModifier : Vector3.zero) +
                (forward ? transform.forward * BaseMoveSpeed * movementModifier : Vector3.zero) +
                (backward ? transform.forward * -BaseMoveSpeed * movementModifier : Vector3.zero) +
                (up && finished ? transform.up * BaseMoveSpeed * movementModifier : Vector3.zero) +
                (down && finished ? transform.up * -BaseMoveSpeed * movementModifier : Vector3.zero);

        velocity.x = move.x;
        velocity.z = move.z;
        // The vertical speed comes from input only in flying mode after the game ends; otherwise
        // gravity and jumps keep control of it.
        if (finished) { velocity.y = move.y; }

        // Make jump
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded() && !finished)
        {
            velocity.y = BaseJumpPower * jumpModifier;
            EventBus.Publish(new JumpEvent(rb.position));
        }
        // Go back to last checkpoint when below world
        if (rb.position.y < -10.0f)
        {
            EventBus.Publish(new ReturnToCheckpoint());
        }
        else
        {
            // moved becomes true whenever the velocity changes, so gravity or being knocked about
            // can also suppress the WASD hint.
            if (rb.velocity != velocity) { moved = true; }
            rb.velocity = velocity;
        }
    }

    /// <summary>
    /// Casts a sphere slightly narrower than the collider from its centre to just below its base,
    /// which lets it touch ground at the edges but not walls.
    /// </summary>
    private bool isGrounded()
    {
        Ray ray = new Ray(col.bounds.center, Vector3.down);

        float R_SPHERE = col.bounds.extents.x - 0.05f;
        float MAX_DISTANCE = col.bounds.extents.y + 0.05f;
        int layer_mask = ~LayerMask.GetMask("Ignore Raycast");

        // Sphere cast for checking if player is grounded
        if (Physics.SphereCast(ray, R_SPHERE, MAX_DISTANCE, layer_mask))
        {
            return true;
        }

        return false;
    }

    // When game is paused, disable player movement
    private void _OnGamePause(PausePlay p)
    {
        paused = true;
    }

    // When game is resumed, enable player movement
    private void _OnGameResume(ResumePlay r)
    {
        paused = false;
    }

    // When game is finised, enable fly through game
    private void _OnGameFinish(FinishedGame fg)
    {
        finished = true;
        rb.useGravity = false;
        movementModifier = 2;
    }

    // When player collides with a speed boost, change the movement modifier
    private void _OnSpeedChange(ModifyPlayerSpeed mps)
    {
        movementModifier = mps.newModifier;
        // The coroutine starts only when none is running, so a boost that keeps firing does not
        // stack delays.
        if (canResetSpeed) { StartCoroutine(speedModifierDelay()); }
    }

    // Reset paused value to false when the scene is destroyed
    void OnDestroy()
    {
        EventBus.Unsubscribe(subResume);
        EventBus.Unsubscribe(subPause);
        EventBus.Unsubscribe(subFinish);
        EventBus.Unsubscribe(submps);
        paused = false;
    }

    /* speedModifierDelay is primarily used to prevent the player from being pushed off a
     * speedboost into a region that reset their speed modifier to 1 */
    private IEnumerator speedModifierDelay()
    {
        canResetSpeed = false;
        yield return new WaitForSeconds(0.25f);
        canResetSpeed = true;
    }

    /// <summary>
    /// The hint waits for the W key before it closes, and appears only if nothing changed the
    /// velocity in the first 10 seconds.
    /// </summary>
    private IEnumerator toastWASDDelay()
    {
        yield return new WaitForSeconds(10.0f);

        if (!moved)
        {
            EventBus.Publish(new ToastRequest("Use WASD to move", new Color32(0, 127, 255, 255), true, KeyCode.W));
        }
    }
}
