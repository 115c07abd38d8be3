// The corridor runner's jobs, each through the example's Corridor scene. The hero walks at x -4, lane 1 at y -3; a
// swipe of two units up or down changes the lane; the first door reaches the hero's x at 0.4 s, the next at 4.4 s.
using UnityEngine;
using Xunit;

public class CorridorTests : GameTest
{
	/// <summary>
	/// Each swipe starts at the hero's x and spans the two units that change a lane.
	/// </summary>
	const string Up = "drag -4,-3 -4,-1", Down = "drag -4,-1 -4,-3";
	static Corridor C => Corridor.Instance;
	static PeppasControllerCorridor Hero => PeppasControllerCorridor.Instance;

	[Fact]
	public void TheRunEndsInTheLift()
	{
		Start("Corridor");
		Play("wait 10");
		// At 10 s the bar is three quarters full and the head indicator is at x -150.
		Assert.Equal(0.75f, C.ProgressBar.fillAmount, 2);
		Assert.Equal(-150, C.HeadIndicator.position.x, 0);
		// At 28 s the hero has won and walks to the lift. Its doors open, close 3 s later and play
		// their sound twice.
		Play("wait 18");
		Assert.True(Saw("win") && Hero.IsGoingToLift);
		Assert.InRange(C.ScrollingElements[3].transform.position.x, 2.6f, 2.7f);
		Assert.True(C.LiftAnimatorLeft.GetBool("IsOpened"));
		Play("wait 3");
		Assert.False(C.LiftAnimatorLeft.GetBool("IsOpened"));
		Assert.Equal(2, Count("play Лифт открылся2"));
		Assert.True(Saw("scene Lift"));
	}

	[Fact]
	public void SwipesMoveTheHeroOneLaneWithinThree()
	{
		Start("Corridor");
		// From lane 1, two Ups reach lane 3, a third is ignored, and Down brings the hero back to
		// lane 2. Only the three moves made play a sound.
		Play($"wait 1\n{Up}\n{Up}\n{Up}\n{Down}");
		Assert.Equal(2, Hero.CurrentLine);
		// Lane 2 puts the hero at y -1.8 on sorting layer Line_2.
		Assert.Equal(-1.8f, Hero.transform.position.y, 2);
		Assert.Equal("Line_2", Hero.SpritesToReorder[0].sortingLayerName);
		Assert.Equal(3, Count("play UpDownPepa"));
	}

	[Fact]
	public void ACrutchUserStepsOutOfADoorAndWalksBackIntoThePool()
	{
		Start("Corridor");
		Random.InitState(59); // a crutch user for lane 1 at 10 s
		Play("wait 10.5");
		// Crutch4 comes from the obstacle pool and leaves through the first tile's door.
		var crutch = GameObject.Find("Crutch4").GetComponent<Obstacle>();
		var door = GameObject.Find("Tile0/Door").GetComponent<Animator>();
		Assert.True(Saw("play Koza otk dver") && door.GetBool("IsOpened"));
		Play("wait 2");
		// At 12.5 s it is in lane 2, at 14.5 s it is back in lane 1 with the door shut, and by
		// 16.5 s it is deactivated.
		Assert.Equal(2, crutch.CurrentLine);
		Play("wait 2");
		Assert.Equal(1, crutch.CurrentLine);
		Assert.False(door.GetBool("IsOpened"));
		Play("wait 2");
		Assert.False(crutch.gameObject.activeSelf);
	}

	[Fact]
	public void TwoPatientsMeetingInALanePart()
	{
		Start("Corridor");
		// Two pool patients are placed 0.3 units apart in lane 1 and switched on.
		Obstacle a = C.ObstaclesContainer.GetChild(0).GetComponent<Obstacle>(), b = C.ObstaclesContainer.GetChild(1).GetComponent<Obstacle>();
		a.transform.position = new Vector2(5, -3);
		b.transform.position = new Vector2(5.3f, -3);
		a.SetCurrentLineNumber(1);
		b.SetCurrentLineNumber(1);
		a.gameObject.SetActive(true);
		b.gameObject.SetActive(true);
		// The XOR is true when they face opposite ways; a tenth of a second later it must have
		// flipped, so one of them turned.
		bool apart = a.isFacingRight ^ b.isFacingRight;
		Play("wait 0.1");
		Assert.NotEqual(apart, a.isFacingRight ^ b.isFacingRight);
	}

	[Fact]
	public void RunningIntoAPatientStartsAChat()
	{
		Start("Corridor");
		Random.InitState(80); // a hit at 10.3 s, then a patient in the hero's lane at 14.1 s
		Play("wait 14.8");
		// The chat plays hp-7 and zooms the camera to 3 at the camera position kept for the hero's
		// lane.
		Assert.True(Saw("play hp-7") && C.IsBuzy);
		Assert.Equal(3, Camera.main.orthographicSize);
		Assert.Equal(C.CamPositions[Hero.CurrentLine], Camera.main.transform.position);
		Play("wait 3");
		Assert.Equal(5, Camera.main.orthographicSize);
		// After the chat the view is back to 5 and the fifth heart's x scale reads 0.98.
		Assert.Equal(0.98f, C.Health[4].transform.localScale.x, 2);
		Assert.False(C.IsBuzy || Hero.IsHearing);
	}

	[Fact]
	public void ADoorInTheHerosLaneHitsHim()
	{
		Start("Corridor");
		// Two Ups put the hero in lane 3 as the first door arrives at 0.4 s; either hit sound may
		// play.
		Play($"{Up}\n{Up}\nwait 0.2");
		Assert.True(Saw("play Удар с птичками") || Saw("play Удар со звездочками"));
		Assert.True(C.IsBuzy);
		Play("wait 1.5");
		// The hit empties the fifth heart and drops the hero back to lane 2.
		Assert.Equal(0, C.Health[4].transform.localScale.x);
		Assert.Equal(2, Hero.CurrentLine);
		Assert.False(C.IsBuzy);
	}

	[Fact]
	public void NoHeartsLeftSendTheHeroBackToTheCabinet()
	{
		Start("Corridor");
		// Each pass repeats that hit, up to ten passes or until isLoose.
		for (int i = 0; i < 10 && !C.isLoose; i++)
			Play($"{Up}\n{Up}\nwait 2");
		Play("wait 2.5");
		// The hero turns sad and falls back left of x -4, and the screen fades before the cabinet
		// loads.
		Assert.True(Hero.AnimController.GetBool("BeginSad") && Hero.transform.position.x < -4);
		Assert.True(Saw("play hp-8") && C.Fader.color.a > 0);
		Assert.True(Saw("scene Cabinet"));
	}

	[Fact]
	public void PauseStopsTheRunUntilResumeOrMainMenu()
	{
		Start("Corridor");
		Play("click Pause\nwait 1");
		// Read after the pause has taken effect; a second later time is stopped and the scenery
		// has not moved.
		float x = C.ScrollingElements[0].transform.position.x;
		Play("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(x, C.ScrollingElements[0].transform.position.x);
		Assert.Equal(new Vector2(100, 0), UIController.Instance.ResumeButton.anchoredPosition);
		Play("click Resume\nwait 1");
		Assert.NotEqual(x, C.ScrollingElements[0].transform.position.x);
		// Leaving from the pause menu puts timeScale back to 1.
		Play("click Pause\nclick MainMenu\nwait 0.1");
		Assert.True(Saw("scene MainMenu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BackLoadsTheMainMenu()
	{
		Start("Corridor");
		Play("click Back\nwait 0.1");
		Assert.True(Saw("scene MainMenu"));
	}
}
