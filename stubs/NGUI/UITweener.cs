// Stand-in for NGUI's tweens (UITweener, TweenPosition): a small working tween of the object's local
// position over duration seconds, driven by the frame loop.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	int direction;

	public void PlayForward()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	void Update()
	{
		if (direction == 0)
		{
			return;
		}
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		OnUpdate(factor);
		if (factor == 0 || factor == 1)
		{
			direction = 0;
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}
