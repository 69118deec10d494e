using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void LevelSetup ()
	{
		string log = Play.Output (() => Play.Race (3));
		LevelHandler level = LevelHandler.Instance;
		for (int i = 0; i < 24; i++)
			Assert.Equal (i == 2, level.levelsArray [i].gameObject.activeSelf);
		Assert.Equal (120, LevelHandler.thiefCarHealth);
		Assert.Equal (2.5f, LevelHandler.PoliceCar_OnOpponentCollisionImpact);
		Assert.Contains ("Start outdoor:LevelStart:Level3", log);
		Assert.NotNull (GameObject.Find ("iRds_Level2"));
		Assert.Single (Play.Thieves);
		Assert.False (level.map.activeSelf);
	}
}
