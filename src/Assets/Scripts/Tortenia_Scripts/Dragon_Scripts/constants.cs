/*
 * Groups compile-time axis thresholds, tag names, Animator parameter names and input axis names.
 * The strings match literals used in DragonController and DragonAnimationController, such as glide
 * mapping to the fly-glide parameter and LiftAxis to the Lift axis, so renaming one side means
 * renaming the other.
 */
using UnityEngine;

public class constants : MonoBehaviour 
{
    public const float upperAxisValue = 0.8f;
    public const float lowerAxisValue = -0.8f;
    public const float rightAxisValue = 1f;
    public const float leftAxisValue = -1f;

    public class Tags
    {
        public const string enemytag = "enemy";
        public const string groundtag = "ground";
    }

    public class DragonAnimation
    {
        public const string fly = "fly";
        public const string idle = "idle";
        public const string glide = "fly-glide";
        public const string landing = "landing";
        public const string takeoff = "takeoff";
        public const string walk = "walk";
    }

    public class ControllAxis
    {
        public const string VerticalAxis = "Vertical";
        public const string HorizontalAxis = "Horizontal";
        public const string LiftAxis = "Lift";
    }
}
