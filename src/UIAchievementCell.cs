/*
 * Shows one achievement's icon in a list cell and, when clicked, hands itself to the achievement
 * panel for display.
 */
using UnityEngine;

public class UIAchievementCell : MonoBehaviour
{
    #region variable

    #region Const

    private const string LOCK_SPRITE_NAME = "Achievements_icon_lock";

    #endregion

    [SerializeField]
    private UISprite iconSprite;

    SelfClass.Achievement storedAchievement;

    #endregion

    #region properties

    public SelfClass.Achievement StoredAchievement
    {
        get { return storedAchievement; }
    }

    #endregion

    #region function
    /// <summary>
    /// Set the Cell to the specific achievement content.
    /// </summary>
    public void SetupCell(SelfClass.Achievement ach)
    {
        // Stored first so the panel can read it back through StoredAchievement after a click.
        storedAchievement = ach;

        // Only completed series show their own icon; the rest show the lock sprite, sized to 120
        // by 120 either way.
        if (ach.IsCompleteSeries)
        {
            iconSprite.spriteName = ach.IconName;
        }
        else
        {
            iconSprite.spriteName = LOCK_SPRITE_NAME;
        }

        Utilities.AdjustSpriteSize(iconSprite, 120, 120);
    }

    public void OnClickCell()
    {
        TaskController.Instance.AchievementPanel.SetupDisplayedCell(this);
    }

    #endregion
}
