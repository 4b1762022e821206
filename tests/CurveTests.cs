/*
 * Builds curves from CurvePoint children in order and checks the positions and directions that
 * Curve gives along its 0 to 1 parameter. It then checks FollowCurve, which moves its transform
 * over a configured time and faces its path, a target, or turns gradually toward a target. The
 * last test covers CutsceneAction starting a follower, an Animation or a tween on its target.
 */
using UnityEngine;
using Xunit;

public class CurveTests : SceneTest
{
	static Curve MakeCurve(params Vector3[] points)
	{
		Curve curve = Add<Curve>("curve");
		foreach (Vector3 p in points)
		{
			CurvePoint point = Add<CurvePoint>("point");
			// The order in which children are added is the order the curve passes through them.
			point.transform.SetParent(curve.transform);
			point.transform.position = p;
		}
		return curve;
	}

	static FollowCurve MakeFollower(Curve curve, float time)
	{
		FollowCurve follow = Add<FollowCurve>("mover");
		follow.curveConfigs = new[] { new CurveConfig { curve = curve, time = time, autoLookDirection = true } };
		return follow;
	}

	[Fact]
	public void CurvePassesThroughEachPointSmoothlyBetween()
	{
		Curve curve = MakeCurve(new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10));
		Assert.True(curve.GetPosition(0) == new Vector3(0, 0, 0));
		// With three points, parameter 0.5 lands exactly on the middle point.
		Assert.True(curve.GetPosition(0.5f) == new Vector3(10, 0, 0));
		Assert.True(curve.GetPosition(1) == new Vector3(10, 0, 10));
		// Past the corner the curve bulges beyond x 10, so it is smooth rather than made of
		// straight segments.
		Assert.True(curve.GetPosition(0.75f).x > 10);
		Assert.True(curve.GetForwardNormal(0, 0.01f).x > 0.99f);
		Assert.True(curve.GetForwardNormal(1, 0.01f).z > 0.99f);
	}

	[Fact]
	public void FollowCurveMovesAlongTheCurveFacingItsTarget()
	{
		Curve curve = MakeCurve(new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 0));
		FollowCurve follow = MakeFollower(curve, 2);
		follow.Play(0);
		// Time is 2, so one second is halfway, which is the middle point (10, 0, 0).
		follow.UpdateCurve(1);
		Assert.True(follow.transform.position == new Vector3(10, 0, 0));
		Assert.True(follow.transform.forward == new Vector3(1, 0, 0));
		// A target at (10, 0, 10) seen from (10, 0, 0) turns the facing to +z instead of along the
		// path.
		follow.curveConfigs[0].lookAtTarget = Add<CutsceneTarget>("target").transform;
		follow.curveConfigs[0].lookAtTarget.position = new Vector3(10, 0, 10);
		follow.Play(0);
		follow.UpdateCurve(1);
		Assert.True(follow.transform.forward == new Vector3(0, 0, 1));
		// With softFocus the follower turns toward the target gradually: one 0.25 s frame leaves
		// it between its old +z facing and the target's +x direction.
		follow.curveConfigs[0].softFocus = true;
		follow.curveConfigs[0].lookAtTarget.position = new Vector3(20, 0, 0);
		follow.Play(0);
		Frames(1, 0.25f);
		follow.UpdateCurve(1);
		Vector3 turned = follow.transform.forward;
		Assert.True(turned.z > 0.5f && turned.x > 0.5f);
		// After Play(1), time reads 2, and updating 5 seconds past the end leaves the follower on
		// the last point.
		follow.Play(1);
		Assert.Equal(2, follow.time);
		follow.UpdateCurve(5);
		Assert.True(follow.transform.position == new Vector3(20, 0, 0));
	}

	[Fact]
	public void CutsceneActionStartsItsTargetsCurveAnimationOrTween()
	{
		Curve curve = MakeCurve(new Vector3(0, 0, 0), new Vector3(10, 0, 0));
		FollowCurve follow = MakeFollower(curve, 1);
		follow.gameObject.SetActive(false);
		// The target starts inactive; Play switches it on, and the curve is measured from
		// startTime 2.
		CutsceneAction action = new CutsceneAction { target = follow.gameObject, startTime = 2, actionType = CutsceneActionType.Curve };
		action.Play();
		Assert.True(action.playing && follow.gameObject.activeSelf);
		// At 2.5, half a second into a one-second curve, the follower is halfway, at (5, 0, 0).
		action.UpdateAction(2.5f);
		Assert.True(follow.transform.position == new Vector3(5, 0, 0));
		// A later UpdateAction at 3.5 leaves the follower where it was.
		action.UpdateAction(3.5f);
		Assert.True(follow.transform.position == new Vector3(5, 0, 0));

		Animation animation = Add<Animation>();
		new CutsceneAction { target = animation.gameObject, actionType = CutsceneActionType.Animation }.Play();
		Assert.True(animation.isPlaying);

		TweenPosition tween = Add<TweenPosition>();
		tween.to = new Vector3(0, 4, 0);
		new CutsceneAction { target = tween.gameObject, actionType = CutsceneActionType.Tween }.Play();
		Frames(5);
		// Five 0.1 s frames take the tween halfway to (0, 4, 0).
		Assert.True(tween.transform.localPosition == new Vector3(0, 2, 0));
	}
}
