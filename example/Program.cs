using System;
using System.IO;
using LuaFramework;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The engine's part: builds a scene in code (the game's first object with LuaManager, a camera that
	/// follows a curve, a door, a cutscene that plays at start) and runs frames until the cutscene ends.
	/// </summary>
	public class Program
	{
		class Door : CutsceneEventScript
		{
			public override void OnEvent(string messageID)
			{
				Debug.Log("Door got " + messageID);
			}
		}

		public static void Main(string[] args)
		{
			GameObject game = new GameObject("Game");
			game.AddComponent<LuaManager>().luaFolder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Lua");

			Curve curve = new GameObject("Curve").AddComponent<Curve>();
			Vector3[] points = { new Vector3(0, 2, 0), new Vector3(5, 2, 5), new Vector3(10, 2, 0) };
			foreach (Vector3 p in points)
			{
				GameObject point = new GameObject("Point");
				point.AddComponent<CurvePoint>();
				point.transform.SetParent(curve.transform);
				point.transform.position = p;
			}

			GameObject camera = new GameObject("Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<FollowCurve>().curveConfigs = new[] { new CurveConfig { curve = curve, time = 2, autoLookDirection = true } };
			GameObject door = new GameObject("Door");
			door.AddComponent<Door>();

			Cutscene cutscene = new GameObject("Intro").AddComponent<Cutscene>();
			cutscene.totalTime = 3;
			cutscene.playOnStart = true;
			cutscene.playEndDestroy = true;
			cutscene.scriptName = "intro";
			cutscene.actions = new[] { new CutsceneAction { name = "fly", target = camera, actionType = CutsceneActionType.Curve } };
			cutscene.events = new[] { new CutsceneEvent { name = "open", startTime = 2.5f, target = door, messageID = "DOOR_OPEN" } };

			int frames = 0;
			while (cutscene)
			{
				Engine.RunFrame(0.1f);
				frames++;
			}
			Debug.Log("Cutscene over after " + frames + " frames; camera at " + camera.transform.position);
		}
	}
}
