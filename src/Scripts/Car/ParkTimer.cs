using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A countdown image shown while the car is parked. StartTimer starts CountDown, which shows each
/// sprite for delay seconds with a tick. After the last sprite it counts the ParkCar achievement,
/// fades and grows the image, deactivates it and calls onComplete. StopTimer cancels the coroutine
/// and tweens and restores the scale, and OnDisable calls it, so hiding the image cancels the
/// count.
/// </summary>
public class ParkTimer : MonoBehaviour {
    public Action onComplete;
    /// <summary>
    /// The last sprite is the completion frame. n sprites give n-1 ticks: with 4 sprites and delay
    /// 1, that is 3 ticks over 3 s. At least one sprite is needed.
    /// </summary>
    public Sprite[] timeSprites;
    public Sprite wrongParking;
    public AudioClip tickSound;
    public AudioClip completeSound;

    public bool isCounting {get; protected set;}

    protected Image image;
    /// <summary>
    /// Restored by StopTimer to undo the 1.5 scale-up at the end of the count.
    /// </summary>
    protected Vector3 oldScale;

    public int count=0;

    public float delay=1;

    /// <summary>
    /// The fade and scale tweens from completion, kept so StopTimer can kill them.
    /// </summary>
    protected Tween[] tweens = new Tween[2];

    protected Coroutine countDownRoutine;

	protected virtual void Awake () {

        oldScale = transform.localScale;
        image = GetComponent<Image>();
	}

    public virtual void StartTimer()
    {
        
        if (!isCounting)
        {
            countDownRoutine = StartCoroutine(CountDown());
            // Restores full alpha, which the previous completion faded to 0.
            image.color = Color.white;
            isCounting = true;
        }
        
    }

    /// <summary>
    /// Stops the count. The wrong-parking sprite stays visible until the next count changes it.
    /// </summary>
    public virtual void WrongParking()
    {
        if (wrongParking != null)
        {
            image.sprite = wrongParking;
        }
        image.color = Color.white;
        StopTimer();
    }

    public virtual void StopTimer()
    {
        isCounting = false;
        count=0;
        transform.localScale = oldScale;
        if (countDownRoutine != null)
        {
            StopCoroutine(countDownRoutine);
            countDownRoutine = null;
        }
        foreach (var t in tweens)
        {
            if (t != null) t.Kill();
        }
    }

    protected virtual void OnDisable()
    {
        StopTimer();
    }

    protected virtual IEnumerator CountDown()
    {
        
        // Shows sprites 0 to n-2, waiting delay seconds after each one before the tick.
        while (count < timeSprites.Length-1)
        {
            image.sprite = timeSprites[count];
            yield return new WaitForSeconds(delay);
			AudioManager.instance.PlayOneShot(tickSound,1);
            count++;
        }
        count=0;
        
        image.sprite = timeSprites[timeSprites.Length-1];

		AchievementsManager.instance.ProgressAchievement (AchievementsManager.AchievementsType.ParkCar, 1);

        tweens[0] = image.DOFade(0, 0.5f);
        // Scales to 1.5 on all axes, then deactivates. OnDisable then calls StopTimer, which
        // restores oldScale.
        tweens[1] = transform.DOScale(1.5f, 0.5f).OnComplete(() => { gameObject.SetActive(false); });
        // Cleared here so a later StartTimer can begin a new count.
        isCounting = false;
		AudioManager.instance.PlayOneShot (completeSound, 1);
        if (onComplete != null)
        {
            onComplete();
        }
        GameHud.instance.SetParkingArrow(false);
        

    }
}
