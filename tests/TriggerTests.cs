/*
 * A Cutscene's trigger box starts it only for an object tagged Player, and only once. The box
 * centre (0, 0, 5), scaled by 2 from (10, 0, 0), sits at z 10 and spans z 9 to 11 with the default
 * unit size. At z 8.6 the player's unit box reaches 9.1 and overlaps; at z 5 it does not.
 */
using UnityEngine;
using Xunit;

public class TriggerTests
{
	[Fact]
	public void PlayerWalkingIntoTheCutscenesBoxStartsItOnce()
	{
		LuaCutsceneTests.StartGame();
		Cutscene cutscene = new GameObject("Gate").AddComponent<Cutscene>();
		cutscene.actions = new CutsceneAction[0];
		cutscene.events = new CutsceneEvent[0];
		cutscene.totalTime = 0.1f;
		cutscene.scriptName = "gate";
		cutscene.transform.position = new Vector3(10, 0, 0);
		cutscene.transform.localScale = new Vector3(2, 2, 2);
		cutscene.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5);
		BoxCollider enemy = new GameObject("Enemy").AddComponent<BoxCollider>();
		BoxCollider player = new GameObject("Hero").AddComponent<BoxCollider>();
		enemy.gameObject.tag = "Enemy";
		player.gameObject.tag = "Player";
		// Moves the collider to each z in turn, one 0.1 s frame per step, then returns what Lua
		// heard.
		string Walk(BoxCollider who, params float[] path)
		{
			foreach (float z in path)
			{
				who.transform.position = new Vector3(10, 0, z);
				Engine.RunFrame(0.1f);
			}
			return LuaCutsceneTests.Heard();
		}
		Assert.Equal("", Walk(enemy, 10));
		Assert.Equal("", Walk(player, 0, 5));
		Assert.Equal("CUTSCENE_START gate", Walk(player, 8.6f));
		// A second entry after the 0.1 s cutscene has ended sends no second start.
		Assert.Equal("CUTSCENE_START gate|CUTSCENE_END", Walk(player, 8.6f, 20, 10));
	}
}
