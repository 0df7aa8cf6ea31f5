/*
 * A cone that shows a warning icon while a car is near. When a "Car" trigger enters, the icon
 * rises with a bounce tween, and when the tween finishes Blink loops, scaling the icon between two
 * sizes. When the trigger exits, the icon tweens back down and ResetIcon hides it. A "Car_Coll"
 * collision on a cone that is not yet destroyed kills the tweens and hides the icon. isUp and
 * isBig are shared by the tween callbacks, and they decide whether the rise starts and whether the
 * blink loop continues.
 */
using UnityEngine;
using DG.Tweening;

public class DestructCone : Destructible {
    /// <summary>
    /// Seconds for both the rise and the fall.
    /// </summary>
    const float animMoveTime = 1f;
    /// <summary>
    /// Seconds for each half of a blink.
    /// </summary>
    const float animGrowTime = 0.35f;
    
    Tween tween;

    public Transform warningIcon;
    public Transform iconHolder;

    /// <summary>
    /// A scale of zero keeps the icon invisible until it rises.
    /// </summary>
    Vector3 startScale = Vector3.zero;
    Vector3 endScale;
    Vector3 startPos;
    Vector3 endPos;
    /// <summary>
    /// Set when the rise tween starts. Blink keeps looping only while it is true.
    /// </summary>
    [HideInInspector]
    public bool isUp;
    /// <summary>
    /// Flips on each Blink step to choose the next target scale.
    /// </summary>
    [HideInInspector]
    public bool isBig;
    // Use this for initialization
    public override void Awake () {
        // SetIcon turns local offsets into world positions at this moment. A cone moved after
        // Awake keeps its original icon path.
        base.Awake();
        SetIcon();
    }

    /// <summary>
    /// Checked before the base call, which marks the cone destroyed, so the icon is hidden only on
    /// the first car hit.
    /// </summary>
    public override void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Car_Coll" && !destroyed)
        {
            // Kills every tween on the icon, so a rise or blink still running cannot show the icon
            // again.
            warningIcon.DOKill();
            ResetIcon();
            iconHolder.gameObject.SetActive(false);
            warningIcon.gameObject.SetActive(false);
            warningIcon.DOKill();
        }
        
        base.OnCollisionEnter(coll);
    }

    public override void OnTriggerEnter(Collider coll)
    {
        base.OnTriggerEnter(coll);
        
        if (coll.tag=="Car" && !destroyed)
        {
            // MoveIcon starts a new rise only when isUp is false.
            MoveIcon();
        }
    }

    public override void OnTriggerExit(Collider coll)
    {
        base.OnTriggerExit(coll);
        
        if (coll.tag == "Car" && !destroyed)
        {
            GoDown();
        }
    }

    /// <summary>
    /// Returns the icon to its hidden start state. It is the completion callback of GoDown and is
    /// also called on collision. It clears isUp and isBig, so the next approach raises the icon
    /// again.
    /// </summary>
    void ResetIcon()
    {
        if (warningIcon != null)
        {
            warningIcon.position = startPos;
            iconHolder.gameObject.SetActive(false);
            warningIcon.localScale = Vector3.zero;
            warningIcon.DOKill();
            isBig = false;
            isUp = false;
        }
    }

    /// <summary>
    /// Places the icon at local (0,0.495,0) and then at (0,-0.405,0), reading the world position
    /// each time. This stores the end and start points, and leaves the icon at the start with zero
    /// scale.
    /// </summary>
    void SetIcon()
    {
        if (warningIcon != null)
        {
            endPos = new Vector3(0, 0.495f, 0);
            warningIcon.transform.localPosition = endPos;
            endPos = warningIcon.transform.position;
            startPos = new Vector3(0, -0.405f, 0);
            warningIcon.transform.localPosition = startPos;
            startPos = warningIcon.transform.position;

            warningIcon.localScale = startScale;
            endScale = new Vector3(0.5f, 0.5f, 0.5f);
            iconHolder.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Toggles isUp rather than clearing it. After a rise it becomes false, which ends Blink at its
    /// next step. The icon shrinks to 0 while it falls, then ResetIcon runs.
    /// </summary>
    void GoDown()
    {
        isUp = !isUp;

        tween = warningIcon.transform.DOMove(new Vector3(startPos.x, startPos.y, startPos.z), animMoveTime).SetEase(Ease.OutBounce).OnComplete(ResetIcon).OnStart(() => warningIcon.DOScale(0, animMoveTime));

    }

    void MoveIcon()
    {
        if (warningIcon != null)
        {
            if ((warningIcon != null))
            {
                iconHolder.gameObject.SetActive(true);

                if (!isUp)
                {
                    // OnUpdate aims the holder at the camera using the icon's own height, so the
                    // holder turns only around the vertical axis.
                    tween = warningIcon.transform.DOMove(new Vector3(endPos.x, endPos.y, endPos.z), animMoveTime).SetEase(Ease.OutBounce).OnStart(() => { isUp = true; warningIcon.DOScale(0.2f, animMoveTime); }).OnUpdate(() => { iconHolder.LookAt(new Vector3(Camera.main.transform.position.x, warningIcon.transform.position.y, Camera.main.transform.position.z)); }).OnComplete(Blink);
                }

            }
        }
    }

    /// <summary>
    /// Calls itself from each tween's completion. After the rise, the icon is at 0.2 with isBig
    /// false, so the first step tweens to 0.2 (it holds still for 0.35 s). Then it alternates 0.5,
    /// 0.2, and so on.
    /// </summary>
    void Blink()
    {
        if (isUp)
        {
            if (!isBig)
            {
                warningIcon.DOScale(0.2f, animGrowTime).OnComplete(Blink);
            }
            else
            {
                warningIcon.DOScale(0.5f, animGrowTime).OnComplete(Blink);
            }
            isBig = !isBig;
        }
        
    }
}
