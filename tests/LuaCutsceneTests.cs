using System;
using System.Collections.Generic;
using System.IO;
using LuaFramework;
using UnityEngine;
using Xunit;

public class LuaCutsceneTests
{
	// The game's Main.lua for these tests: sendMsg keeps what it hears; run(code, ...) runs a chunk.
	const string MainLua = @"
heard = {}
function sendMsg(...) heard[#heard + 1] = table.concat({...}, ' ') end
function Main() started = true end
function run(code, ...) return load(code)(...) end";

	class Listener : CutsceneEventScript
	{
		public List<string> got = new List<string>();

		public override void OnEvent(string messageID)
		{
			got.Add(messageID + " after " + Lua("return heard[#heard]")[0]);
		}
	}

	static object[] Lua(string code, params object[] args)
	{
		List<object> all = new List<object> { code };
		all.AddRange(args);
		return Util.CallMethod("_G", "run", all.ToArray());
	}

	static string Heard()
	{
		return (string)Lua("return table.concat(heard, '|')")[0];
	}

	static LuaManager StartGame()
	{
		Engine.Reset();
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "Main.lua"), MainLua);
		LuaManager manager = new GameObject("Game").AddComponent<LuaManager>();
		manager.luaFolder = folder;
		Engine.RunFrame(0);
		return manager;
	}

	static Cutscene MakeCutscene(GameObject target, bool sendMsg)
	{
		Cutscene cutscene = new GameObject("Intro").AddComponent<Cutscene>();
		cutscene.totalTime = 1;
		cutscene.playOnStart = true;
		cutscene.playEndDestroy = true;
		cutscene.sendMsg = sendMsg;
		cutscene.scriptName = "intro";
		cutscene.actions = new[] { new CutsceneAction { startTime = 0.3f, target = target } };
		cutscene.events = new[] { new CutsceneEvent { startTime = 0.5f, messageID = "boom", target = target } };
		return cutscene;
	}

	[Fact]
	public void CutscenePlaysItsActionsAndEventsAndTellsLua()
	{
		StartGame();
		Assert.Equal(true, Lua("return started")[0]);
		GameObject target = new GameObject("Target");
		Listener listener = target.AddComponent<Listener>();
		target.SetActive(false);
		Cutscene cutscene = MakeCutscene(target, true);
		Engine.RunFrame(0.1f);
		Assert.Equal("CUTSCENE_START intro", Heard());
		Assert.True(cutscene.GetComponent<BoxCollider>().isTrigger);
		Engine.RunFrame(0.1f);
		Assert.False(target.activeSelf);
		Engine.RunFrame(0.1f);
		Assert.True(target.activeSelf);
		for (int i = 0; i < 10; i++)
		{
			Engine.RunFrame(0.1f);
		}
		Assert.Equal("CUTSCENE_START intro|CUTSCENE_EVENT boom|CUTSCENE_END", Heard());
		Assert.Equal(new[] { "boom after CUTSCENE_EVENT boom" }, listener.got);
		Assert.True(cutscene == null);
		cutscene.Play();
		Assert.Equal(3.0, Lua("return #heard")[0]);
	}

	[Fact]
	public void CutsceneWithoutSendMsgOnlyPassesItsEvents()
	{
		StartGame();
		Cutscene cutscene = MakeCutscene(null, false);
		cutscene.actions = new CutsceneAction[0];
		for (int i = 0; i < 15; i++)
		{
			Engine.RunFrame(0.1f);
		}
		Assert.Equal("CUTSCENE_EVENT boom", Heard());
	}

	[Fact]
	public void LuaDrivesACutscene()
	{
		StartGame();
		Cutscene cutscene = MakeCutscene(null, true);
		Cutscene other = MakeCutscene(null, true);
		object[] r = Lua(@"local c, same, other = ...
			c.totalTime = 2.5; c.playOnStart = false; c.playEndDestroy = false; c.sendMsg = true
			c.colliderTag = 'Enemy'; c.scriptName = 'lua'
			local acts, evs = c.actions, c.events
			evs[2] = evs[1]; c.events = evs; c.actions = {}
			c:Play(); c:Stop()
			local ok, err = pcall(c.Play, c, 1)
			return c.totalTime, c.playOnStart, c.colliderTag, #acts, c == same, c == other, tostring(c), ok, err,
				pcall(function() c.totalTime = 'long' end)", cutscene, cutscene, other);
		Assert.Equal(new object[] { 2.5, false, "Enemy", 1.0, true, false, "Intro (Cutscene)", false }, r[..8]);
		Assert.Contains("takes '2' arguments", (string)r[8]);
		Assert.Equal(false, r[9]);
		Assert.Contains("System.Double expected, got string", (string)r[10]);
		Assert.Equal("lua", cutscene.scriptName);
		Assert.False(cutscene.playEndDestroy);
		Assert.Empty(cutscene.actions);
		Assert.Equal(2, cutscene.events.Length);
		Assert.Same(cutscene.events[0], cutscene.events[1]);
		Assert.Equal("CUTSCENE_START lua|CUTSCENE_END", Heard());
	}

	[Fact]
	public void LuaReadsNotiConst()
	{
		StartGame();
		object[] r = Lua(@"local ok, err = pcall(NotiConst.New, 1)
			return NotiConst.START_UP, NotiConst.DISPATCH_MESSAGE, NotiConst.LOADING_END, tostring(NotiConst.New()), ok, err,
				pcall(function() NotiConst.START_UP = 'x' end)");
		Assert.Equal(new object[] { "StartUp", "DispatchMessage", "LoadingEnd", "NotiConst", false }, r[..5]);
		Assert.Contains("invalid arguments to ctor method: NotiConst.New", (string)r[5]);
		Assert.Equal(false, r[6]);
	}

	[Fact]
	public void CallMethodWithoutStateOrFunctionGivesNull()
	{
		LuaManager manager = StartGame();
		Assert.Null(Util.CallMethod("_G", "nothing"));
		Assert.Null(Util.CallMethod("heard", "nothing"));
		Assert.Throws<LuaInterface.LuaException>(() => Lua("error('bad')"));
		UnityEngine.Object.Destroy(manager.gameObject);
		Engine.RunFrame(0);
		Assert.Null(Util.CallMethod("_G", "run", "return 1"));
	}

	[Fact]
	public void ExamplePrintsTheCutscenesMessagesAsLuaHeardThem()
	{
		Engine.Reset();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Example.Program.Main(new string[0]);
		}
		finally
		{
			Console.SetOut(console);
		}
		string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(new[] { "Lua: Main", "Lua heard: CUTSCENE_START intro", "Lua heard: CUTSCENE_EVENT DOOR_OPEN", "Door got DOOR_OPEN", "Lua heard: CUTSCENE_END" }, lines[..5]);
		Assert.StartsWith("Cutscene over after 32 frames", lines[5]);
	}
}
