/*
 * Checks each menu page, the loading screen and the character by running text steps on a freshly
 * built scene and reading positions, scales, alphas, triggers and counters afterwards. The
 * engine's lists, the clock and several game statics outlive a test, so the constructor clears
 * them all before building the scene, and the assembly attribute keeps tests from running side by
 * side. The small helpers compare floats to three decimals and read local positions and the x and
 * y of scales.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each page and script, then the rules they rest on, all through the example's scene.</summary>
public class MenuTests
{
	readonly Scene scene;

	public MenuTests()
	{
		// The engine keeps every object ever built; without this, the previous test's scripts
		// would keep updating alongside the new scene.
		Engine.Reset();
		AdService.asked = 0;
		// The Upgrades pop-up test expects its count of openings to start at zero.
		ForMenuAnimations.UpgradePageCount = 0;
		LevelProgress.loadLevelName = null;
		// Built last, so the new scene's Awake calls see the cleared statics.
		scene = new Scene();
	}

	void Do(params string[] steps)
	{
		foreach (var step in steps) scene.Do(step);
	}

	ForMenuAnimations Page(Pages page) => scene.pages[page];

	static float Alpha(GameObject text) => text.GetComponent<Text>().color.a;

	/// <summary>
	/// Equal to three decimal places.
	/// </summary>
	static void Near(float expected, float actual) => Assert.Equal(expected, actual, 3);

	/// <summary>
	/// Compares only the local x and y, and ignores z.
	/// </summary>
	static void At(Vector2 expected, GameObject gameObject)
	{
		Near(expected.x, gameObject.transform.localPosition.x);
		Near(expected.y, gameObject.transform.localPosition.y);
	}

	static void Scaled(float expected, GameObject gameObject)
	{
		Near(expected, gameObject.transform.localScale.x);
		Near(expected, gameObject.transform.localScale.y);
	}

	[Fact]
	public void MenuPageOpensAndCloses()
	{
		var menu = Page(Pages.Menu);
		Do("open:Menu");
		Assert.Equal(Pages.Menu, MenuManager._instance._currentPage);
		// Read before any frame has run: the opening step alone leaves the title at scale 3 and
		// fully transparent.
		Near(3, menu.title.transform.localScale.x);
		Near(0, menu.title.color.a);
		Do("wait:2");
		Scaled(1, menu.title.gameObject);
		Near(1, menu.title.color.a);
		Near(1, menu.titleBG.fillAmount);
		Near(0, menu.buttons[0].transform.localScale.x);
		Do("wait:1");
		Assert.All(menu.buttons, button => Near(1, button.transform.localScale.x));

		// 0.4 s is 20 frames. By then the title is disabled and the buttons are shrinking; after
		// 0.2 s more the page has deactivated itself and the buttons are back at rest.
		Do("close:Menu", "wait:0.4");
		Assert.False(menu.title.enabled);
		Assert.True(menu.buttons[0].transform.localScale.x < 1);
		Do("wait:0.2");
		Assert.False(menu.gameObject.activeSelf);
		Assert.All(menu.buttons, button => Scaled(1, button));
		At(new Vector2(0, -150), menu.buttons[1]);
		Assert.All(menu.texts, text => Near(0, Alpha(text)));
	}

	[Theory]
	[InlineData(Pages.Settings)]
	[InlineData(Pages.Store)]
	[InlineData(Pages.LevlSelection)]
	public void BarPageOpensAndCloses(Pages page)
	{
		var animations = Page(page);
		Do("open:" + page);
		// Right after opening, the down bar sits at y 0; two seconds later it rests at -450.
		Near(0, animations.downBar.transform.localPosition.y);
		Do("wait:2");
		Assert.Equal(page, MenuManager._instance._currentPage);
		At(new Vector2(0, -450), animations.downBar);
		At(new Vector2(0, 400), animations.title.gameObject);
		Scaled(1, animations.downBar);
		Scaled(1, animations.title.gameObject);
		Assert.All(animations.buttons, button => Scaled(1, button));
		// The z scale is checked apart from the rest, because the page's tweens must leave it at
		// 1.
		Assert.All(animations.buttons.Append(animations.downBar).Append(animations.title.gameObject), part => Near(1, part.transform.localScale.z));
		Assert.All(animations.texts, text => Near(1, Alpha(text)));
		Near(1, animations.titleBG.fillAmount);

		// 0.6 s (30 frames) shrinks everything to zero while the page is still active; it only
		// deactivates within the next 0.3 s.
		Do("close:" + page, "wait:0.6");
		Scaled(0, animations.downBar);
		Scaled(0, animations.title.gameObject);
		Assert.All(animations.buttons, button => Scaled(0, button));
		Assert.Equal("Reverse", animations.bgBoard.GetComponent<Animator>().trigger);
		Assert.True(animations.gameObject.activeSelf);
		Do("wait:0.3");
		Assert.False(animations.gameObject.activeSelf);
	}

	[Fact]
	public void ThemeSelectionShowsItsViewAtEightyFivePercent()
	{
		var theme = Page(Pages.ThemeSelection);
		Do("open:ThemeSelection", "wait:2");
		Assert.Equal(Pages.ThemeSelection, MenuManager._instance._currentPage);
		Scaled(0.85f, theme.viewRect);
		Near(1, theme.viewRect.transform.localScale.z);
		At(new Vector2(0, -450), theme.downBar);
		Scaled(1, theme.title.gameObject);
		Do("close:ThemeSelection", "wait:1");
		Scaled(0, theme.viewRect);
		Assert.False(theme.gameObject.activeSelf);
	}

	[Fact]
	public void UpgradesPopUpShowsOnEveryThirdOpening()
	{
		var upgrades = Page(Pages.Upgrades);
		// Six open-and-close rounds (2 s open, 1 s closed); the pop-up is expected on the third
		// and sixth openings only.
		bool[] shown = Enumerable.Range(0, 6).Select(_ =>
		{
			Do("open:Upgrades", "wait:2");
			bool popUp = upgrades.UpgaradePopUp.activeSelf;
			At(new Vector2(0, -450), upgrades.downBar);
			At(new Vector2(0, 400), upgrades.title.gameObject);
			Do("close:Upgrades", "wait:1");
			Assert.False(upgrades.UpgaradePopUp.activeSelf);
			Near(0, upgrades.downBar.transform.localPosition.y);
			return popUp;
		}).ToArray();
		Assert.Equal(new[] { false, false, true, false, false, true }, shown);
	}

	[Fact]
	public void CoinStoreOpensAndCloses()
	{
		var coins = Page(Pages.coinStore);
		Do("open:coinStore", "wait:3");
		Assert.Equal(Pages.coinStore, MenuManager._instance._currentPage);
		Scaled(1, coins.viewRect);
		Near(1, coins.viewRect.transform.localScale.z);
		Scaled(1, coins.downBar);
		At(new Vector2(0, -450), coins.downBar);
		Do("close:coinStore", "wait:1");
		Assert.Equal("Reverse", coins.bgBoard.GetComponent<Animator>().trigger);
		Assert.False(coins.gameObject.activeSelf);
	}

	[Fact]
	public void LevelCompleteRestoresTimeAndAsksForOneAd()
	{
		var complete = Page(Pages.levelComplete);
		// The pause comes before the opening, so the check below shows that the level-complete
		// page sets the time scale back to 1.
		Do("pause", "open:levelComplete");
		Assert.Equal(1, Time.timeScale);
		// No ad by 1.1 s (55 frames) but one by 1.3 s (65 frames), and still only one two seconds
		// later.
		Do("wait:1.1");
		Assert.Equal(0, AdService.asked);
		Do("wait:0.2");
		Assert.Equal(1, AdService.asked);
		Do("wait:2");
		Assert.Equal(1, AdService.asked);
		Scaled(1, complete.downBar);
		Assert.All(complete.buttons, button => Scaled(1, button));
	}

	[Fact]
	public void LevelFailedBouncesItsViewAndAsksForOneAd()
	{
		var failed = Page(Pages.levelFail);
		Do("open:levelFail");
		Scaled(0, failed.bgBoard.gameObject);
		// Right after opening, the board is at scale 0 and the view rect at 5; both settle at 1 by
		// 2.9 s.
		Scaled(5, failed.viewRect);
		Do("wait:1.3");
		Assert.Equal(1, AdService.asked);
		Do("wait:0.4");
		// The view rect's image is disabled at 1.7 s and enabled again by 1.9 s.
		Assert.False(failed.viewRect.GetComponent<Image>().enabled);
		Do("wait:0.2");
		Assert.True(failed.viewRect.GetComponent<Image>().enabled);
		Do("wait:1");
		Scaled(1, failed.bgBoard.gameObject);
		Near(1, failed.bgBoard.transform.localScale.z);
		Scaled(1, failed.viewRect);
		Assert.Equal(1, AdService.asked);
	}

	[Theory]
	[InlineData("load", "Menu")]
	[InlineData("load:Level2", "Level2")]
	public void LoadingScreenLoadsTheLevel(string step, string level)
	{
		// One second is 50 frames, well past the ten frames an operation needs to reach full
		// progress.
		Do(step, "wait:1");
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal("Loading 100%", scene.loading.loadingText.text);
		Near(1, scene.loading.ProgressBar.fillAmount);
		Assert.Contains(scene.loading.loadingBG.sprite, scene.loading._images);
		Assert.Single(scene.loading.textDisplay, tip => tip.activeSelf);
	}

	[Fact]
	public void CharacterJumpsOffItsParent()
	{
		Do("jump", "wait:0.5");
		Assert.Null(scene.character.transform.parent);
		var position = scene.character.transform.position;
		Near(-2.29f, position.x);
		Near(30, position.y);
		Near(16.5f, position.z);
	}

	[Fact]
	public void FlipHitPlaysTheParticles()
	{
		Do("hit");
		Assert.True(scene.particles.isPlaying);
	}

	[Fact]
	public void DisablingAPageRestoresItsButtonsAndHidesItsTexts()
	{
		var settings = Page(Pages.Settings);
		Do("open:Settings", "wait:2");
		// A 0.1 s local tween moves the button in 5 frames, so 0.2 s leaves it at its target
		// before the page is disabled.
		iTween.MoveTo(settings.buttons[0], iTween.Hash("x", 500, "y", 500, "time", 0.1f, "islocal", true));
		Do("wait:0.2");
		At(new Vector2(500, 500), settings.buttons[0]);
		settings.gameObject.SetActive(false);
		// Disabling the page puts the button back at its rest position from the first opening.
		At(new Vector2(-200, -100), settings.buttons[0]);
		Assert.All(settings.texts, text => Near(0, Alpha(text)));
	}

	[Theory]
	[InlineData(Pages.ThemeSelection)]
	[InlineData(Pages.Upgrades)]
	public void RestPositionsAreReadOnTheFirstEnableOnly(Pages page)
	{
		var animations = Page(page);
		Do("open:" + page, "wait:2", "close:" + page, "wait:1");
		// The rest positions are moved only after the first opening, so the reopened page must
		// still hold the originals.
		animations.downBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, -300);
		animations.title.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 300);
		Do("open:" + page);
		Assert.Equal(new Vector2(0, -450), animations.pos1);
		Assert.Equal(new Vector2(0, 400), animations.pos2);
	}

	[Fact]
	public void LoadingBarShowsFullFromEightTenths()
	{
		// 0.12 s is 6 frames and the next step adds 3; at a tenth a frame, progress stays below 1
		// throughout, so no level has loaded yet.
		Do("load", "wait:0.12");
		Near(0.5f, scene.loading.ProgressBar.fillAmount);
		Assert.Equal("Loading 50%", scene.loading.loadingText.text);
		Do("wait:0.06");
		Near(1, scene.loading.ProgressBar.fillAmount);
		Assert.Equal("Loading 100%", scene.loading.loadingText.text);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void LevelFailedLeavesAPausedGamePaused()
	{
		var failed = Page(Pages.levelFail);
		// While paused, frames run with zero delta, so no timed step of the page comes due: no ad
		// is asked for and the image stays disabled.
		Do("pause", "open:levelFail", "wait:2");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AdService.asked);
		Assert.False(failed.viewRect.GetComponent<Image>().enabled);
	}
}
