/*
 * A one-shot cutscene event. When played, it sends CUTSCENE_EVENT with its messageID to the global
 * Lua sendMsg, then passes the same ID to every CutsceneEventScript on its target.
 */
using UnityEngine;
using LuaFramework;
using System;

[Serializable]
public class CutsceneEvent  {

	public string name = string.Empty;
	public float startTime;	//开始执行时间
	public GameObject target;
	public string messageID = string.Empty;
	[HideInInspector]
	public bool playing = false;

	public void Play()
	{
		playing = true;
		Util.CallMethod ("_G", "sendMsg", new object[]{"CUTSCENE_EVENT", messageID});	
		if (target != null) {
			CutsceneEventScript[] scripts = target.GetComponents<CutsceneEventScript>();
			for (int i = 0; i < scripts.Length; i ++) {
				scripts[i].OnEvent(messageID);
			}
		}
	}
}
