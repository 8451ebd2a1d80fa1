/*
 * Runs a DOTween motion toward a destination while enabled, picking axis, duration and pattern by
 * tag, and on disable snaps back to the local position captured in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class ToAndFroMotionScript : MonoBehaviour {
    Vector3 gameObjectStartPosition;
    public Transform destinationTransform;
    Tween ToFroTween;

    void Awake() {
        gameObjectStartPosition = gameObject.transform.localPosition;
    }

    private void OnEnable() {
        StartToAndFroMotion();
    }

    void OnDisable() {
        StopToAndFromMotion();
    }

    public void StartToAndFroMotion() {
        // Resets position and kills the old tween first, so repeated starts never stack tweens or
        // begin mid-motion.
        StopToAndFromMotion();
        if (gameObject.CompareTag("Lift")) {
            ToFroTween = transform.DOMoveY(destinationTransform.position.y, DataService.DS.liftAnimationDuration).SetLoops(1000, LoopType.Yoyo);
        } else if (gameObject.CompareTag("Hand")) {
            ToFroTween = transform.DOMoveY(destinationTransform.position.y, DataService.DS.handAnimationDuration).SetLoops(1000, LoopType.Yoyo);
        } else if (gameObject.CompareTag("HandX")) {
            ToFroTween = transform.DOMoveX(destinationTransform.position.x, 1).SetLoops(1000, LoopType.Yoyo);
        } else if (gameObject.CompareTag("TomatoTv")) {
            // A single 60-second local jump of 60 hops with power 200 and no loops, unlike the
            // other branches, which yoyo for 1000 legs.
            ToFroTween = transform.DOLocalJump(destinationTransform.localPosition, 200, 60, 60f);
        } else {
            ToFroTween = transform.DOMoveY(destinationTransform.position.y, 1).SetLoops(1000, LoopType.Yoyo);
        }
    }

    public void StopToAndFromMotion() {
        gameObject.transform.localPosition = gameObjectStartPosition;
        ToFroTween.Kill();
    }
}
