/*
 * Wires a button, defaulting to the one on this object, to quit the application when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitGame : MonoBehaviour
{
    public Button button;
    private void Start()
    {
        if (button == null) button = GetComponent<Button>();
        button.onClick.AddListener(() => { Exit(); });
    }
    private void Exit()
    {
        Application.Quit();
    }
}
