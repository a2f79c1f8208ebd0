/*
 * Draws the timer bar's fill, its seconds text, and a bar color between lowColor and filledColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerView : BaseView<TimerView>
{
  public Image TimerBar;
  public Text TimerText;
  public Color lowColor;
  public Color filledColor;

  private Vector2 colorChangePercent = new Vector2(.3f,.6f);

  public void SetValues(float fillAmount, float text)
  {
    TimerBar.fillAmount = fillAmount;
    TimerText.text = text.ToString();

    // Maps fill 0.3 to 0.6 onto 0 to 1: 0.45 gives the halfway color, and Color.Lerp clamps fills
    // below 0.3 to lowColor and above 0.6 to filledColor.
    float colorInterpolator = (fillAmount-colorChangePercent.x)/(colorChangePercent.y-colorChangePercent.x);
    var color = Color.Lerp(lowColor, filledColor, colorInterpolator);
    TimerBar.color = color;
  }
}
