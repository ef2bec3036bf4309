/*
 * Moves a CharacterController from virtual joystick input each frame. On the ground, the stick
 * sets a horizontal move scaled by Speed and optionally turned by RelativeObject's heading, and
 * Jump or a pending OnJump sets JumpSpeed upward. In the air, the stick steers while the vertical
 * speed carries over from the last frame. Gravity is subtracted every frame, and the result also
 * drives the walk and jump animator flags.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ShellCharacterController : ShellGameObject
{
    public ShellVirtualJoystick _ShellVirtualJoystick;
    public GameObject RelativeObject;
    public Animator PlayerAnimator;
    public SoundPlayer CatJumpSoundEffects;





    public float Speed = 6.0f;
    public float JumpSpeed = 8.0f;
    public float Gravity = 20.0f;

    public float InputSensitivityThreshold = 0.005f;

    public bool IsRelativeToObject = true;
    public bool blockControlsFlag;

    private CharacterController characterController;
    private Vector3 moveDirection = Vector3.zero;
    private Vector3 fallingVectorMotion = Vector3.zero;

    /// <summary>
    /// Set by OnJump and cleared at the end of every Update, so a press made while airborne is
    /// dropped.
    /// </summary>
    private bool isJump;

    void Start()
    {
        characterController = GetComponent<CharacterController>();
    }

    public bool IsOnGround()
    {
        return characterController.isGrounded;
    }

    void Update()
    {
        // While blocked, no Move happens at all, so gravity is not applied either.
        if (blockControlsFlag)
        {
            PlayerAnimator.SetBool("isWalk", false);
            PlayerAnimator.SetBool("isJump", false);
            return;
        }

        Vector3 swipeMov = new Vector3(_ShellVirtualJoystick.GetJoyStick().Horizontal, 0, _ShellVirtualJoystick.GetJoyStick().Vertical);

        if (characterController.isGrounded)
        {

            // Below the threshold the stick counts as idle, which also keeps LookRotation from
            // getting a near-zero vector.
            if (Mathf.Abs(swipeMov.magnitude) >= InputSensitivityThreshold)
            {
                if (IsRelativeToObject)
                {
                    // The stick is turned by the object's heading, so up walks where the object faces.
                    moveDirection = Quaternion.Euler(0, RelativeObject.transform.eulerAngles.y, 0) * swipeMov;
                }
                else
                {
                    moveDirection = swipeMov;
                }

                transform.rotation = Quaternion.LookRotation(moveDirection);

                PlayerAnimator.SetBool("isWalk", true);
            }
            else
            {
                moveDirection = swipeMov;
                PlayerAnimator.SetBool("isWalk", false);
            }

            moveDirection *= Speed;

            PlayerAnimator.SetBool("isJump", false);
            if (Input.GetButton("Jump")  || isJump)
            {
                moveDirection.y = JumpSpeed;

                PlayerAnimator.SetBool("isJump", true);
                CatJumpSoundEffects.Play(true);
                
            }
        }
        else
        {
            if (Mathf.Abs(swipeMov.magnitude) >= InputSensitivityThreshold)
            {
                // Airborne steering always uses RelativeObject's heading, whatever
                // IsRelativeToObject says.
                swipeMov = Quaternion.Euler(0, RelativeObject.transform.eulerAngles.y, 0) * swipeMov * Speed;
                transform.rotation = Quaternion.LookRotation(swipeMov);
            }

            swipeMov.y = fallingVectorMotion.y;
            moveDirection = swipeMov;
            
        }

        // With Gravity 20 and a 0.02 s frame, vertical speed drops by 0.4 per frame, so a
        // JumpSpeed of 8 keeps rising for about 0.4 s.
        moveDirection.y -= Gravity * Time.deltaTime;
        fallingVectorMotion.y = moveDirection.y;

        characterController.Move(moveDirection * Time.deltaTime);

        isJump = false;
    }

    public void OnJump()
    {
        if (blockControlsFlag)
            return;

        isJump = true;
    }

    public void KnockbackUpwards()
    {
        characterController.Move(Vector3.up * 0.5f);
    }
}
