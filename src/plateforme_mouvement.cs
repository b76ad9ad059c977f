/*
 * Moves an object left and right along local x, counting elapsed time in x rather than reading its
 * position. x adds seconds of rightward travel and subtracts seconds of leftward travel, and the
 * direction flips when x exceeds max_x or drops below min_x. Example: min_x 0, max_x 2 and speed 3
 * cover about 6 units each way.
 */
using UnityEngine;

public class plateforme_mouvement : MonoBehaviour {

    public int min_x;
    public int max_x;
    private int move;
    private double x;
    public float speed;
	// Use this for initialization
	void Start () {
        move = 1;
        x = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (x > max_x)
        {
            move = -1;
        }
        else if (x < min_x)
        {
            move = 1;
        }

        if (move == 1)
        {
            transform.Translate(Time.deltaTime * speed, 0, 0);
            x += Time.deltaTime;
        }
        else
        {
            transform.Translate(-Time.deltaTime * speed, 0, 0);
            x -= Time.deltaTime;
        }
	}
}
