/*
 * Reads keyboard input every frame and hands it to CharacterController2D in the physics step.
 * Update samples the horizontal axis scaled by runspeed and latches W as a jump request.
 * FixedUpdate passes the move scaled by the fixed time step and clears the jump so each press is
 * used once.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{

    [Header("Player Setting")]
    [SerializeField] private LayerMask Lavel_Layer;

    [Space(20)]

    public CharacterController2D controller;
    private Rigidbody2D rb;
    public CapsuleCollider2D Capsulecolider2d;

    [Header("Movement Setting")]
    public float runspeed = 40f;

    private float Horizontal_Move = 0f;
    private bool jump = false;
    private bool crouch = false;
    private float MoveX;

    [Space(20)]
    private bool checkDjump;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        // Overwrites any Inspector assignment with this object's own capsule.
        Capsulecolider2d = transform.GetComponent<CapsuleCollider2D>();
    }


    // Update is called once per frame
    void Update()
    {
        MoveX = Input.GetAxisRaw("Horizontal");
        // With a key held the raw axis is 1 or -1, so at runspeed 40 this is 40 or -40.
        Horizontal_Move = MoveX * runspeed;

        if (Input.GetKeyDown(KeyCode.W))
        {
            jump = true;
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            jump = false;
        }
    }

    void FixedUpdate()
    {
        // At a fixed step of 0.02 s, 40 becomes 0.8, which the controller multiplies by 10 for a
        // target speed of 8.
        controller.Move(Horizontal_Move * Time.fixedDeltaTime, crouch, jump);
        jump = false;
    }

    /// <summary>
    /// Casts down from the capsule centre for half its height plus one unit and reports whether any
    /// collider on Lavel_Layer was hit.
    /// </summary>
    private bool IsGrounded()
    {
        float extraHeight = 1f;
        RaycastHit2D raycastHit = Physics2D.Raycast(Capsulecolider2d.bounds.center, Vector2.down, Capsulecolider2d.bounds.extents.y + extraHeight, Lavel_Layer);
        if (raycastHit.collider != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
