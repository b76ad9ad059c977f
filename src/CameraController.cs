/*
 * Keeps an orthographic camera centred between two player transforms and, outside menus, reports a
 * loss once either player's renderer stops being visible. Update places the camera each frame,
 * then CheckPlayers tests visibility.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float preferedY;
    public Transform playerOne;
    public Transform playerTwo;

    private Renderer playerOneRenderer;
    private Renderer playerTwoRenderer;

    public bool freezeY = false;
    public int size = 6;
    public bool isMenu = false;
    void Start()
    {

    }

    void Update()
    {
        // Reapplied every frame, so a change to size takes effect on the next frame.
        GetComponent<Camera>().orthographicSize = size;
        if (playerOne == null || playerTwo == null) return;

        // Midpoint of the two players: players at x 2 and x 6 put the camera at x 4.
        float x = (playerOne.position.x + playerTwo.position.x) / 2;
        float y = 0;

        if (!freezeY) y = (playerOne.position.y + playerTwo.position.y) / 2;
        else y = preferedY;

        transform.position = new Vector3(x, y, -10);

        CheckPlayers();
    }

    void CheckPlayers()
    {
        if (!playerOneRenderer) playerOneRenderer = playerOne.GetChild(0).GetComponent<Renderer>();
        if (!playerTwoRenderer) playerTwoRenderer = playerTwo.GetChild(0).GetComponent<Renderer>();

        // Renderer.isVisible is true while any camera renders the object.
        if (!playerOneRenderer.isVisible || !playerTwoRenderer.isVisible)
            if (!isMenu)
            {
                GameController.instance.MakeLoseByOutOfView();
            }
    }
}
