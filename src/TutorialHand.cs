/*
 * Shows or hides the sprite a tutorial hand drags. Hiding clears the sprite and sets alpha to
 * zero; showing uses the sprite's native size at full opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHand : MonoBehaviour
{
    public Image _dragObjectImage;

	void Start ()
    {
        RemoveImage();
	}
	
    public void SetImage(Sprite dragSprite)
    {
        _dragObjectImage.sprite = dragSprite;
        _dragObjectImage.SetNativeSize();
        _dragObjectImage.color = new Color(1f, 1f, 1f, 1f);
    }

    public void RemoveImage()
    {
        _dragObjectImage.sprite = null;
        _dragObjectImage.color = new Color(1f, 1f, 1f, 0f);
    }
}
