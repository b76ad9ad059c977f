/*
 * Moves an object back and forth along x between initialX minus maxOut and initialX plus maxOut,
 * starting leftwards. toLeft and toRight together hold the direction. At either bound the position
 * snaps to it and the flags swap.
 */
using UnityEngine;

public class PlateformHorizontal : MonoBehaviour {

    public float moveSpeed;
    public float maxOut;
    private float initialX;

    public bool shouldMove = true;
    public bool isFrozen = false;

    public bool toLeft = true;
    public bool toRight = false;

	void Start () {
        initialX = transform.position.x;
    }
	
	void Update ()
    {
        if (!shouldMove) return;

        if (isFrozen) return;

        // currentX is the x after one rightward step, and both branches test it.
        float currentX = transform.position.x + moveSpeed * Time.deltaTime;

        // If both flags are false, neither branch runs and the object stays still.
        if (toLeft)
        {
            if(currentX > initialX - maxOut)
                transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
            else
            {
                // Snapping to the bound stops overshoot from building up. With initialX 0 and
                // maxOut 3, the left bound is -3.
                transform.position = new Vector3(initialX - maxOut, transform.position.y, transform.position.z);
                toLeft = false;
                toRight = true;
            }
        }
        else if(toRight)
        {
            if (currentX < initialX + maxOut)
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
            else
            {
                transform.position = new Vector3(initialX + maxOut, transform.position.y, transform.position.z);
                toLeft = true;
                toRight = false;
            }
        }
    }
}
