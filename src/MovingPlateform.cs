/*
 * Moves an object at a constant velocity of direction times plateformSpeed each second, using only
 * its x component, only its y component, or all of it, depending on type.
 */
using UnityEngine;

public class MovingPlateform : MonoBehaviour
{

    public enum PlateformType
    {
        horizontalTranslation,
        verticalTranslation,
        freeTranslation
    };

    public PlateformType type;

    [Header("Stats")]
    public float plateformSpeed;
    private Vector3 initialPos;
    public Vector3 direction;
    public Vector3 leftLimit;
    public Vector3 rightLimit;
    public bool movingToLeft;

    [Header("Constraints")]
    public bool canMove = true;
    public bool isFroze = false;
    // Use this for initialization
    void Start()
    {
        initialPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Movement happens only while canMove is true and isFroze is false.
        if (!canMove) return;
        if (isFroze) return;

        // Example: direction (1, 2, 0) and speed 3 give trans (3, 6, 0); a horizontal platform
        // uses only the 3.
        Vector3 trans = direction * plateformSpeed;

        if (type == PlateformType.horizontalTranslation)
        {
            // Translate works in local space by default, so a rotated platform moves along its own
            // axes.
            transform.Translate(new Vector3(trans.x, 0, 0) * Time.deltaTime);
        }
        else if (type == PlateformType.verticalTranslation)
        {
            transform.Translate(new Vector3(0, trans.y, 0) * Time.deltaTime);
        }
        else
        {
            // freeTranslation applies all three components.
            transform.Translate(trans * Time.deltaTime);
        }
    }
}
