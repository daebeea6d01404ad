/*
 * Plays a reward animation in which an icon flies from a start point to an end point while a
 * particle burst fires at the start. PlayEffect writes the sprite, label and path into shared
 * fields and starts PointToPoint on a 0.02 second repeat. PointToPoint eases the icon for 1.2
 * seconds, about 60 ticks, then triggers the currency or pill tween and stops itself. Start must
 * run first, since it caches the icon transform that both methods move.
 */
using UnityEngine;

public class UIBlastEffect : MonoBehaviour
{
    #region variable

    const float frameRate = 0.02f;
    const float defaultHeight = 54f;

    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private ParticleSystem bursts;

    [SerializeField]
    private TweenScale rightPillBouncing;

    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 dif;

    private Transform uiClickEffect;

    private string deIconSpriteName = "currency_icon_1";

    private float step;

    private float targetTime = 1.2f;

    #endregion

    #region Monobehaviour Functions

    void Start()
    {
        uiClickEffect = icon.transform;
    }

    #endregion

    #region Function

    /// <summary>
    /// Flies the default currency icon to the in-game click-effect target.
    /// </summary>
    public void PlayEffect(Vector3 startPoint, double increaseAmount = -1, int iconCount = 100)
    {
        PlayEffect(startPoint, InGameUIController.Instance.ClickEffectTargetPoint, deIconSpriteName, iconCount, increaseAmount);
    }

    public void PlayEffect(Vector3 startPoint, Vector3 endPoint, string iconSpriteName, int iconCount, double increaseAmount = -1)
    {
        if (icon.spriteName != iconSpriteName)
        {
            icon.spriteName = iconSpriteName;
            icon.MakePixelPerfect();
            // The ratio is taken before the height changes, which keeps the native aspect; e.g. a
            // native 108 by 80 sprite gives 0.675 and becomes 72 by 54.
            float ratio = defaultHeight / icon.height;
            icon.height = (int)defaultHeight;
            icon.width = (int)(ratio * icon.width);
        }

        startPos = startPoint;
        endPos = endPoint;

        dif = endPos - startPos;

        // The burst fires only for two or more icons and emits at most iconCount - 1 particles, so
        // the default of 100 gives 99.
        if (iconCount - 1 > 0)
        {
            ExplsionEffect(startPoint, iconCount - 1);
            SoundManager.Instance.PlaySound("MeatReward", 0.8f);
        }

        if (increaseAmount > 0)
        {
            UILabel text = uiClickEffect.GetComponentInChildren<UILabel>();
            text.enabled = true;
            text.text = "+" + MathUtil.GetDisplayNumber(increaseAmount, 3, true);
        }
        else
        {
            uiClickEffect.GetComponentInChildren<UILabel>().enabled = false;
        }

        step = 0f;

        uiClickEffect.localPosition = startPoint;
        // Cancelling first keeps a restart mid-flight from stacking a second repeating call.
        CancelInvoke("PointToPoint");
        InvokeRepeating("PointToPoint", frameRate, frameRate);

        icon.enabled = true;
    }

    private void PointToPoint()
    {
        if (step < targetTime)
        {
            // x and y use different curves, exponential and quintic, which bends the path; z
            // becomes 0.
            uiClickEffect.localPosition =
                new Vector3(Equations.EaseInExpo(step, startPos.x, dif.x, targetTime),
                            Equations.EaseInQuint(step, startPos.y, dif.y, targetTime));
            step += frameRate;
            return;
        }

        // The default currency icon bumps the currency display; any other sprite plays the pill
        // sound and bounce.
        if (icon.spriteName == deIconSpriteName)
        {
            UICurrencyDisplay.Instance.CurrencyMeatScale.PlayForward();
        }
        else
        {
            SoundManager.Instance.PlaySound("Rightpill");
            rightPillBouncing.enabled = true;
            rightPillBouncing.PlayForward();
        }

        uiClickEffect.GetComponentInChildren<UILabel>().enabled = false;
        icon.enabled = false;
        CancelInvoke("PointToPoint");
    }

    private void ExplsionEffect(Vector3 position, int maxCount = 100)
    {
        Debug.Log("Explsion");

        bursts.transform.localPosition = position;
        bursts.maxParticles = maxCount;
        bursts.Play();
    }

    #endregion
}
