/*
 * Animates the health bottle icon while GameManager reports bottles left, and shows the first
 * sprite otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthBottleAnimation : MonoBehaviour
{
    /// <summary>
    /// Needs at least five sprites, since indexes 0 to 4 are used.
    /// </summary>
    public List<Sprite> BottleAnimationImages;

    private Image image;

    private float delay = 0.6f;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        image = GetComponent<Image>();
        // The bottle count is checked only between cycles. A full cycle of five frames at 0.6
        // seconds each, three seconds in all, finishes before an empty count is shown. Realtime
        // waits keep it moving while Time.timeScale is 0.
        while (true)
        {
            if (GameManager.Manager.HealthBottleCount > 0)
            {
                yield return new WaitForSecondsRealtime(delay);
                image.sprite = BottleAnimationImages[0];

                yield return new WaitForSecondsRealtime(delay);
                image.sprite = BottleAnimationImages[1];

                yield return new WaitForSecondsRealtime(delay);
                image.sprite = BottleAnimationImages[2];

                yield return new WaitForSecondsRealtime(delay);
                image.sprite = BottleAnimationImages[3];

                yield return new WaitForSecondsRealtime(delay);
                image.sprite = BottleAnimationImages[4];
            }
            else
            {
                image.sprite = BottleAnimationImages[0];
                yield return new WaitForSecondsRealtime(delay);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
