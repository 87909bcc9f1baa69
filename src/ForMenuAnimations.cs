/*
 * Animates one menu or result screen in and out, choosing the sequence from the page value set on
 * the component. OnEnable caches the button positions and collapses the title, bar, view and
 * buttons. PlayAnimations then starts the matching enter or exit routine, which schedules timed
 * iTween tweens and delayed Invoke calls. Exit routines end by deactivating the object through
 * After. OnDisable then restores the button scales and positions and clears text alpha, so the
 * next enable starts from the same state.
 */
using UnityEngine;
using UnityEngine.UI;


public class ForMenuAnimations : MonoBehaviour
{
	/// <summary>
	/// Decides which enter and exit pair PlayAnimations runs. The enter routines for the menu-style
	/// pages also write this value into MenuManager's current page.
	/// </summary>
	public Pages _page;
	/// <summary>
	/// titleBG is driven as a fill bar through FillAmount. bgBoard must carry an Animator for the
	/// exit routines that fire its "Reverse" trigger.
	/// </summary>
	public Image title,titleBG,bgBoard;
	/// <summary>
	/// Buttons are collapsed on enable and widened by the enter routines. Each one needs a
	/// RectTransform for the position caching.
	/// </summary>
	public GameObject[] buttons;
	/// <summary>
	/// Each entry must have a Text component, because every alpha change reads and writes
	/// Text.color.
	/// </summary>
	public GameObject[] texts; 
	public GameObject downBar,viewRect;
	public bool reverse;
	
	/// <summary>
	/// Holds one anchored position per button, indexed the same as buttons. OnDisable uses it to
	/// put moved buttons back.
	/// </summary>
	[HideInInspector] private Vector3[] pos;
	/// <summary>
	/// pos1 is the down bar's resting anchored position and pos2 is the title's. Only
	/// OnUpgradePageCall reads them, as the targets of its move-in tweens.
	/// </summary>
	public Vector2 pos1, pos2;

	/// <summary>
	/// Static, so the count is shared by every instance and survives disables. It counts
	/// upgrade-page entries for the popup rule in OnUpgradePageCall.
	/// </summary>
	public static int UpgradePageCount = 0;

	public GameObject UpgaradePopUp;
	
	
	// Use this for initialization
	void OnEnable () 
	{
		// The array is rebuilt on every enable, so a changed button count is picked up, and the
		// positions are re-read each time.
		pos = new Vector3[buttons.Length];
		
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			pos[i] = buttons[i].GetComponent<RectTransform>().anchoredPosition;
		}

		// Initial Settings

		if(titleBG != null)
		{
			// The start state is set here, and the enter routines tween away from it. An empty
			// fill, zero-scale bar, title and view, and buttons flattened on x only, so they later
			// grow sideways.
			titleBG.fillAmount = 0;
		}

		if(downBar != null)
		{
			downBar.transform.localScale = new Vector3(0,0,1);
		}

		if(title != null)
		{
			title.transform.localScale = new Vector3(0,0,1);
		}

		if(viewRect != null)
		{
			viewRect.transform.localScale = new Vector3(0,0,1);
		}

		for(int i = 0 ; i < buttons.Length ; i++)
		{
			buttons[i].transform.localScale = new Vector3(0,1,1);
		}

		// pos1.y == 0 works as a "not cached yet" test, so the resting positions are read on the
		// first enable only. Upgrade entries move these objects before their tweens finish, and a
		// later re-read could catch them off position. If the bar really rests at y 0, the test
		// passes on every enable.
		if(_page == Pages.ThemeSelection || _page == Pages.Upgrades )
		{
			if(pos1.y == 0)
			{
				pos1 = downBar.GetComponent<RectTransform>().anchoredPosition;
				pos2 = title.GetComponent<RectTransform>().anchoredPosition;
			}
		
		}

		// Initial Settings OVER
	}

	void Start()
	{
		// Texts begin fully transparent and keep their RGB. The enter routines fade them in
		// through ChangeAlphaVal.
		for(int i = 0 ; i < texts.Length ; i++)
		{
			Color temp = texts[i].GetComponent<Text>().color;
			texts[i].GetComponent<Text>().color = new Color(temp.r,temp.g,temp.b,0);
		}
	}
	
	void OnDisable () 
	{
		// After deactivates the object, which brings execution here. Scale 1 and the cached
		// positions undo whatever the exit tweens left behind. pos is always filled here, because
		// OnEnable runs before any OnDisable.
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			buttons[i].transform.localScale = new Vector3(1,1,1);
			buttons[i].GetComponent<RectTransform>().anchoredPosition = pos[i];
		}

		// Alpha is cleared again so texts stay invisible until the next enter routine fades them.
		for(int i = 0 ; i < texts.Length ; i++)
		{
			Color temp = texts[i].GetComponent<Text>().color;
			texts[i].GetComponent<Text>().color = new Color(temp.r,temp.g,temp.b,0);
		}
	}

	/// <summary>
	/// The argument, not the reverse field, picks the direction. Level complete and level fail have
	/// only an enter routine, so they ignore it. Page values not listed here do nothing.
	/// </summary>
	public void PlayAnimations(bool reverse)
	{
		switch (_page)
		{
			case Pages.Menu : 	
					
					if(reverse) OnMenuPageReverse();
					else OnMenuPageCall();
					
					break;

			case Pages.Settings :	if(reverse) OnSettingsPageReverse();
									else OnSettingsPageCall();

									break;

			case Pages.Store :	if(reverse) OnStorePageReverse();
								else OnStorePageCall();

								break;

			case Pages.ThemeSelection :	if(reverse) OnThemeSelctionBack();
										else OnThemeSelctionCall();

										break;

			case Pages.LevlSelection :	if(reverse) OnLevelSelPageReverse();
										else OnLevelSelPageCall();

										break;

			case Pages.Upgrades :	if(reverse) OnUpgradePageReverse();
									else OnUpgradePageCall();

									break;

			case Pages.levelComplete : OnLevelCompleteCall();

									break;

			case Pages.levelFail : OnLevelFailCall();

									break;

			case Pages.coinStore :	if(reverse) OnCoinPageReverse();
									else OnCoinPageCall();

									break;
		}
	}

#region Menu
	public void OnMenuPageCall()
	{	
		MenuManager._instance._currentPage = Pages.Menu;
		// The title starts transparent at three times its size. From 0.8 s it fades in over 0.5 s
		// while bouncing down to scale 1, and titleBG fills in 0.1 s.
		title.color = new Color(1,1,1,0);
		title.enabled = true;
		title.transform.localScale = new Vector3(3,3,1);

		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal1" ,"time" ,0.5f,"delay",.8f,"easeType", iTween.EaseType.linear));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "FillAmount" ,"time" ,.1f,"delay",.8f,"easeType", iTween.EaseType.linear));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.5f ,"easetype",iTween.EaseType.easeOutBounce));
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			// Buttons grow on x from the 0 set in OnEnable, starting at 2 s, after the title has
			// landed at 1.3 s.
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "delay" , 2 ,"islocal", true ,"time",.8f ,"easetype",iTween.EaseType.easeOutQuint));
		}
	}
	
	public void OnMenuPageReverse()
	{
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			// Each button shrinks on x over 0.5 s. The title vanishes at once rather than
			// tweening.
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,0 , "delay" ,0 , "islocal" ,true ,"time",.5f ,"easetype",iTween.EaseType.easeInBack));
		}
		title.enabled = false;
		
		// The 0.5 s delay matches the button tween length, so the object deactivates just as the
		// buttons finish collapsing.
		Invoke("After",.5f);
	}
	
	/// <summary>
	/// Shared end step for every exit routine. Deactivating triggers OnDisable, which resets
	/// buttons and texts.
	/// </summary>
	private void After() 
	{
		this.gameObject.SetActive(false);	
	}
#endregion 

#region Settings
	
	private void OnSettingsPageCall()
	{
		MenuManager._instance._currentPage = Pages.Settings;
		// Timeline: the bar and title rise from local y 0 between 0.2 s and 1.2 s, then snap to
		// full scale at 0.8 s over 0.1 s. The buttons grow from 0.5 s to 1.5 s. The fill runs from
		// 1 s to 1.5 s, and the texts fade in from 1 s to 2 s.
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "FillAmount" ,"time" ,.5f,"delay",1,"easeType", iTween.EaseType.linear));
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .5f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		// MoveFrom with only y given starts each object at local y 0 and returns it to where it
		// stands now, keeping x.
		iTween.MoveFrom(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveFrom(title.gameObject , iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));

		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal" ,"time" ,1,"delay",1));
	}
	
	private void OnSettingsPageReverse()
	{
		// Everything here collapses and fades within 0.3 s, and the buttons within 0.2 to 0.5 s.
		// The Invoke at 0.8 s deactivates only after all these tweens have ended.
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "FillAmount" ,"time" ,.3f ,"easeType", iTween.EaseType.linear));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "ChangeAlphaVal" ,"time" ,.3f));
		bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
		Invoke("After",0.8f);
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , .2f ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		}
	}
	
	
	/// <summary>
	/// iTween's onupdate hands this the tweened value each frame. For example, 0.5 halfway through
	/// a 0 to 1 fade. Only alpha is replaced.
	/// </summary>
	private void ChangeAlphaVal(float val)
	{
		for(int i = 0 ; i < texts.Length ; i++)
		{
			Color temp = texts[i].GetComponent<Text>().color;
			texts[i].GetComponent<Text>().color = new Color(temp.r,temp.g,temp.b,val);
		}
	}
#endregion

#region Level Sel
	
	/// <summary>
	/// Uses the same timeline as the settings entry, differing only in the page value it records.
	/// </summary>
	private void OnLevelSelPageCall()
	{
		MenuManager._instance._currentPage = Pages.LevlSelection;
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "FillAmount" ,"time" ,.5f,"delay",1,"easeType", iTween.EaseType.linear));
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .5f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		iTween.MoveFrom(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveFrom(title.gameObject , iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));

		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal" ,"time" ,1,"delay",1));
	}
	
	/// <summary>
	/// Uses the same collapse timings as the settings exit. Deactivation comes at 0.8 s.
	/// </summary>
	private void OnLevelSelPageReverse()
	{
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "FillAmount" ,"time" ,.3f ,"easeType", iTween.EaseType.linear));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "ChangeAlphaVal" ,"time" ,.3f));
		bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
		Invoke("After",0.8f);
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , .2f ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		}
	}

#endregion 

#region STORE
	
	
	/// <summary>
	/// Uses the same timeline as the settings entry, recording the store page.
	/// </summary>
	private void OnStorePageCall()
	{
		MenuManager._instance._currentPage = Pages.Store;
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "FillAmount" ,"time" ,.5f,"delay",1,"easeType", iTween.EaseType.linear));
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .5f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		iTween.MoveFrom(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveFrom(title.gameObject , iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));

		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal" ,"time" ,1,"delay",1));
	}
	
	/// <summary>
	/// Uses the same collapse as the settings exit, with deactivation at 0.8 s.
	/// </summary>
	private void OnStorePageReverse()
	{
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "FillAmount" ,"time" ,.3f ,"easeType", iTween.EaseType.linear));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "ChangeAlphaVal" ,"time" ,.3f));
		bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
		Invoke("After",0.8f);
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , .2f ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		}
	}
#endregion

#region Upgrade Page Settings

	private void OnUpgradePageCall()
	{
		MenuManager._instance._currentPage = Pages.Upgrades;

		// Every third entry shows the popup and restarts the count. For example, entries 1 and 2
		// do nothing, entry 3 shows it and resets to 0, and entry 6 shows it again.
		UpgradePageCount++;

		if(UpgradePageCount == 3)
		{
			UpgaradePopUp.gameObject.SetActive(true);
			UpgradePageCount = 0;
		}

		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1 ,"islocal", true ,"time",0.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1, "islocal" ,true ,"time",0.1f ,"easetype",iTween.EaseType.easeOutQuint));
		// The view grows to 0.85 rather than 1, from 1 s over 1 s.
		iTween.ScaleTo(viewRect.gameObject,iTween.Hash("x" ,0.85f , "y" ,0.85f, "delay" , 1 ,"islocal", true ,"time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from" , 0 , "to" , 1 , "onupdate" , "FillAmount" , "time" , .3f ,"delay",1.5f,"easeType", iTween.EaseType.linear));
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .5f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		// Both objects are placed at the bar's x and local y 0 before moving. The bar then travels
		// to pos1 over 0.8 s and the title to pos2 over 0.5 s, both starting at 0.8 s.
		downBar.transform.localPosition = new Vector2(pos1.x , 0);
		title.transform.localPosition = new Vector2(pos1.x , 0);

		iTween.MoveTo(downBar.gameObject,iTween.Hash("x" , pos1.x , "y",pos1.y ,"delay" , .8f ,"time" , .8f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveTo(title.gameObject , iTween.Hash("x" , pos2.x , "y",pos2.y ,"delay" , .8f ,"time" , .5f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		
		// The texts fade in from 1 s to 2 s, while the fill runs from 1.5 s to 1.8 s.
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal" ,"time" ,1 ,"delay",1));
	}

	private void OnUpgradePageReverse()
	{
		// The bar and title shrink in 0.1 s and slide to local y 0 over 0.5 s, keeping x. The view
		// collapses over 0.5 s, so all motion ends before deactivation at 0.8 s.
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0, "islocal" ,true ,"time",0.1f ,"easetype",iTween.EaseType.easeOutQuint));

		

		iTween.MoveTo(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , 0 ,"time" , 0.5f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveTo(title.gameObject , iTween.Hash("y" , 0 , "delay" , 0 ,"time" , 0.5f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		
		iTween.ScaleTo(viewRect.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.5f ,"easetype",iTween.EaseType.easeInQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from" , 1 , "to" ,0 , "onupdate" , "FillAmount" , "time" , .3f , "easeType", iTween.EaseType.linear));
		
		bgBoard.GetComponent<Animator>().SetTrigger("Reverse");

		// Hides the popup so it is not left showing. The count in UpgradePageCount is untouched.
		UpgaradePopUp.gameObject.SetActive(false);

		Invoke("After" , .8f);
	}
#endregion

#region Theme Selection Settings

	private void OnThemeSelctionCall()
	{
		// The view grows to 0.85 straight away over 0.5 s. The bar and title follow the same
		// rise-and-scale timeline as the settings entry.
		MenuManager._instance._currentPage = Pages.ThemeSelection;
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 0.8f, "islocal" ,true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from" , 0 , "to" , 1 , "onupdate" , "FillAmount" , "time" , .5f ,"delay",1,"easeType", iTween.EaseType.linear));
		iTween.ScaleTo(viewRect.gameObject,iTween.Hash("x" ,0.85f , "y" ,0.85f, "delay" , 0 ,"islocal", true ,"time",.5f ,"easetype",iTween.EaseType.easeOutQuint));
		
		
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .5f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		iTween.MoveFrom(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveFrom(title.gameObject , iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal" ,"time" ,1 ,"delay",1));
		
		// Both objects are set to the parent's local origin in the same frame that the MoveFrom
		// tweens above were created.
		downBar.transform.localPosition = Vector2.zero;
		title.transform.localPosition = Vector2.zero;

	}// THEME SELECT UP OVER
	private void TitleAlphaChange(float Val)
	{
	}
	
	/// <summary>
	/// The view shrinks with easeInQuint over 0.5 s, the longest tween here. It still finishes
	/// before After runs at 0.8 s.
	/// </summary>
	private void OnThemeSelctionBack()
	{
		iTween.ScaleTo(viewRect.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.5f ,"easetype",iTween.EaseType.easeInQuint));
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from" , 1,"to" , 0, "onupdate" , "FillAmount" ,"time" ,.3f ,"easeType",iTween.EaseType.linear));
		iTween.ValueTo(this.gameObject,iTween.Hash("from" , 1, "to" , 0, "onupdate" , "ChangeAlphaVal" , "time" , .3f));
		bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
		Invoke("After" , 0.8f);
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , .2f ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		}
	}// THEME SELECT BACK OVER
#endregion

#region LEVEL COMPLETE 
	private void OnLevelCompleteCall()
	{
		// Invoke delays and these tweens advance with scaled time. Restoring normal speed lets
		// this sequence and the delayed CallAD run. This routine does not set MenuManager's
		// current page.
		Time.timeScale = 1;

		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 0.8f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .8f, "islocal" ,true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ValueTo(this.gameObject,iTween.Hash("from" , 0 , "to" , 1 , "onupdate" , "FillAmount" , "time" , .5f ,"delay",1,"easeType", iTween.EaseType.linear));
		
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , .5f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		iTween.MoveFrom(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveFrom(title.gameObject , iTween.Hash("y" , 0 , "delay" , .2f ,"time" , 1f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal" ,"time" ,1 ,"delay",1));
		
		Debug.Log("Level complete");
		// The ad call is scheduled 1.2 s in, while the screen is still animating.
		Invoke("CallAD" , 1.2f);
	}

	private void OnLevelCompleteReverse()
	{
		
	}
#endregion

#region LEVEL FAIL
	private void OnLevelFailCall()
	{
		// The bar and title scale in late, at 1.5 s. They first rise from local y 0, the title
		// from 0.5 s and the bar from 1 s, each over 0.8 s.
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1.5f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1.5f, "islocal" ,true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		
		// The board starts collapsed and grows linearly between 1.2 s and 1.7 s.
		bgBoard.gameObject.transform.localScale = new Vector3(0,0,1);
		iTween.ScaleTo(bgBoard.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1.2f , "islocal" ,true, "time",.5f ,"easetype",iTween.EaseType.linear));
		
		iTween.ValueTo(this.gameObject,iTween.Hash("from" , 0 , "to" , 1 , "onupdate" , "FillAmount" , "time" , .8f ,"delay",1.5f,"easeType", iTween.EaseType.linear));
		
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		// The view starts at five times its size with its Image hidden. It bounces down to scale 1
		// from 1.5 s over 1 s.
		viewRect.transform.localScale = new Vector3(5,5,5);

		viewRect.GetComponent<Image>().enabled = false;

		// The Image comes back at 1.8 s, 0.3 s into the shrink, so the view appears while still
		// oversized.
		Invoke("AfterVIew" , 1.8f);
		iTween.ScaleTo(viewRect.gameObject,iTween.Hash("x" ,1 , "y" ,1,"islocal", true ,"easetype",iTween.EaseType.easeOutBounce ,"time",1 ,"delay",1.5f));

		iTween.MoveFrom(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , 1f ,"time" , 0.8f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveFrom(title.gameObject , iTween.Hash("y" , 0 , "delay" , 0.5f ,"time" , 0.8f, "easetype", iTween.EaseType.linear , "islocal" , true ));
	
		Debug.Log("Level Failed");
		Invoke("CallAD" , 1.2f);
	}

	/// <summary>
	/// Called by name through Invoke, 1.2 s after either result screen starts.
	/// </summary>
	private void CallAD()
	{
		GameConfigs.mee.ShowAd();
	}

	/// <summary>
	/// Undoes the Image hiding done at the start of OnLevelFailCall.
	/// </summary>
	private void AfterVIew() 
	{
		viewRect.GetComponent<Image>().enabled = true;
	}

	private void OnLevelFailReverse()
	{
		
	}
	/// <summary>
	/// Used only by the main menu entry. The title's tint is set to white, with only alpha taken
	/// from the tween.
	/// </summary>
	private void ChangeAlphaVal1(float Val)
	{
		title.color = new Color(1, 1, 1 , Val);
	}
	/// <summary>
	/// Every enter and exit routine drives titleBG through this method. Unlike OnEnable, it has no
	/// null check.
	/// </summary>
	private void FillAmount(float Val)
    {
        titleBG.fillAmount = Val;
    }
#endregion

#region Coins  

	
	private void OnCoinPageCall()
	{
		// Everything here starts later than on the other pages. The view is re-collapsed and grows
		// to full scale between 1 s and 1.5 s. The bar and title scale in at 1.5 s and fill from
		// 1.5 s to 2 s.
		MenuManager._instance._currentPage = Pages.coinStore;

		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1.5f ,"islocal", true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1.5f, "islocal" ,true ,"time",.1f ,"easetype",iTween.EaseType.easeOutQuint));
		
		
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "FillAmount" ,"time" ,.5f,"delay",1.5f,"easeType", iTween.EaseType.linear));
		viewRect.transform.localScale = new Vector3(0,0,1);
		iTween.ScaleTo(viewRect.gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1 , "islocal" ,true, "time",.5f ,"easetype",iTween.EaseType.easeOutQuint));
		
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,1 , "y" ,1, "delay" , 1f , "islocal" ,true, "time",1 ,"easetype",iTween.EaseType.easeOutQuint));
		}

		// The bar rises over 1.2 s and the title over 0.8 s, both from 1 s, so the title settles
		// first.
		iTween.MoveFrom(downBar.gameObject,iTween.Hash("y" , 0 , "delay" , 1 ,"time" , 1.2f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		iTween.MoveFrom(title.gameObject , iTween.Hash("y" , 0 , "delay" , 1f ,"time" , .8f, "easetype", iTween.EaseType.linear , "islocal" , true ));
		
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to", 1, "onupdate", "ChangeAlphaVal" ,"time" ,1 ,"delay",1));
	}
	
	private void OnCoinPageReverse()
	{
		// Uses the same collapse as the settings exit, without touching the view. Deactivation
		// comes at 0.8 s.
		iTween.ScaleTo(downBar.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , 0 ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "FillAmount" ,"time" ,.3f ,"easeType", iTween.EaseType.linear));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to", 0, "onupdate", "ChangeAlphaVal" ,"time" ,.3f));
		
		bgBoard.GetComponent<Animator>().SetTrigger("Reverse");
		
		Invoke("After",0.8f);
		
		for(int i = 0 ; i < buttons.Length ; i++)
		{
			iTween.ScaleTo(buttons[i].gameObject,iTween.Hash("x" ,0 , "y" ,0, "delay" , .2f ,"islocal", true ,"time",0.3f ,"easetype",iTween.EaseType.easeOutQuint));
		}
	}

#endregion 
}
