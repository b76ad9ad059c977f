using UnityEngine;

/// <summary>
/// Moves along direction scaled by plateformSpeed, in local space.
/// </summary>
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
        // Movement happens only while canMove and isFroze are both true.
        if (!canMove) return;
        if (!isFroze) return;

        Vector3 trans = direction * plateformSpeed;

        // This step is added to the type-specific step below. A free platform with direction
        // (1,0,0) and speed 2 therefore moves 4 units per second.
        transform.Translate(trans * Time.deltaTime);

        if (type == PlateformType.horizontalTranslation)
        {
            transform.Translate(new Vector3(trans.x, 0, 0) * Time.deltaTime);
        }
        else if (type == PlateformType.verticalTranslation)
        {
            transform.Translate(new Vector3(trans.y, 0, 0) * Time.deltaTime);
        }
        else
        {
            transform.Translate(trans * Time.deltaTime);
        }
    }
}
