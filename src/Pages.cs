/// <summary>
/// The menu's pages. ForMenuAnimations._page picks a page's animations, and MenuManager._currentPage
/// holds the page that is showing.
/// </summary>
public enum Pages
{
	Menu,
	Settings,
	Store,
	ThemeSelection,
	LevlSelection,
	Upgrades,
	levelComplete,
	levelFail,
	coinStore
}
