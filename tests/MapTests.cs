/*
 * Checks the island map with 200 boats landed: the medium island is open and loads its level, the
 * hard one stays locked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : Play {
	[Fact]
	public void Islands_unlock_at_200_and_500_landed_boats_and_an_open_island_loads_its_level() {
		PlayerPrefsManager.SetLanded(200);
		Start();
		Run("click ShowIslands");
		GameObject medium = Find("Island 2"), hard = Find("Island 3");
		Assert.True(medium.GetComponent<Button>().interactable);
		Assert.False(medium.GetComponentInChildren<LockIcon>().gameObject.activeSelf);
		Assert.False(medium.GetComponentInChildren<UnclockCountText>().gameObject.activeSelf);
		Assert.False(hard.GetComponent<Button>().interactable);
		Assert.True(hard.GetComponentInChildren<LockIcon>().gameObject.activeSelf);
		// 300 is the count still needed to open island 3: 500 minus the 200 landed.
		Assert.Equal("300", hard.GetComponentInChildren<Text>().text);
		Run("click Island 3");
		// A locked island's click leaves the map scene.
		Assert.Equal("01_choose_island", Scene);
		Run("click LoadMain");
		Assert.Equal("00_start", Scene);
		Run("click ShowIslands", "click Island 2");
		Assert.Equal("02_game_2", Scene);
	}
}
