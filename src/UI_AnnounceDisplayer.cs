/*
 * Holds the text and image slots of one announcement panel; UI_AnnounceProvider fills them after
 * it instantiates the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_AnnounceDisplayer : MonoBehaviour
{

    public List<Sprite> sprites;

    [Header("SYSTEM")]
    public Text title;
    public Text content;
    public Image sprite;

    public void SetTitle(string _title)
    {
        title.text = _title;
    }

    public void SetContent(string _content)
    {
        content.text = _content;
    }

    public void SetSprite(int index)
    {
        // index is a position in sprites; the provider passes SpritesNames values, so the list
        // must be ordered load, error, success.
        sprite.sprite = sprites[index];
    }
}
