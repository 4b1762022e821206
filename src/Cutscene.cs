/*
 * Runs a timed cutscene once it starts, which happens through playOnStart, a collider with
 * colliderTag entering the trigger, or a direct Play call. Each frame it advances a clock, starts
 * each action and event when the clock reaches its startTime, and passes the clock to actions that
 * are already playing. When the clock reaches totalTime, Stop runs. If sendMsg is set, start and
 * end are announced through a global Lua sendMsg call.
 */
using UnityEngine;
using LuaFramework;

[RequireComponent(typeof(BoxCollider))]
public class Cutscene : MonoBehaviour {

	public float totalTime = 0; 	//该幕最长播放时间
	public bool playOnStart = false; //开始时自动播放
	public bool playEndDestroy = false;
	public CutsceneAction[] actions;
	public CutsceneEvent[] events;
	public bool sendMsg = true;
	public string colliderTag = "Player";
	public string scriptName = string.Empty;

	bool playing = false;
	/// <summary>
	/// Stop does not clear this, so a later Play call or trigger entry does nothing after the first
	/// run.
	/// </summary>
	bool isPlay = false;
	float curTime;

	void Start () {
		playing = false;
		isPlay = false;
		if (playOnStart)
		{
			Play ();
		}
		
		var box = GetComponent<BoxCollider>();
		// Forced to a trigger so OnTriggerEnter fires instead of a physical collision.
		box.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!playing)
		{
			return;
		}

		// With totalTime 0 the first update stops at once, before any action starts.
		if (curTime >= totalTime)
		{
			Stop ();
		}
		else
		{
			curTime += Time.deltaTime;
			UpdateCutscene(curTime);
		}
	}

	void UpdateCutscene(float time)
	{
		//动作
		for (int i = 0, max = actions.Length; i < max; i ++)
		{
			CutsceneAction action = actions[i];

			//没播放需要开始播放
			if (!action.playing)
			{
				// An action whose startTime falls between two frames starts on the first frame
				// after it, and its first update comes on the frame after that.
				if (time >= action.startTime)
				{
					action.Play();
				}
			}
			else
			{
				action.UpdateAction(time);
			}
		}

		//事件
		for (int i = 0, max = events.Length; i < max; i ++)
		{
			CutsceneEvent tEvent = events[i];
			// Events fire only once, because their playing flag is never reset.
			if (!tEvent.playing && time >= tEvent.startTime)
			{
				tEvent.Play();
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(colliderTag))
		{
			Play ();
		}
	}

	public void Play()
	{
		if (isPlay)
		{
			return;
		}

		isPlay = true;
		playing = true;
		curTime = 0;
		if (sendMsg) 
		{
			Util.CallMethod("_G", "sendMsg", new object[]{"CUTSCENE_START", scriptName});
		}
	}

	public void Stop()
	{
		playing = false;
		if (sendMsg) 
		{
			Util.CallMethod("_G", "sendMsg", new object[]{"CUTSCENE_END"});	
		}
		if (playEndDestroy)
		{
			Destroy (gameObject);
		}
	}
}
