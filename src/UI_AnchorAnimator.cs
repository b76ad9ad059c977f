/*
 * Eases a UI element's anchored position toward initialPos plus destination, where destination is
 * an offset from the position held when MoveBy is called. Update uses unscaled time, so movement
 * continues while Time.timeScale is 0. Movement stops once the position's length is within 0.01 of
 * the target's length.
 */
using UnityEngine;

public class UI_AnchorAnimator : MonoBehaviour
{
    public bool useLerp;
    public RectTransform rect;
    public bool isPerformingMovement;
    public Vector2 initialPos;
    public Vector2 destination;
    public float travelTime;
    public bool travelAtStart = false;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    private void Start()
    {
        if (travelAtStart) MoveBy(2, destination);
    }


    /// <summary>
    /// travelTime works as a rate: each frame covers unscaledDeltaTime times travelTime of the
    /// remaining gap. Example: travelTime 5 at 60 fps closes about 8% of the gap per frame.
    /// </summary>
    public void MoveBy(float _travelTime, Vector2 _destination)
    {
        travelTime = _travelTime;
        destination = _destination;
        initialPos = rect.anchoredPosition;
        isPerformingMovement = true;
    }

    void Update()
    {
        if (isPerformingMovement)
        {
            // Movement is applied only while useLerp is false.
            if (!useLerp)
            {
                rect.anchoredPosition = Vector2.LerpUnclamped(rect.anchoredPosition, initialPos + destination, Time.unscaledDeltaTime * travelTime);
            }

            // Only lengths are compared, so any position at the target's distance from the origin
            // ends the movement.
            if (rect.anchoredPosition.magnitude > (initialPos + destination).magnitude - 0.01f)
                if(rect.anchoredPosition.magnitude < (initialPos + destination).magnitude + 0.01f)
                    isPerformingMovement = false;
        }
    }

    public void SetPos(Vector2 pos)
    {
        // The RectTransform is looked up here when rect is still unset.
        if (rect == null) rect = GetComponent<RectTransform>();
        rect.anchoredPosition = pos;
    }
}
