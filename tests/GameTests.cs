/*
 * Walks the game through its cycle of evening, night and morning with the Play helpers and checks
 * each stage by its text, sounds, lighting, character places and stances. Tests start from
 * Play.ToGame for the first evening or Play.ToMorning for a morning with one victim already dead.
 * They wait for each change with Play.RunUntil under a limit. Some outcomes are forced by setting
 * fields directly or by Shift key shortcuts instead of being played out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void EveningGathersTheVillagersThenSendsThemToTheHousesAndFadesToNight()
	{
		Play.ToGame();
		Assert.Equal("Night 1", Play.Text());
		Assert.True(Play.Played("VoiceNoPanic"));
		// The evening uses lighting entry 1 for both the ambient sky color and the directional
		// light, where the morning below uses entry 0.
		Assert.Equal(Setup.instance.m_lightings[1].m_ambientSkyColor, RenderSettings.ambientSkyColor);
		Assert.Equal(Setup.instance.m_lightings[1].m_directionalColor, Setup.instance.m_light.color);
		Assert.All(Characters.instance.m_characters, c => Assert.Equal("in the circle", Host.Place(c)));

		// All villagers must reach their houses within the limit; the place text for each then
		// names its own chosen house.
		Assert.True(Play.RunUntil(() => Characters.instance.m_characters.All(c => Host.Place(c).StartsWith("at house")), 12));
		Assert.Null(Play.Text());
		Assert.All(Characters.instance.m_characters, c => Assert.Equal("at house " + c.m_chosenHouse, Host.Place(c)));
		// The fade to night starts only after everyone is at a house, and the stage switches to
		// Night within the limit after that.
		Assert.True(Play.RunUntil(() => Fade.instance.IsFading(), 3));
		Assert.True(Play.RunUntil(() => Progression.instance.m_stage == Progression.Stage.Night, 2));
	}

	[Fact]
	public void NightEndsAfterItsTimeOnceAnInfectedKilledALoneCompanion()
	{
		Play.ToGame();
		Assert.True(Play.RunUntil(() => Progression.instance.m_stage == Progression.Stage.Night, 15));
		// Nobody may still be counted as outside, and a door must have closed, before the night
		// goes on.
		Assert.True(Play.RunUntil(() => Setup.instance.m_outsidePeople == 0, 20));
		Assert.True(Play.Played("DoorClose"));
		Assert.All(Characters.instance.m_characters, c => Assert.True(c.IsInside()));

		Host.Run(5);
		Host.Press("Shift+T");
		// After five frames the night clock had run on, so the Shift+T shortcut brings it back
		// under 0.1.
		Assert.True(GameNight.instance.m_nightTime < 0.1f);

		Progression progression = Progression.instance;
		Assert.True(Play.RunUntil(() => progression.m_killCharacter != -1, 600));
		Character victim = Characters.instance.m_characters[progression.m_killCharacter];
		// Living people still inside the kill house: the test expects exactly one, the infected
		// one who killed its only companion.
		Character[] inside = Characters.instance.m_characters.Where(c => c.IsInside() && c.m_chosenHouse == progression.m_killHouse && !c.IsDead()).ToArray();
		Assert.True(victim.m_killed && !victim.m_infected);
		Assert.Single(inside);
		Assert.True(inside[0].m_infected);
		Assert.Equal(0, Setup.instance.m_outsidePeople);

		Assert.True(Play.RunUntil(() => Fade.instance.IsFading(), 200));
		// The fade that ends the night comes only once the night clock has passed the night's
		// duration.
		Assert.True(GameNight.instance.m_nightTime > GameNight.instance.m_nightDuration);
		Assert.True(Play.Played("DoorOpen"));
		// The doors open and the victim is found inside the house where the kill happened.
		Assert.Equal("inside house " + progression.m_killHouse, Host.Place(victim));
		Assert.True(Play.RunUntil(() => progression.m_stage == Progression.Stage.Morning, 2));
	}

	[Fact]
	public void MorningShowsTheVictimThenTheShotAndGoesOnToTheNextEvening()
	{
		Play.ToMorning();
		Character victim = Characters.instance.m_characters[0];
		Assert.True(victim.m_killed);
		// The victim of the morning is character 0 and carries the material named "Sick".
		Assert.Equal("Sick", victim.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Equal("Early In The Morning", Play.Text());
		// Everyone but the victim stands in the circle at the first meeting point.
		Assert.All(Characters.instance.m_characters.Skip(1), c => Assert.Equal("in the circle at MeetingPoint0", Host.Place(c)));

		Assert.True(Play.RunUntil(() => Play.Stance(victim) == GFCharacterController.Stance.DieSick, 10));
		Assert.Equal("at house 0", Host.Place(victim));
		Assert.True(Play.Played("DieSickM"));
		RotatingCamera camera = Game.instance.m_sceneAccess.Find("HouseMeetingCamera").GetComponent<RotatingCamera>();
		float angle = camera.m_angle;
		Character target = null;
		// The first character found talking becomes the target that Space shoots below.
		Assert.True(Play.RunUntil(() => (target = Characters.instance.m_characters.FirstOrDefault(c => Play.Stance(c) == GFCharacterController.Stance.Talk)) != null, 20));
		Assert.NotEqual(angle, camera.m_angle);
		// The game camera must sit where the rotating meeting camera is, and that camera's angle
		// must have moved while the talk began.
		Assert.Equal(camera.transform.position, Game.instance.m_gameCamera.transform.position);
		Assert.Equal(Setup.instance.m_lightings[0].m_fogColor, RenderSettings.fogColor);

		Host.Press("Space");
		Assert.True(Play.Played("GunShot"));
		Assert.True(target.m_shot);
		Assert.Equal(GFCharacterController.Stance.DieShot, Play.Stance(target));
		// Text, material and the failed shot count all depend on whether the target was infected;
		// only a wrong shot raises the count, to 1 from 0.
		Assert.Equal(target.m_infected ? "Well Done!" : "Oh, No!", Play.Text());
		Assert.Equal(target.m_infected ? "Sick" : "Plain", target.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Equal(target.m_infected ? 0 : 1, Characters.instance.m_failedShotCount);

		Assert.True(Play.RunUntil(() => Play.Text() == null, 5));
		Host.Press("Return");
		Assert.Equal(Progression.Stage.Evening, Progression.instance.m_stage);
		// From 8 villagers, losing the night's victim and the shot target leaves 6.
		Assert.Equal(6, Characters.instance.m_characters.Count);
		// Assert.False on a game object uses its bool conversion, which gives false once the
		// object has been destroyed.
		Assert.False(victim);
		Assert.Equal("Night 2", Play.Text());
	}

	[Fact]
	public void TheLastInfectedShotWinsAndReturnGoesBackToTheMenu()
	{
		Play.ToMorning();
		Assert.True(Play.RunUntil(() => Play.Stance(Characters.instance.m_characters[0]) == GFCharacterController.Stance.DieSick, 10));
		foreach (Character infected in Characters.instance.m_characters.Where(c => c.m_infected))
			infected.m_shot = true;
		Host.Run(1);
		Assert.Equal("You Win!", Play.Text());
		// Every survivor waves on a win.
		Assert.All(Characters.instance.m_characters.Where(c => !c.IsDead()), c => Assert.Equal(GFCharacterController.Stance.Wave, Play.Stance(c)));

		Host.Press("Return");
		Assert.True(Play.RunUntil(() => Play.Shows("PageMain"), 5));
		Assert.False(Play.Loaded("Game"));
		Host.Press("Return");
		Assert.True(Play.RunUntil(() => Play.Shows("PageGame"), 5));
		// A new game after a win starts over with 8 villagers on night 1.
		Assert.Equal(8, Characters.instance.m_characters.Count);
		Assert.Equal(1, Progression.instance.m_night);
	}

	[Fact]
	public void TooManyWrongShotsOrTooFewGoodPeopleLose()
	{
		Play.ToMorning();
		Assert.True(Play.RunUntil(() => Play.Stance(Characters.instance.m_characters[0]) == GFCharacterController.Stance.DieSick, 10));
		// Three failed shots are set directly, and the loss shows within two frames.
		Characters.instance.m_failedShotCount = 3;
		Host.Run(2);
		Assert.Equal("You Lost!", Play.Text());
		Assert.True(Play.Played("Laugh"));
		// On a loss the infected are shown with the "Sick" material and every good person is dead.
		Assert.All(Characters.instance.m_characters.Where(c => c.m_infected), c => Assert.Equal("Sick", c.GetComponent<Renderer>().sharedMaterial.name));
		Assert.All(Characters.instance.m_characters.Where(c => !c.m_infected), c => Assert.True(c.IsDead()));

		Play.ToMorning(2);
		Assert.True(Play.RunUntil(() => Play.Stance(Characters.instance.m_characters[0]) == GFCharacterController.Stance.DieSick, 10));
		// All good people except two are marked shot; the test expects that too few good people
		// remain and that the game is lost.
		foreach (Character good in Characters.instance.m_characters.Where(c => !c.m_infected).Skip(2))
			good.m_shot = true;
		Host.Run(2);
		Assert.Equal("You Lost!", Play.Text());
	}

	[Fact]
	public void ShiftWAndShiftLEndTheMorningAtOnce()
	{
		Play.ToMorning();
		Assert.True(Play.RunUntil(() => Play.Stance(Characters.instance.m_characters[0]) == GFCharacterController.Stance.DieSick, 10));
		Host.Press("Shift+W");
		Host.Run(1);
		Assert.Equal("You Win!", Play.Text());

		Play.ToMorning();
		Assert.True(Play.RunUntil(() => Play.Stance(Characters.instance.m_characters[0]) == GFCharacterController.Stance.DieSick, 10));
		Host.Press("Shift+L");
		// The loss is given two frames, as in the other loss cases above, where the win needs one.
		Host.Run(2);
		Assert.Equal("You Lost!", Play.Text());
	}
}
