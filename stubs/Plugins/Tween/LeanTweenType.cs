// Stand-in for the LeanTween tweening plug-in's LeanTweenType: the easing curves the game picks.
public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeInOutSine,
    easeInOutExpo,
    easeInBack,
    easeOutBack,
    easeOutElastic,
    easeSpring,
}
