/*
 * Turns an object around z by speed degrees every frame; the rate is not scaled by deltaTime, so
 * it depends on frame rate. FREE_MOVE spins without end, and LIMIT_MOVE reverses when z passes
 * max_rotation or drops below min_rotation.
 */
using UnityEngine;

public class rotation_platforme : MonoBehaviour {

    public enum PlateformeType
    {
        FREE_MOVE,
        LIMIT_MOVE
    }
    public PlateformeType type;
    public float max_rotation;
    public float min_rotation;
    public float speed;
    private int move;
	// Use this for initialization
	void Start () {
        move = 1;
	}
	
	// Update is called once per frame
	void Update () {
        if (type == PlateformeType.FREE_MOVE)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + move * speed);
        }
        else
        {
            // eulerAngles.z reads back between 0 and 360, so both limits must lie in that range.
            if (transform.eulerAngles.z > (max_rotation))
            {
                move = -1;
            }
            else if (transform.eulerAngles.z < (min_rotation))
            {
                move = 1;
            }

            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + move * speed);
        }
    }
}
