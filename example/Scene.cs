/*
 * Builds by hand the menu scene that the game's scripts expect, then drives it with text steps.
 * The constructor makes the manager (with its particle system) and the settings object on active
 * objects, so their Awake runs at once and fills their statics. It then adds one inactive page for
 * each Pages value, an inactive loading screen and a parented character, assigning every reference
 * before any inactive object is woken. Do splits a step at its first colon and acts on the page
 * map, the engine clock, the loading screen or the character. A wait runs engine frames, then
 * prints the last page opened or closed, the loading screen and the character.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game's scripts: holds the objects a scene would, wired as the editor
/// would, and runs steps on them, as the page buttons, the frames and the character's animation do.
/// </summary>
public class Scene
{
	/// <summary>
	/// Filled in the constructor with one entry for every Pages value, so a name that Enum.Parse
	/// accepts always finds its page.
	/// </summary>
	public readonly Dictionary<Pages, ForMenuAnimations> pages = new Dictionary<Pages, ForMenuAnimations>();
	public readonly LevelProgress loading;
	public readonly MenuCharacter character;
	public readonly ParticleSystem particles;
	/// <summary>
	/// The page last opened or closed, which Print reports; it stays null until the first open or
	/// close step.
	/// </summary>
	ForMenuAnimations shown;

	public Scene()
	{
		// The particle system is passed as a type so it is attached at creation; MenuManager is
		// added after it on an active object, so its Awake sets the static instance right away.
		var manager = new GameObject("MenuManager", typeof(ParticleSystem));
		particles = manager.GetComponent<ParticleSystem>();
		manager.AddComponent<MenuManager>().hitParticle = particles;
		// No reference is kept: the object exists only so that its Awake sets GameConfigs.mee.
		new GameObject("GameConfigs", typeof(GameConfigs));
		foreach (var page in Enum.GetValues<Pages>()) pages[page] = Page(page);

		// Built inactive so LevelProgress is not woken until the load step activates it, after all
		// the fields below are set.
		var screen = Inactive(new GameObject("LoadingScreen", typeof(RectTransform)));
		loading = screen.AddComponent<LevelProgress>();
		loading.loadingText = Ui("LoadingText", screen, 0, -300).AddComponent<Text>();
		loading.ProgressBar = Ui("ProgressBar", screen, 0, -350).AddComponent<Image>();
		loading.loadingBG = Ui("LoadingBG", screen, 0, 0).AddComponent<Image>();
		loading._images = new[] { new Sprite { name = "Background1" }, new Sprite { name = "Background2" }, new Sprite { name = "Background3" } };
		// Each tip starts inactive.
		loading.textDisplay = new[] { "Tip1", "Tip2", "Tip3" }.Select(tip => Inactive(Ui(tip, screen, 0, 200))).ToArray();

		var holder = new GameObject("CharacterHolder");
		holder.transform.position = new Vector3(1, -3, 10);
		var body = new GameObject("MenuCharacter");
		body.transform.parent = holder.transform;
		// Parenting kept the body's world origin, so it first got local (-1, 3, -10); the new
		// local (0, 1, 0) puts it at world (1, -2, 10).
		body.transform.localPosition = new Vector3(0, 1, 0);
		// The body is active, so the character's Awake and OnEnable run here, while its Start
		// waits for the first frame.
		character = body.AddComponent<MenuCharacter>();
	}

	/// <summary>
	/// Returns its argument so it can wrap a constructor call.
	/// </summary>
	static GameObject Inactive(GameObject gameObject)
	{
		gameObject.SetActive(false);
		return gameObject;
	}

	static GameObject Ui(string name, GameObject parent, float x, float y)
	{
		var gameObject = new GameObject(name, typeof(RectTransform));
		// The parent is set before the anchored position, so the parent-change conversion cannot
		// shift the position given here.
		gameObject.transform.parent = parent.transform;
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return gameObject;
	}

	/// <summary>
	/// The root stays inactive while every reference is filled, so the page's scripts see complete
	/// fields when a later open wakes them.
	/// </summary>
	static ForMenuAnimations Page(Pages page)
	{
		var root = Inactive(new GameObject(page.ToString(), typeof(RectTransform)));
		var animations = root.AddComponent<ForMenuAnimations>();
		animations._page = page;
		animations.title = Ui("Title", root, 0, 400).AddComponent<Image>();
		animations.titleBG = Ui("TitleBG", root, 0, 400).AddComponent<Image>();
		animations.bgBoard = Ui("Board", root, 0, 0).AddComponent<Image>();
		animations.bgBoard.gameObject.AddComponent<Animator>();
		animations.buttons = new[] { Ui("Button1", root, -200, -100), Ui("Button2", root, 0, -150), Ui("Button3", root, 200, -100) };
		animations.texts = new[] { Ui("Text1", root, 0, 200), Ui("Text2", root, 0, 100) };
		foreach (var text in animations.texts) text.AddComponent<Text>();
		// Every page but Menu gets a down bar; only the four pages named next get a view rect, and
		// only Upgrades gets a pop-up, which starts hidden.
		if (page != Pages.Menu) animations.downBar = Ui("DownBar", root, 0, -450);
		if (page is Pages.ThemeSelection or Pages.Upgrades or Pages.levelFail or Pages.coinStore)
			animations.viewRect = Ui("ViewRect", root, 0, 50).AddComponent<Image>().gameObject;
		if (page == Pages.Upgrades) animations.UpgaradePopUp = Inactive(Ui("UpgradePopUp", root, 0, 0));
		return animations;
	}

	/// <summary>open:P, close:P, wait:S, load or load:Level, pause, jump, hit.</summary>
	public void Do(string step)
	{
		// The count of 2 keeps any further colons in the argument. A step with no colon gives a
		// null argument, and open, close and wait then throw on it.
		string[] parts = step.Split(':', 2);
		string argument = parts.Length > 1 ? parts[1] : null;
		switch (parts[0])
		{
			case "open":
				// Enum.Parse is case-sensitive and throws on an unknown page name. The page is
				// activated before its animations run, which wakes its scripts.
				shown = pages[Enum.Parse<Pages>(argument)];
				shown.gameObject.SetActive(true);
				shown.PlayAnimations(false);
				break;
			case "close":
				// Closing leaves the object active here; shown moves to this page, so Print keeps
				// reporting it.
				shown = pages[Enum.Parse<Pages>(argument)];
				shown.PlayAnimations(true);
				break;
			case "wait":
				// The invariant culture makes "0.4" parse the same everywhere; wait:0.4 runs
				// Round(0.4 / 0.02) = 20 frames.
				Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				Print();
				break;
			case "load":
				// A bare load keeps whatever level name is already set.
				if (argument != null) LevelProgress.loadLevelName = argument;
				loading.gameObject.SetActive(true);
				break;
			// Nothing in Do sets the scale back, so later waits run frames with zero delta until a
			// script restores it.
			case "pause": Time.timeScale = 0; break;
			case "jump": character.gameObject.SendMessage("Onjump"); break;
			case "hit": character.gameObject.SendMessage("HitParticleOnFlipHit"); break;
			// An unknown step throws, which ends the program's step loop.
			default: throw new ArgumentException("unknown step: " + step);
		}
	}

	static string Place(GameObject gameObject) => $"at {gameObject.transform.localPosition}, scale {gameObject.transform.localScale}";

	void Print()
	{
		Console.WriteLine($"t {Time.time:0.00} s, timeScale {Time.timeScale}, current page {MenuManager._instance._currentPage}, ads asked for {AdService.asked}");
		if (shown != null)
		{
			// An Animator with no trigger set prints "none".
			Console.WriteLine($"  {shown._page}: active {shown.gameObject.activeSelf}, board trigger {shown.bgBoard.GetComponent<Animator>().trigger ?? "none"}"
				+ (shown.UpgaradePopUp != null ? $", pop-up active {shown.UpgaradePopUp.activeSelf}" : ""));
			Console.WriteLine($"  title {Place(shown.title.gameObject)}, alpha {shown.title.color.a:0.##}, enabled {shown.title.enabled}; titleBG fill {shown.titleBG.fillAmount:0.##}");
			foreach (var button in shown.buttons)
				Console.WriteLine($"  {button.name}: scale {button.transform.localScale}, anchored at {button.GetComponent<RectTransform>().anchoredPosition}");
			Console.WriteLine("  texts alpha " + string.Join(", ", shown.texts.Select(text => text.GetComponent<Text>().color.a.ToString("0.##"))));
			if (shown.downBar != null) Console.WriteLine($"  downBar {Place(shown.downBar)}");
			if (shown.viewRect != null) Console.WriteLine($"  viewRect {Place(shown.viewRect)}, image enabled {shown.viewRect.GetComponent<Image>().enabled}");
		}
		// The loading screen is reported only while it is active; the tip shown is the first
		// active one, or empty if none is.
		if (loading.gameObject.activeSelf)
			Console.WriteLine($"  loading: \"{loading.loadingText.text}\", bar {loading.ProgressBar.fillAmount:0.##}, background {loading.loadingBG.sprite?.name}, "
				+ $"tip {loading.textDisplay.FirstOrDefault(tip => tip.activeSelf)?.name}, loaded level {Application.loadedLevelName ?? "none"}");
		Console.WriteLine($"  character at {character.transform.position}, has parent {character.transform.parent != null}, particles playing {particles.isPlaying}");
	}
}
