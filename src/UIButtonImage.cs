using UnityEngine;

/// <summary>
/// On press, swaps a sprite named "..._shd" to the same name without "_shd", and back again on
/// release, tinting it and playing a sound.
/// </summary>
public class UIButtonImage : MonoBehaviour
{
    [SerializeField]
    private UISprite relatedSprite;

    private bool changed;

    private Color storedColor;

    private Color pressColor = new Color(200f / 255f, 202f / 255f, 206f / 255f);

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            // 1. Make up relatedSprite, because the original way will just be collapse once but the button is not proceed right.
            // Default value is null, but if you set it to itself, it will generate a reference pointer.
            if (relatedSprite == null)
            {
                relatedSprite = GetComponent<UISprite>();
            }

            // 2. Still can't get sprite, get from parent UIButton
            if (relatedSprite == null)
            {
                UIButton button = GetComponent<UIButton>();

                if (button != null && button.tweenTarget.GetComponent<UISprite>() != null)
                {
                    relatedSprite = button.tweenTarget.GetComponent<UISprite>();

                    // With a UIButton tween target, the button's own pressed color does the tint.
                    // pressColor is set to white so the manual tint below is skipped.
                    button.pressed = pressColor;

                    pressColor = Color.white;
                }
            }

            // 3. The button may be containing the object, so you get it from the children.
            if (relatedSprite == null)
            {
                relatedSprite = GetComponentInChildren<UISprite>();
            }

            // 4. Collapse the sprite image.
            if (relatedSprite != null)
            {
                // Only names ending in "_shd" are swapped. The suffix is 4 characters, so
                // "play_shd" becomes "play".
                if (isPressed && relatedSprite.spriteName.EndsWith("_shd"))
                {
                    relatedSprite.spriteName = relatedSprite.spriteName.Substring(0, relatedSprite.spriteName.Length - 4);

                    if (pressColor != Color.white)
                    {
                        storedColor = relatedSprite.color;
                        relatedSprite.color = pressColor;
                    }

                    changed = true;

                    SoundManager.Instance.PlaySound("ButtonPressed");
                }
                else if (!isPressed && changed)
                {
                    relatedSprite.spriteName = relatedSprite.spriteName + "_shd";

                    if (pressColor != Color.white)
                    {
                        relatedSprite.color = storedColor;
                    }

                    changed = false;
                }
            }
            else
            {
                // Without any sprite found, the component turns itself off, so later presses do
                // nothing.
                enabled = false;
            }
        }
    }
}
