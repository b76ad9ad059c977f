/*
 * Drives one of two players from keyboard input. Update reads that player's own horizontal axis,
 * translates the object by it, and applies an upward Rigidbody force when that player's jump key
 * is pressed. A jump clears canJump here, and PlayerPhysic's ground ray sets it again each frame.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public enum Player
    {
        playerOne,
        playerTwo
    };

    [Header("Dependencies")]
    public AudioEffect effectsSource;

    [Header("Status")]
    public Player player;

    [Header("Base")]
    public float moveSpeed;
    public float jumpForce;


    [Header("Axis")]
    public float horizontal;

    [Header("Components")]
    private Rigidbody rigid;

    [Header("Constraints")]
    public bool freezeAll = false;
    public bool canMove = true;
    public bool canJump = true;

    // Use this for initialization
    void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // freezeAll skips both movement and jumping.
        if (freezeAll) return;

        // While canMove is false, the axis is not read and MovePlayer returns early, so horizontal
        // keeps its last value without being applied.
        if (canMove)
        {
            if (player == Player.playerOne)
                horizontal = Input.GetAxis("PlayerOneHorizontal");
            else
                horizontal = Input.GetAxis("PlayerTwoHorizontal");
        }

        MovePlayer();
        JumpPlayer();
    }

    void MovePlayer()
    {
        if (!canMove) return;
        // Example: horizontal 0.5 and moveSpeed 8 give 4 units per second along local x.
        Vector3 trans = new Vector3(horizontal * moveSpeed, 0, 0);
        transform.Translate(trans * Time.deltaTime);
    }

    void JumpPlayer()
    {
        if (!canJump) return;
        // && binds tighter than ||, so this reads as (Z and playerOne) or (UpArrow and playerTwo).
        // GetKeyDown is true only on the frame the key goes down.
        if (Input.GetKeyDown(KeyCode.Z) && player == Player.playerOne || Input.GetKeyDown(KeyCode.UpArrow) && player == Player.playerTwo)
        {
            canJump = false;
            effectsSource.PlayOneShot(AudioEffect.Names.jumpSound);
            rigid.AddForce(Vector3.up * jumpForce);
        }
    }
}
