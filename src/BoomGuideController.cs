/// <summary>
/// The aiming guide as is: onGuideCompleted is raised on each of the player's shots.
/// </summary>
public class BoomGuideController : AimingGuideController
{
}
