/// <summary>
/// Which limb of an ooblet's rig a retargeted joint is. Rigs store it by number, so new values go at the end.
/// </summary>
public enum RetargetTag
{
	body,
	leftArm,
	rightArm,
	leftLeg,
	rightLeg,
	leftLowerLeg,
	rightLowerLeg,
	leftFoot,
	rightFoot,
	leftBackLeg,
	rightBackLeg,
}
