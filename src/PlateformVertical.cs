using UnityEngine;

public class PlateformVertical : MonoBehaviour
{

    public float moveSpeed;
    public float maxOut;
    private float initialY;

    public bool shouldMove = true;
    public bool isFrozen = false;

    public bool toUp = true;
    public bool toDown;

    void Start()
    {
        initialY = transform.position.y;
    }

    void Update()
    {
        if (!shouldMove) return;

        if (isFrozen) return;

        // currentY is the y after one upward step, and both branches test it.
        float currentY = transform.position.y + moveSpeed * Time.deltaTime;

        if (toUp)
        {
            if (currentY < initialY + maxOut)
                transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
            else
            {
                // With initialY 5 and maxOut 2, the object bounces between 3 and 7.
                transform.position = new Vector3(transform.position.x, initialY + maxOut, transform.position.z);
                toUp = false;
                toDown = true;
            }
        }
        else if (toDown)
        {
            if (currentY > initialY - maxOut)
                transform.Translate(Vector3.down * moveSpeed * Time.deltaTime);
            else
            {
                transform.position = new Vector3(transform.position.x, initialY - maxOut, transform.position.z);
                toUp = true;
                toDown = false;
            }
        }
    }
}
