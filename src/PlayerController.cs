/*
 * Drives one of two keyboard-controlled 2D characters. Each frame it checks for ground under
 * BottomObject, reads that player's axes and keys, sets horizontal velocity, and handles jump,
 * double jump and dash. When the ConeOfVision component reports a detection, each jump, dash and
 * down dash is passed on to the detected object's PlayerController through Jump, Dash and
 * DownDash, so one player moves the other. A dash raises MovementSpeed and sets isDashing, and the
 * StopDash coroutine restores both after the dash duration. checkAnimator runs last so the
 * animator flags match the frame's final state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public int playerId;

    public float MovementSpeed;
    public float JumpForce;
    public float DashDuration;
    /// <summary>
    /// Replaced in Start by three zeroed slots; VisionCurseCheck reads slot 2.
    /// </summary>
    public int[] CurseElements;

    public bool PlayerOne;
    public bool PlayerTwo;

    Rigidbody2D rb;
    bool isDashing;
    bool isDownDashing;
    bool isSecondJump;
    ConeOfVision detector;
    public bool isControlled;
    public bool isJumping;
    KeyCode jumpKey;
    KeyCode DashKey;
    private float Horizontal;
    private float Vertical;
    SpriteRenderer myImage;
    float originalJumpForce;
    float originalMoveSpeed;
    public GameObject BottomObject;

    private Animator animator;
	// Use this for initialization
	void Start()
    {
        isControlled = false;
        isJumping = false;
        isSecondJump = false;
        isDashing = false;
        isDownDashing = false;
        // Any values set in the Inspector are discarded, so every curse slot starts at 0.
        CurseElements = new int[3];
        rb = GetComponent<Rigidbody2D>();
        detector = GetComponent<ConeOfVision>();
        myImage = GetComponent<SpriteRenderer>();
        // Only PlayerOne is checked: PlayerTwo alone, or neither flag, both give id 2.
        if (PlayerOne)
        {
            playerId = 1;
        }
        else
        {
            playerId = 2;
        }

        // Captured after Inspector values load so ResetJump and resetMoveSpeed can restore them.
        originalJumpForce = JumpForce;
        originalMoveSpeed = MovementSpeed;
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update()
    {
        // Casts straight down with no layer mask; the nearest hit decides whether the character is
        // grounded.
        RaycastHit2D hit = Physics2D.Raycast(BottomObject.transform.position, Vector2.up *-1);
        if (hit.collider != null)
        {
            // 70 * 0.001 gives a landing threshold of 0.07 units.
            if (hit.distance < 70.0f * .001f)//Got to convert to scale
            {
                // Landing clears both jump flags, which allows a new jump and double jump.
                if (isJumping == true)
                {
                    isJumping = false;
                    isSecondJump = false;
                }
                if (isDownDashing == true)
                {
                    // Restores normal gravity after the scale of 20 used by a down dash.
                    rb.gravityScale = 2;
                    isDownDashing = false;
                }

            }
        }




		// Input is frozen during a dash, so Horizontal keeps its value from the dash start, or the
		// value Dash set on a controlled player, and the character keeps moving that way.
		if (isDashing == false)
		{
			if(PlayerOne)
			{
				Horizontal = Input.GetAxis("Horizontal");
				Vertical = Input.GetAxis("Vertical");
				jumpKey = KeyCode.Space;
				DashKey = KeyCode.LeftShift;
			}
            else
            {
				Horizontal = Input.GetAxis("HorizontalTwo");
				Vertical = Input.GetAxis("VerticalTwo");	
				jumpKey = KeyCode.RightShift;
				DashKey = KeyCode.RightAlt;
			}
        }

        //Moving left and right
        // Horizontal speed is set directly each frame, overwriting any sideways velocity from
        // forces.
        rb.velocity = new Vector2(Horizontal * MovementSpeed, rb.velocity.y);
       

        //Jumping & Double jumping
		if (Input.GetKeyDown(jumpKey))
        {
                // The first jump zeroes velocity so jump height does not depend on fall speed. The
                // detected player gets the same force, but its velocity is not cleared.
                if (isJumping == false)
                {
                    rb.velocity = Vector2.zero;
                    rb.angularVelocity = 0;
                    rb.AddForce(Vector3.up * JumpForce);
                    isJumping = true;

                    if (detector != null && detector.isDetected == true)
                    {
                        detector.DetectedObject.GetComponent<PlayerController>().Jump(JumpForce);
                    }

                }
                else
                {
                    // Only one extra jump is allowed in the air, because isSecondJump is reset
                    // only on landing.
                    if(isSecondJump != true)
                    {
                      isSecondJump = true;
                      rb.velocity = Vector2.zero;
                      rb.angularVelocity = 0;
                      rb.AddForce(Vector3.up * JumpForce);
                      isJumping = true;
                        if (detector != null && detector.isDetected == true)
                        {
                            detector.DetectedObject.GetComponent<PlayerController>().Jump(JumpForce);
                        }
                        }


                }
           
        }

        if(Input.GetKeyDown(DashKey) && isDashing ==false)
        {
            // Dashing while holding down also turns on heavy gravity until landing or the fall
            // clamp.
            if(Vertical <0)
            {
                rb.gravityScale = 20;
                isDownDashing = true;

                if (detector != null && detector.isDetected == true)
                {
                    detector.DetectedObject.GetComponent<PlayerController>().DownDash();
                }
            }
            // The speed is saved before tripling: with 5 the dash runs at 15, and StopDash puts
            // back 5. The detected player is handed the tripled value.
            float originalSpeed = MovementSpeed;
            MovementSpeed *= 3;
            isDashing = true;

            if (detector != null && detector.isDetected == true)
            {
                detector.DetectedObject.GetComponent<PlayerController>().Dash(Horizontal, MovementSpeed, DashDuration);
            }

            StartCoroutine(StopDash(DashDuration, originalSpeed));
          
        }

        // Restrict Player Velocity
       if (rb.velocity.y < -80)
        {
            // Caps falling at -80 and resets gravity to 2, which also ends a down dash's heavy
            // gravity early, though isDownDashing stays set until landing.
            rb.velocity = new Vector2(rb.velocity.x, -80);
            rb.gravityScale = 2;
        }


        //Check Which direction player is facing
        
        if (Horizontal >0)
        {
            // Moving right gives a negative scale.x. If the character was facing the other way, it
            // is turning around, so the detection is dropped.
            if(transform.localScale.x > 0 && detector.isDetected == true)
            {
                detector.isDetected = false;
            }

            // Only the sign of scale.x changes; its size is kept.
            float scaleX = Mathf.Abs(transform.localScale.x);
            transform.localScale = new Vector3(-1*scaleX , transform.localScale.y, transform.localScale.z);
        }
        if (Horizontal < 0)
        {
            if (transform.localScale.x < 0 && detector.isDetected == true)
            {
                detector.isDetected = false;
            }
            float scaleX = Mathf.Abs(transform.localScale.x);
            transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);

        }

        checkAnimator();
    }

    /// <summary>
    /// Puts back the speed saved when the dash began and lets input be read again.
    /// </summary>
    IEnumerator StopDash(float waitTime, float OriginalSpeed)
    {
        yield return new WaitForSeconds(waitTime);
        MovementSpeed = OriginalSpeed;
        isDashing = false;
    }

    /// <summary>
    /// Priority is jumping, then dashing, then running; at most one flag is true, and none when
    /// idle.
    /// </summary>
    void checkAnimator()
    {
        if (isJumping)
        {
            animator.SetBool("isJumping", true);
            animator.SetBool("isRunning", false);
            animator.SetBool("isDashing", false);

        }
        else
        {
            if(isDashing)
            {
                animator.SetBool("isJumping", false);
                animator.SetBool("isRunning", false);
                animator.SetBool("isDashing", true);
            }
            else
            {
                if (Horizontal != 0)
                {
                    animator.SetBool("isJumping", false);
                    animator.SetBool("isRunning", true);
                    animator.SetBool("isDashing", false);
                }
                else
                {
                    animator.SetBool("isJumping", false);
                    animator.SetBool("isRunning", false);
                    animator.SetBool("isDashing", false);
                }

            }

        }
    }

    public void SetVelocity(Vector2 velocity)
    {
        rb.velocity = velocity;
    }

    /// <summary>
    /// Adds force only; it does not clear velocity or set isJumping, so the receiver's own jump
    /// state is untouched.
    /// </summary>
    public void Jump(float JumpForce)
    {
        rb.AddForce(Vector2.up * JumpForce);
    }

    /// <summary>
    /// Called on the detected player; it keeps its own speed to restore after dashDuration. A player
    /// already dashing keeps the restore of the dash it is in, as its speed is already boosted.
    /// </summary>
    public void Dash(float DashHorizontal, float DashSpeed,float dashDuration)
    {
        bool wasDashing = isDashing;
        isDashing = true;
        float originalSpeed = MovementSpeed;
        Horizontal = DashHorizontal;
        MovementSpeed = DashSpeed;
        if (wasDashing == false)
        {
            StartCoroutine(StopDash(dashDuration, originalSpeed));
        }
    }

    /// <summary>
    /// Zeroes motion before raising gravity to 20; the receiver's own Update undoes this on landing
    /// or at the fall clamp.
    /// </summary>
    public void DownDash()
    {
        isDownDashing = true;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = 0;
        rb.gravityScale = 20;
    }

    /// <summary>
    /// Green tint marks the possessed state; PossesionOver sets it back to white.
    /// </summary>
    public void possesed()
    {
        myImage.color = Color.green;
    }

    public void PossesionOver()
    {
        myImage.color = Color.white;
    }

    public void ResetJump()
    {
        JumpForce = originalJumpForce;
    }

    public void resetMoveSpeed()
    {
        MovementSpeed = originalMoveSpeed;
    }

}
