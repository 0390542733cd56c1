using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Best fit.
/// </summary>
public class BestFit : MonoBehaviour, UpdateReceiver
{
    /// The desired size of our text.
    /// <summary>
    /// The text component.
    /// </summary>
    private Text textComponent;

    /// The original string.
    /// <summary>
    /// The original string.
    /// </summary>
    private string originalStr;

    /// <summary>
    /// The size of the desired font.
    /// </summary>
    private int desiredFontSize;

    /// <summary>
    /// The original rectangle.
    /// </summary>
    private Rect originalRect;

    /// <summary>
    /// The rect transform.
    /// </summary>
    private RectTransform rectTransform;

    /// <summary>
    /// Raises the update event.
    /// </summary>
    public void OnUpdate()
    {
        if (textComponent != null)
        {
            // Polled every update: a changed text or rect triggers a refit.
            if (textComponent.text != originalStr)
            {
                originalStr = textComponent.text;
                GetBestFit();
            }
        }

        if (transform != null)
        {
            if (originalRect != rectTransform.rect)
            {
                originalRect = rectTransform.rect;
                GetBestFit();
            }
        }
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    private void Reset()
    {
        //this is going to solve some problems when you forget
        Text textComponent = GetComponent<Text>();
        // Reset runs when the component is added or reset in the editor. It turns off Unity's own
        // best fit and switches to width overflow so that only this script sizes the text.
        if (textComponent != null)
        {
            //the least efficient, most overhead intensive. People like easy.
            textComponent.resizeTextForBestFit = false;

            //this is the more efficient way to go. I am happy to see I can have nice things.
            textComponent.horizontalOverflow = HorizontalWrapMode.Overflow;
        }
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable()
    {
        textComponent = GetComponent<Text>();
        if (textComponent != null)
        {
            originalStr = textComponent.text;

            // Captured only once, so re-enabling after a shrink keeps the original size as the
            // maximum.
            if (desiredFontSize == 0)
            {
                desiredFontSize = textComponent.fontSize;
            }
        }

        rectTransform = transform as RectTransform;
        
        if (transform != null)
        {
            originalRect = rectTransform.rect;
        }

        GetBestFit();
        GlobalState.UpdateService.Updates.Add(this);
    }

    private void OnDisable()
    {
        GlobalState.UpdateService.Updates.Remove(this);
    }

    private void GetBestFit()
    {
        if (CanUseBestFit())
        {
            // Steps down one point at a time from the desired size. With a desired size of 40 and
            // a fit at 32, this takes 9 steps. If nothing fits, the size ends at 1.
            for (int i = desiredFontSize; i > 0; i--)
            {
                textComponent.fontSize = i;
                // Width is measured when horizontal overflow is allowed; otherwise height is
                // measured when vertical text truncates.
                if (textComponent.horizontalOverflow == HorizontalWrapMode.Overflow)
                {
                    if (textComponent.preferredWidth <= rectTransform.rect.width)
                    {
                        break;
                    }
                }
                else if (textComponent.verticalOverflow == VerticalWrapMode.Truncate)
                {
                    if (textComponent.preferredHeight <= rectTransform.rect.height)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Determines if we've got all of the necessary components for BestFit() to work.
    /// </summary>
    /// <returns><c>true</c> if this instance can use best fit; otherwise, <c>false</c>.</returns>
    private bool CanUseBestFit()
    {
        // Needs both components and at least one constrained axis; wrap plus vertical overflow has
        // nothing to measure against.
        return rectTransform != null && textComponent != null && (textComponent.horizontalOverflow != HorizontalWrapMode.Wrap || textComponent.verticalOverflow != VerticalWrapMode.Overflow);
    }
}
