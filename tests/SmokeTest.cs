using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
	[Fact]
	public void Loads()
	{
		Start("MainMenu");
		Play("wait 1");
		Assert.True(Saw("scene MainMenu"));
	}
}
