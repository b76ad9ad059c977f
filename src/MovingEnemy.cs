/*
 * Moves the object back and forth along direction at speed units per second, reversing every
 * delayer seconds.
 */
using UnityEngine;

public class MovingEnemy : MonoBehaviour 
{
	public Vector3 direction;
	public float speed;
    public float delayer;

	public bool toLeft = false;

	void Start () 
	{
        InvokeRepeating ("Switch", 0, delayer);
	}

    void Switch()
    {
        if (toLeft)
            toLeft = false;
        else
            toLeft = true;
    }

	void Update () 
	{
		// Translate works in local space here, so direction is relative to the object's own
		// rotation.
		if (toLeft)
			transform.Translate(-direction * speed * Time.deltaTime);
		else
			transform.Translate(direction * speed * Time.deltaTime);
	}
}
