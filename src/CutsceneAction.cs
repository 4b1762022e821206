/*
 * Describes one step of a cutscene. When started, it activates its target and plays a FollowCurve
 * path, an Animation or a UITweener, depending on actionType. Only curve actions get time updates
 * afterward.
 */
using UnityEngine;
using System;

[Serializable]
public class CutsceneAction  {

	public string name = string.Empty;
	public float startTime;					//开始执行时间
	public GameObject target;				//作用的对象
	public int actionId;					//动作对象的动作的不同类型
	public CutsceneActionType actionType;	//动作类型
	[HideInInspector]
	public bool playing = false;
	private FollowCurve followCurve;

	public void Play()
	{
		playing = true;
		target.SetActive (true);

		switch (actionType) {
		case CutsceneActionType.Curve:
			// Cached, because UpdateAction needs this component on every later frame.
			followCurve = target.GetComponent<FollowCurve>();
			if (followCurve != null) {
				followCurve.Play(actionId);
			}
			break;
		case CutsceneActionType.Animation:
			Animation animation = target.GetComponent<Animation>();
			if (animation != null) {
				animation.Play();
			}
			break;
		case CutsceneActionType.Tween:
			UITweener uiTween = target.GetComponent<UITweener>();
			if (uiTween != null) {
				uiTween.PlayForward();
			}
			break;
		}
	}

	public void UpdateAction(float time)
	{
		switch (actionType) {
		case CutsceneActionType.Curve:
			// The time passed in is the cutscene clock, so subtracting startTime gives the curve's
			// local time. For example, with startTime 2 and a curve time of 3, updates stop once
			// the clock passes 5.
			if (followCurve != null && startTime + followCurve.time > time) {
				followCurve.UpdateCurve(time - startTime);
			}
			break;
		}
	}
}
