/*
 * Drives one player's animator from keys alone: F fires the pick-up trigger, holding A or D sets
 * walking, and W fires the jump trigger when allowed. Each frame a downward ray two units long
 * against What_isGroundW decides grounding, which re-enables jumping and clears falling.
 */
using UnityEngine;

public class Player_W : MonoBehaviour
{
    public Animator playerWAnim;
    bool Grounded;
    bool canJump;
    public LayerMask What_isGroundW;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            playerWAnim.SetTrigger("isPickUp");
        }

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
        {
            playerWAnim.SetBool("isWalk", true);
        }
        else
        {
            playerWAnim.SetBool("isWalk", false);
        }

        if (Input.GetKeyDown(KeyCode.W) && Grounded && canJump)
        {

            playerWAnim.SetTrigger("isJump");
            canJump = false;
        }

        // The ray follows the object's own down direction, so it turns with the object.
        if (Physics2D.Raycast(transform.position, -transform.TransformDirection(Vector2.up), 2, What_isGroundW)) // เช็คว่าผู้เล่นแตะพื้น
        {
            Grounded = true;
            canJump = true;


            playerWAnim.SetBool("isFall", false);
        }
        else                                                // ผู้เล่นกำลังโดดอยู่
        {
            Grounded = false;
            // isFall is set only when ground is lost while canJump is still true, meaning no jump
            // cleared it since the last ground contact, such as walking off a ledge.
            if (canJump)
            {
                playerWAnim.SetBool("isFall", true);
            }
        }
    }

}
