/*
 * Moves an object back and forth between its start position and a point max_y away, in one of four
 * directions, pausing wait_time seconds at each end. The sign of speed records the leg: positive
 * heads outward and negative heads back, and each check negates it after the pause. If speed is
 * zero, no branch reverses it and the object never moves. Start records the start coordinates and
 * clears isFrozen, overriding any inspector value.
 */
using UnityEngine;

public class move_wait : MonoBehaviour {

    public enum move_type
    {
        MOVE_UP,
        MOVE_DOWN,
        MOVE_LEFT,
        MOVE_RIGHT,
    }
    public move_type type;
    /// <summary>
    /// Travel distance for all four directions, the horizontal ones included.
    /// </summary>
    public float max_y;
    public float wait_time;
    public float speed;
    private float  start_x;
    private float start_y;
    /// <summary>
    /// Seconds spent at the current end, reset to zero whenever speed flips.
    /// </summary>
    private float wait;
    public bool isFrozen;
	// Use this for initialization
	void Start () {
        start_y = transform.position.y;
        start_x = transform.position.x;
        wait = 0f;
        isFrozen = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (isFrozen) return;
        if (type == move_type.MOVE_UP)
        {
            check_move_up();
        }
        else if (type == move_type.MOVE_DOWN)
        {
            check_move_down();
        }
        else if (type == move_type.MOVE_LEFT)
        {
            check_move_left();
        }
        else if (type == move_type.MOVE_RIGHT)
        {
            check_move_right();
        }
    }

    /// <summary>
    /// The outward leg rises until y passes start_y plus max_y, and the return leg falls until y
    /// drops below start_y. While past an end, the object holds still and wait builds up. Once wait
    /// exceeds wait_time, speed is negated and the next frame moves back into range. Example:
    /// start_y 0, max_y 4, wait_time 1 rises to just over 4, holds about a second, then falls to
    /// just under 0 and holds again.
    /// </summary>
    void check_move_up()
    {
        // The speed sign test keeps a just-reversed object from being caught again while it is
        // still beyond the bound. Bounds are tested on world position while Translate moves along
        // local axes; the two agree only while the object is unrotated.
        if (transform.position.y > start_y + max_y && speed>0)
        {
            if(wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.y < start_y && speed < 0)
        {
           
            if (wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            // With negative speed, this same line moves the object down.
            transform.Translate(0, Time.deltaTime * speed, 0);
        }
    }

    /// <summary>
    /// Mirrors check_move_up: the outward leg goes below start_y minus max_y and the return leg
    /// goes back above start_y.
    /// </summary>
    void check_move_down()
    {
        if (transform.position.y < start_y-max_y && speed > 0)
        {
            if (wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.y > start_y && speed < 0)
        {

            if (wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            // Negated so that positive speed means downward.
            transform.Translate(0, -Time.deltaTime * speed, 0);
        }
    }

    /// <summary>
    /// Same pattern along x: outward leftward past start_x minus max_y, then back past start_x.
    /// </summary>
    void check_move_left()
    {
        if (transform.position.x < start_x - max_y && speed > 0)
        {
            if (wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.x > start_x && speed < 0)
        {

            if (wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            // Negated so that positive speed means leftward.
            transform.Translate(-Time.deltaTime * speed, 0, 0);
        }
    }

    /// <summary>
    /// Same pattern along x: outward rightward past start_x plus max_y, then back below start_x.
    /// </summary>
    void check_move_right()
    {
        if (transform.position.x > start_x + max_y && speed > 0)
        {
            if (wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.x < start_x && speed < 0)
        {

            if (wait > wait_time)
            {
                speed *= -1;
                wait = 0f;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            transform.Translate(Time.deltaTime * speed, 0, 0);
        }
    }
}
