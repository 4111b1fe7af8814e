using StandIn;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void J4_ModeChoiceLoadsLevelMapOrGame ()
	{
		Start ();
		Do ("LevelMode_Click");
		Wait (0.1f);
		Assert.Equal ("Level", Engine.SceneName);
		Assert.Equal (0, Pref ("ModeSelect"));

		Start ();
		Do ("EndlessMode_Click");
		Wait (0.1f);
		Assert.Equal ("Game", Engine.SceneName);
		Assert.Equal (1, Pref ("ModeSelect"));
	}
}
