/*
 * Plays whole sessions through the Play base: each test starts the game, moves between scenes with
 * click commands, lets frames pass with Until or timed waits, then checks scene objects,
 * GameManager statics, PlayerPrefs and the captured console text. Boats are steered by Drag, which
 * hands the host a list of world points; a single point acts as a tap. State that is not public is
 * read or invoked by reflection through Private.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	[Fact]
	public void One_music_player_plays_a_track_each_scene_keeps_it_on_the_map_and_changes_volume() {
		Start();
		AudioSource music = One<MusicManager>().GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.StartsWith("Track", music.clip.name);
		// Split yields one more piece than there are matches, so comparing piece counts before and
		// after a click tells whether a new track started: none on the island map, at least one on
		// entering a level.
		int plays = Output.Split("MusicManager plays").Length;
		Run("click ShowIslands");
		Assert.Equal(plays, Output.Split("MusicManager plays").Length);
		Run("click Island 1");
		Assert.True(Output.Split("MusicManager plays").Length > plays);
		Run("click PauseGame", "click GoToMainScreen");
		// Back on the start scene there is still just one MusicManager, and its AudioSource is the
		// one captured at the start, so the player survived every scene change instead of being
		// rebuilt.
		Assert.Same(music, Assert.Single(UnityEngine.Object.FindObjectsOfType<MusicManager>()).GetComponent<AudioSource>());
		Run("click ShowOptions", "click Music Volume 0");
		Assert.Equal(0f, music.volume);
	}

	[Fact]
	public void A_boat_given_a_path_to_the_anchor_of_its_colour_unloads_and_is_counted() {
		Start();
		PlayIsland(1);
		Assert.True(Until(() => Boats.Length == 1));
		Boat boat = Boats[0];
		string colour = boat.boatColor.ToString();
		Assert.All(boat.GetComponentsInChildren<Helmet>(), h => Assert.Equal(colour + " Helmet", h.GetComponent<SpriteRenderer>().sprite.name));
		Drag(boat.transform.position, Find(colour + " Anchor").transform.position);
		Assert.True(Until(() => GameManager.boatsLanded == 1));
		// Unity's overloaded equality reports a destroyed object as null, so this shows the boat
		// was removed once it unloaded.
		Assert.True(boat == null);
		Assert.Equal(1, GameManager.score);
		Assert.Equal(1, PlayerPrefsManager.GetLanded());
		Assert.Equal(1, PlayerPrefsManager.GetBestScore(1));
		Assert.Contains("[sound] Boat Unloaded", Output);

		// Ten points along the x axis smoothed with factor 2 come back as 20 points, with the
		// first and last exactly where they were drawn.
		List<Vector3> drawn = Enumerable.Range(0, 10).Select(x => new Vector3(x, 0f)).ToList();
		List<Vector3> curve = Curver.MakeSmoothCurve(drawn, 2f);
		Assert.Equal(20, curve.Count);
		Assert.Equal(new[] { drawn[0], drawn[9] }, new[] { curve[0], curve[19] });
	}

	[Fact]
	public void Boats_that_come_close_are_flagged_and_touching_with_no_extra_life_loses_the_game() {
		Start();
		PlayIsland(1);
		// Raising the landed count lets the spawn curve admit a second boat, which
		// DriveTwoBoatsTogether waits for.
		GameManager.boatsLanded = 4;
		Boat[] boats = DriveTwoBoatsTogether();
		Assert.False(boats[0].isInDanger);
		Assert.True(Until(() => boats[0].isInDanger && boats[1].isInDanger));
		AudioSource alert = One<GamePlayManager>().GetComponent<AudioSource>();
		Assert.True(alert.isPlaying && alert.clip.name == "Proximity Alert");
		Assert.True(Until(() => GameManager.instance.IsGameOver));
		Run("wait 1.1");
		Assert.NotNull(Find("Lose Screen"));
		Assert.Equal("Try again!", Text("Try Again"));
		Assert.Equal("Lost", One<MusicManager>().GetComponent<AudioSource>().clip.name);
		Assert.Contains("[ads] interstitial shown", Output);
	}

	[Fact]
	public void With_two_paid_extra_lives_two_boats_that_touch_cost_one_and_the_game_goes_on() {
		Start();
		One<Purchaser>().ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.kProductIDConsumableRemoveAds3, "")));
		PlayIsland(1);
		Assert.NotNull(Find("2 extra lives"));
		GameManager.boatsLanded = 4;
		Boat[] boats = DriveTwoBoatsTogether();
		Assert.True(Until(() => boats[0] == null && boats[1] == null));
		Run("wait 0.5");
		// The collision destroys both boats yet spends a single life, 2 going to 1, and the label
		// switches to its singular form.
		Assert.Equal(1, GameManager.ExtraLives);
		Assert.False(GameManager.instance.IsGameOver);
		Assert.NotNull(Find("1 extra live"));
		Assert.Null(Find("2 extra lives"));
	}

	[Fact]
	public void Taps_on_the_enemy_ship_make_boats_in_range_fire_and_the_fifth_hit_replaces_it() {
		Start();
		PlayIsland(1);
		Assert.True(Until(() => Boats.Length == 1));
		Transform boat = Boats[0].transform, ship = One<TransportShip>().transform;
		// The path is redrawn each frame until the boat is within 2 units of the ship, which puts
		// it in firing range.
		Assert.True(Until(() => {
			Drag(boat.position, ship.position);
			return Vector3.Distance(boat.position, ship.position) < 2f;
		}));
		for (int hit = 1; hit <= 5; hit++) {
			Assert.True(ship);
			Drag(boat.position, ship.position);
			Drag(ship.position);
			Run("wait 0.6");
		}
		// Six pieces mean five cannon sounds, one per tap.
		Assert.Equal(6, Output.Split("[sound] Cannon").Length);
		Assert.False(ship);
		Assert.True(Until(() => One<TransportShip>() != null, 5.1f));
	}

	[Fact]
	public void The_enemy_path_runs_back_and_forth() {
		Start();
		PlayIsland(1);
		PathDefinition path = One<PathDefinition>();
		IEnumerator<Transform> points = path.GetPathEnumerator();
		// The query is lazy and runs once inside Assert.Equal; each step advances the shared
		// enumerator and maps the current transform back to its index, so the walk turns at each
		// end without repeating it.
		IEnumerable<int> order = Enumerable.Range(0, 6).Select(_ => {
			points.MoveNext();
			return Array.IndexOf(path.Points, points.Current);
		});
		Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, order);
	}

	[Fact]
	public void Help_once_pause_speed_restart_and_the_ways_back() {
		Start();
		Run("click ShowIslands", "click Island 1");
		Assert.NotNull(Find("Help Window"));
		Assert.Equal(0f, Time.timeScale);
		Run("click CloseHelpWindow", "click ChangeGameSpeed");
		Assert.Equal(2f, Time.timeScale);
		// The speed button is fully opaque while the game runs at double speed and drops to 0.6
		// alpha at normal speed.
		Assert.Equal(1f, Find("ChangeGameSpeed").GetComponent<Image>().color.a);
		Run("click ChangeGameSpeed");
		Assert.Equal(0.6f, Find("ChangeGameSpeed").GetComponent<Image>().color.a);
		Run("click PauseGame");
		Assert.Equal(0f, Time.timeScale);
		Run("click ResumeGame");
		Assert.Null(Find("Pause Panel"));
		Assert.Equal(1f, Time.timeScale);
		GamePlayManager first = One<GamePlayManager>();
		Run("click PauseGame", "click Restart");
		Assert.True(first == null);
		Assert.Null(Find("Help Window"));
		Assert.Equal(1f, Time.timeScale);
		Run("click PauseGame", "click BackToMenu");
		Assert.Equal("01_choose_island", Scene);
		Run("click Island 1", "click PauseGame", "click GoToMainScreen");
		Assert.Equal("00_start", Scene);
	}

	[Fact]
	public void The_lose_screen_leads_back_to_the_start() {
		Start();
		PlayIsland(1);
		One<GamePlayManager>().GameOver();
		Run("wait 1.1", "click BackToStart");
		Assert.Equal("00_start", Scene);
	}

	[Theory]
	[InlineData(1, 0, 1, 0)]
	[InlineData(1, 5, 2, 0)]
	[InlineData(1, 8, 3, 0)]
	[InlineData(1, 11, 4, 1)]
	[InlineData(1, 35, 6, 2)]
	[InlineData(1, 200, 11, 2)]
	[InlineData(3, 0, 3, 2)]
	public void The_spawn_curve_sets_the_boats_and_tornadoes_allowed(int island, int landed, int boats, int tornadoes) {
		// 500 landed boats unlock every island; boatsLanded is then forced and the private counts
		// read after 1.5 seconds. For island 1, 11 landed allows 4 boats and 1 tornado, while
		// island 3 starts at 3 boats and 2 tornadoes with none landed.
		PlayerPrefsManager.SetLanded(500);
		Start();
		PlayIsland(island);
		GameManager.boatsLanded = landed;
		Run("wait 1.5");
		GamePlayManager game = One<GamePlayManager>();
		Assert.Equal(boats, Private(game, "boatsAllowedInGame"));
		Assert.Equal(tornadoes, Private(game, "tornadosAllowedInGame"));
		Assert.Equal(tornadoes > 0, One<Tornado>() != null);
	}

	[Fact]
	public void Spawning_points_sit_one_past_their_edge_and_warnings_half_inside() {
		Start();
		PlayIsland(1);
		GamePlayManager game = One<GamePlayManager>();
		Vector2 min = game.bottomLeftCorner, max = game.upperRightCorner;
		GameObject[] points = GameObject.FindGameObjectsWithTag("Spawning Point");
		// Points come back in left, right, top, bottom order, each one unit beyond its edge of the
		// play rectangle; vectors are compared as printed text.
		Assert.Equal(new[] { new Vector2(min.x - 1f, 1f), new Vector2(max.x + 1f, -1f), new Vector2(2f, max.y + 1f), new Vector2(-2f, min.y - 1f) }.Select(v => v.ToString()),
			points.Select(p => ((Vector2)p.transform.position).ToString()));
		Assert.Equal(new[] { new Vector2(min.x + 0.5f, 1f), new Vector2(max.x - 0.5f, -1f), new Vector2(2f, max.y - 0.5f), new Vector2(-2f, min.y + 0.5f) }.Select(v => v.ToString()),
			points.Select(p => Private(game, "CalculateNewBoatWarningPosition", p).ToString()));
	}

	[Fact]
	public void A_tornado_holds_a_boat_that_touches_it_for_the_catch_time() {
		PlayerPrefsManager.SetLanded(200);
		Start();
		PlayIsland(2);
		Assert.True(Until(() => Boats.Length > 0));
		Transform boat = Boats[0].transform;
		One<Tornado>().transform.position = boat.position;
		Run("wait 0.1");
		Vector3 caughtAt = boat.position;
		// The caught boat must stay put until half a second before the catch time ends, and move
		// again one second later.
		Run("wait " + (GameManager.tornadoCatchTime - 0.5f));
		Assert.Equal(caughtAt.ToString(), boat.position.ToString());
		Run("wait 1");
		Assert.NotEqual(caughtAt.ToString(), boat.position.ToString());
	}
}
