/*
 * Animates a RectTransform's localScale between from and to with Easing.changeVector3, advancing
 * once per frame in Update. start uses either fresh TransitionParams built from the component's
 * own duration, delay and easing, or an entry of transitionParams. It then sets time and
 * direction, and startTransition begins running at once or after the delay via Invoke. At an end,
 * TweenType decides whether to stop, restart or reverse. completeAction fires, and oneTime removes
 * the component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class TransitionParams {
    public float duration = 0.0f;
    public float delay = 0.0f;
    public EaseType easing = EaseType.Linear;
}

public class BaseTween : MonoBehaviour {
    
}

public class TransitionScale : BaseTween {
    
    public Vector3 from;
    public Vector3 to;
    public float delay = 0;
    public float duration = 1.0f;
    public bool runOnStart = true;
    public TweenType type = TweenType.Once;
    public bool oneTime = true;
    
    public UnityEvent completeAction;
    public EaseType easing = EaseType.Linear;
    private bool isRunning_ = false;

    private RectTransform transform_;

    /// <summary>
    /// Elapsed seconds along the run: 0 corresponds to from and duration to to.
    /// </summary>
    private float t_=0;

    public TransitionParams[] transitionParams;
    TransitionParams currentParam_;

    /// <summary>
    /// 1 plays toward to and -1 toward from; it multiplies deltaTime, so t_ falls when reversed.
    /// </summary>
    private int dir_ = 1;

    void Awake() {
        transform_ = GetComponent<RectTransform>();
    }

    void Start() {
        if (runOnStart) {
            currentParam_ = new TransitionParams();
            currentParam_.duration = this.duration;
            currentParam_.delay = this.delay;
            currentParam_.easing = easing;

            
            startTransition();
        }
    }

    void Update () {
        if (!isRunning_) return;
        t_ += Time.deltaTime*dir_;

		transform_.localScale = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);
		// Forward runs end at duration and reverse runs at 0. For example, with duration 1, a 0.3
		// frame from 0.9 overshoots to 1.2, so the next line snaps the scale to the endpoint.
		if ((dir_==1 && t_>=currentParam_.duration) || (dir_==-1 && t_<=0)) {
            transform_.localScale = (dir_==1) ? to : from;
            switch (type) {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    completeAction.RemoveAllListeners();
                break;
                case TweenType.Loop:
                    t_ = (dir_==1) ? 0 : currentParam_.duration;
                    transform_.localScale = (dir_==1) ? from : to;
                    completeAction.Invoke();
                break;
                case TweenType.PingPong:
                    // Pinning t_ to the reached end before flipping dir_ makes the next frame
                    // start back from exactly that point.
                    t_ = ((dir_==1) ? currentParam_.duration : 0);
                    dir_ *= -1;
                    completeAction.Invoke();
                break;
            }
            if(oneTime) {
                Destroy(this);
            }
        }
    }

    void delayStart() {
        isRunning_ = true;
    }

    void startTransition() {
        if (currentParam_.delay <= 0) {
            // A negative delay is clamped to 0, and the animation starts on the next Update.
            currentParam_.delay = 0;
            isRunning_=true;
        } else {
            Invoke("delayStart", currentParam_.delay);
        }
    }

    public void playForward() {
        start();
    }

    public void playReverse() {
        start(false);
    }


    public void start(bool forward = true, int trIndex = -1) {
        // -1, or an index past the array, falls back to the component's own duration, delay and
        // easing.
        if(trIndex == -1 || trIndex >= transitionParams.Length) {
            currentParam_ = new TransitionParams();
            currentParam_.duration = this.duration;
            currentParam_.delay = this.delay;
            currentParam_.easing = easing;
        } else {
            currentParam_ = transitionParams[trIndex];
        }

        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;
        startTransition();
    }

    public void resetPositionToBegin() {
        transform_.localScale = from;
    }

    public void resetPositionToEnd() {
        transform_.localScale = to;
    }

}
