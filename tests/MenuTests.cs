/*
 * Exercises the start menu through the Play base: panels, sharing, language, store prices and
 * purchases, store links, the score ranking and music after an interstitial. External services are
 * replaced by files named in environment variables and, for scores, a local ScoreServer reached
 * through the default HTTP proxy.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void Panels_start_hidden_open_and_close_from_their_buttons_and_islands_load_the_map() {
		Start();
		foreach ((string panel, string show, string hide) in new[] { ("Options Panel", "ShowOptions", "HideOptions"),
			("Remove Ads Panel", "ShowRemoveAds", "HideRemoveAds"), ("Info Panel", "ShowInfoPanel", "CloseInfoPanel"), ("Ranking Panel", "ShowRanking", "HideRanking") }) {
			// Find only sees active objects, so a hidden panel reads as null.
			Assert.Null(Find(panel));
			Run("click " + show);
			Assert.NotNull(Find(panel));
			Run("click " + hide);
			Assert.Null(Find(panel));
		}
		Run("click ShowIslands");
		Assert.Equal("01_choose_island", Scene);
	}

	[Fact]
	public void Share_hands_a_text_intent_to_the_system_chooser() {
		Start();
		Run("click ShareButton");
		Assert.Contains("android.content.Intent.setType(text/plain)", Output);
		Assert.Contains("currentActivity.startActivity(android.content.Intent.createChooser)", Output);
	}

	[Theory]
	[InlineData("pl_PL.UTF-8", "Efekty dźwiękowe", "Wsparcie\n& Usuń reklamy", "2 ekstra życia")]
	[InlineData("de_DE.UTF-8", "Sound effects", "Support\nRemove Ads", "2 extra lives")]
	public void Labels_are_Polish_on_a_Polish_system_and_English_otherwise(string lang, string sfx, string support, string lives) {
		// Only a Polish locale switches the labels; a German one falls back to English.
		System.Environment.SetEnvironmentVariable("LANG", lang);
		Start();
		Run("click ShowOptions", "click ShowRemoveAds");
		Assert.Equal(new[] { sfx, support, lives }, new[] { Text("Sound Effects"), Text("Support"), Text("Two Extra Lives") });
	}

	[Fact]
	public void The_prices_come_from_the_store_and_a_purchase_is_refused_unpaid() {
		// The catalogue file lists product=price lines; prices two and three gain one and two
		// asterisks, and the Buy click, for the third product, is declined and grants nothing.
		System.Environment.SetEnvironmentVariable("STORE_CATALOG", TempFile("remove_ads_1=4,99 zł\nremove_ads_2=9,99 zł\nremove_ads_3=19,99 zł\n"));
		Start();
		Run("click ShowRemoveAds", "click Buy");
		Assert.Equal(new[] { "4,99 zł", "9,99 zł *", "19,99 zł **" }, new[] { Text("Price 1"), Text("Price 2"), Text("Price 3") });
		Assert.Contains("Purchase failed: remove_ads_3, PaymentDeclined", Output);
		Assert.Equal(0, PlayerPrefsManager.GetExtraLives());
		Assert.Equal(0, PlayerPrefsManager.GetAdsRemoved());
	}

	[Fact]
	public void Without_a_catalogue_the_prices_stay_empty_and_nothing_is_bought() {
		Start();
		Run("click ShowRemoveAds", "click Buy");
		// With no catalogue the third price is empty, so only its suffix remains.
		Assert.Equal(" **", Text("Price 3"));
		Assert.Contains("Store initialisation failed", Output);
		Assert.Contains("the store is not ready", Output);
	}

	[Fact]
	public void Only_a_paid_answer_grants_the_product_and_removed_ads_show_no_interstitial() {
		Start();
		// The first product removes ads without extra lives; the third adds two lives, and with
		// ads removed the interstitial call logs nothing.
		One<Purchaser>().ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.kProductIDConsumableRemoveAds1, "")));
		Assert.Equal(1, PlayerPrefsManager.GetAdsRemoved());
		Assert.Equal(0, PlayerPrefsManager.GetExtraLives());
		One<Purchaser>().ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.kProductIDConsumableRemoveAds3, "")));
		Assert.Equal(2, PlayerPrefsManager.GetExtraLives());
		One<AdbmobManager>().ShowInterstitial();
		Assert.DoesNotContain("interstitial shown", Output);
	}

	[Fact]
	public void Each_other_game_button_opens_its_store_page() {
		Start();
		Run("click ShowLittleMiner", "click ShowAsteroid", "click ShowAirTraffic", "click ShowGems", "click ShowAliens", "click ShowDiamond");
		// Six button clicks leave seven pieces, hence the minus one.
		Assert.Equal(6, Output.Split("[open url] https://play.google.com/store/apps/details?id=").Length - 1);
	}

	[Fact]
	public void Logging_in_posts_the_best_score_and_fills_the_rows_highest_first_and_no_server_leaves_them_hidden() {
		using WebApplication server = ScoreServer.Start("http://127.0.0.1:0");
		string url = server.Urls.First();
		using (var client = new HttpClient()) {
			// Seeds scores for uids 2, 3 and 9; uid 9 is not among the friends in the graph file,
			// so its score never shows.
			foreach ((string uid, string score) in new[] { ("2", "30"), ("3", "5"), ("9", "99") }) {
				client.PostAsync(url + "/db_insert_score.php", new FormUrlEncodedContent(new Dictionary<string, string> { ["uid"] = uid, ["score"] = score })).Wait();
			}
		}
		HttpClient.DefaultProxy = new WebProxy(url);
		string Person(string id, string name) => $"{{\"id\": \"{id}\", \"first_name\": \"{name}\", \"picture\": {{\"data\": {{\"url\": \"http://pictures.example/{id}.png\"}}}}}}";
		// The player is id 1 with friends 2, 3 and 4; the best scores of 8 and 12 make 12 the one
		// shown for the player.
		System.Environment.SetEnvironmentVariable("FB_GRAPH_FILE", TempFile($"{{\"me\": {Person("1", "Ann")}, \"friends\": [{Person("2", "Bob")}, {Person("3", "Cy")}, {Person("4", "Di")}]}}"));
		PlayerPrefsManager.SetBestScore(1, 8);
		PlayerPrefsManager.SetBestScore(3, 12);
		Start();
		Run("click ShowRanking");
		Assert.Null(Find("Logged In"));
		Run("click FBLogin", "wait 0.1");
		Assert.Null(Find("Logged Out"));
		// Rows run highest first, 30, 12, 5; friend 4 has no score, so no fourth row exists.
		Assert.Equal(new[] { "Bob", "Ann", "Cy" }, new[] { Text("Name 0"), Text("Name 1"), Text("Name 2") });
		Assert.Equal(new[] { "Best score: 30", "Best score: 12", "Best score: 5" }, new[] { Text("Score 0"), Text("Score 1"), Text("Score 2") });
		Assert.NotNull(Find("Picture 2"));
		Assert.Null(Find("Name 3"));

		server.StopAsync().Wait();
		// After a restart with the server stopped, the Logged In object is present but no ranking
		// row is filled.
		Engine.Reset();
		Start();
		Run("click ShowRanking", "wait 0.1");
		Assert.NotNull(Find("Logged In"));
		Assert.Null(Find("Name 0"));
	}

	[Fact]
	public void After_an_interstitial_the_menu_music_comes_back_only_with_sound_on() {
		Start();
		AudioSource music = One<MusicManager>().GetComponent<AudioSource>();
		One<MusicManager>().PlayLostMusic();
		Run("click ContinueAfterInterstitial");
		Assert.StartsWith("Track", music.clip.name);
		// With the sound preference at 0 the Lost clip stays after the interstitial.
		PlayerPrefs.SetFloat("sound", 0f);
		One<MusicManager>().PlayLostMusic();
		Run("click ContinueAfterInterstitial");
		Assert.Equal("Lost", music.clip.name);
	}
}
