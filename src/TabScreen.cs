/*
 * Hosts the tabs in vecTabs beside a side list of tab icons (listMini), and keeps the game
 * updating and painting underneath. idSelect picks the tab, and setTabSelect makes tabCurrent
 * match it. Type-tab 0 means focus is on the icon list, and 1 means focus is inside the current
 * tab. Keys and the pointer route input to one or the other. addVecTab must run before Show or
 * paint, because both read tabCurrent and listMini.
 */
using System;

public class TabScreen : MainScreen
{
	public mVector vecTabs = new mVector("TabScreen vecTabs");

	public MainTab tabCurrent;

	public int idSelect;

	/// <summary>
	/// When set, the next update clears it, refreshes the current tab and closes the open dialog.
	/// </summary>
	public static bool isRefresh = false;

	public const sbyte TAB = 0;

	public const sbyte INFO = 1;

	public const sbyte INFO_Sub = 2;

	public sbyte typeCurrent;

	public ListNew listMini;

	public iCommand cmdClose;

	public void setTabSelect()
	{
		// Scrolls the icon list, in 19-pixel rows, so the selected row sits near the middle. For
		// example, idSelect 10 with hPaintInTab 160 gives 190 - 80 = 110.
		listMini.setToX(idSelect * 19 - MainTab.hPaintInTab / 2);
		tabCurrent = (MainTab)vecTabs.elementAt(idSelect);
	}

	public override void update()
	{
		GameCanvas.game.update();
		if (isRefresh)
		{
			isRefresh = false;
			tabCurrent.updateInfo();
			GameCanvas.end_Dialog("TabScreen update");
		}
		// While the icon list has focus only it scrolls, and the current tab is not updated.
		if (GameCanvas.currentScreen.getCurTypetab(0))
		{
			listMini.moveCamera();
		}
		else if (tabCurrent != null)
		{
			tabCurrent.update();
		}
		if (!GameCanvas.isTouch)
		{
			right = MainTab.cmdClose;
		}
		// While any dialog, menu or sub-dialog is open, the current tab's info display is reset
		// every frame.
		if (GameCanvas.currentDialog != null || GameCanvas.menuCur.isShowMenu || GameCanvas.subDialog != null)
		{
			if (tabCurrent != null)
			{
				tabCurrent.resetShowInfo();
			}
		}
		GameCanvas.requestPopup.updateVec(GameCanvas.requestPopup.vecRequest_sellItem);
	}

	public void addVecTab(mVector vec)
	{
		vecTabs = vec;
		// A shorter tab list pulls the selection back onto the last tab. For example, idSelect 4
		// with 3 tabs becomes 2. An empty list leaves tabCurrent unchanged.
		if (idSelect >= vecTabs.size() && vecTabs.size() > 0)
		{
			idSelect = vecTabs.size() - 1;
			tabCurrent = (MainTab)vecTabs.elementAt(idSelect);
		}
		if (tabCurrent == null && vecTabs.size() > 0)
		{
			tabCurrent = (MainTab)vecTabs.elementAt(0);
			idSelect = 0;
		}
		setListMini(vecTabs);
	}

	public override void paint(mGraphics g)
	{
		try
		{
			if (!GameCanvas.isTabScreen())
			{
				return;
			}
			GameCanvas.game.paint(g);
			// tabCurrent is matched to idSelect again on every paint.
			setTabSelect();
			GameCanvas.resetTrans(g);
			// A dialog without a background hides the tab interface, but the game is still
			// painted.
			if (GameCanvas.currentDialog != null && !GameCanvas.currentDialog.isShowBg)
			{
				return;
			}
			MainTab.paintListTab(g, vecTabs, idSelect, listMini.cmx);
			base.paint(g);
			if (tabCurrent != null)
			{
				tabCurrent.paint(g);
				GameCanvas.requestPopup.paintVec(g, GameCanvas.requestPopup.vecRequest_sellItem);
			}
			base.paint(g);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("err paint tabscreen:");
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	public void setListMini(mVector vec)
	{
		// Scroll limit for the icon list. For example, 12 tabs with hPaintInTab 160 give 228 - 160
		// + 1 = 69.
		int toY = vec.size() * 19 - MainTab.hPaintInTab + 1;
		listMini = new ListNew(MainTab.xTab - MainTab.wTabmini, MainTab.yPaintInTab, MainTab.wTabmini, MainTab.hPaintInTab, 0, 0, toY, true);
	}

	public override void keyPress(int keyCode)
	{
		base.keyPress(keyCode);
		if (tabCurrent != null)
		{
			tabCurrent.keypress(keyCode);
		}
	}

	public override void updatekey()
	{
		if (GameCanvas.currentScreen.getCurTypetab(0))
		{
			// The old index is kept so beginFocus runs only when the selection actually changes.
			int num = idSelect;
			if (GameCanvas.keyMove(1))
			{
				if (idSelect > 0)
				{
					idSelect--;
					mSound.playSound(-1, -1, 38, mSound.volumeSound);
				}
				GameCanvas.clearKeyMove(1);
			}
			else if (GameCanvas.keyMove(3))
			{
				if (idSelect < vecTabs.size() - 1)
				{
					idSelect++;
					mSound.playSound(-1, -1, 38, mSound.volumeSound);
				}
				GameCanvas.clearKeyMove(3);
			}
			// Key 0 moves focus into the current tab, with its selection reset to 0.
			if (GameCanvas.keyMove(0))
			{
				GameCanvas.currentScreen.setTypeTab(1);
				tabCurrent.mainSelect = 0;
				tabCurrent.beginFocus();
				GameCanvas.clearKeyMove(0);
			}
			if (num != idSelect)
			{
				setTabSelect();
				tabCurrent.beginFocus();
			}
		}
		else
		{
			if (tabCurrent != null)
			{
				tabCurrent.updatekey();
			}
		}
		base.updatekey();
	}

	public override void updatePointer()
	{
		if (GameCanvas.isPoint(MainTab.xTab - MainTab.wTabmini, MainTab.yTab + 5, MainTab.wTabmini, MainTab.hTab, 0))
		{
			listMini.update_Pos_UP_DOWN();
		}
		if (GameCanvas.isPointSelect(MainTab.xTab - MainTab.wTabmini, MainTab.yTab + 5, MainTab.wTabmini, mImage.getImageHeight(AvMain.imgTab[0].image) / 2 * vecTabs.size(), 0))
		{
			if (!GameCanvas.currentScreen.getCurTypetab(0))
			{
				GameCanvas.currentScreen.setTypeTab(0);
				tabCurrent.setPosCmd(null);
			}
			// The row is found from the touch height below the list top plus the scroll offset,
			// divided by the row height. For example, with 40-pixel icons a row is 19 pixels, so a
			// touch 50 pixels down with no scroll gives row 2.
			int num = (GameCanvas.py[0] - (MainTab.yTab + 5) + listMini.cmx) / (mImage.getImageHeight(AvMain.imgTab[0].image) / 2 - 1);
			if (num >= 0 && num < vecTabs.size() && num != idSelect)
			{
				idSelect = (sbyte)num;
				mSound.playSound(-1, -1, 38, mSound.volumeSound);
				setTabSelect();
				tabCurrent.beginFocus();
			}
		}
		// Pressing or dragging inside the content area moves focus into the tab.
		if (GameCanvas.isPointer(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0) && (GameCanvas.isPointerSelect[0] || GameCanvas.isPointerMove[0]) && !GameCanvas.currentScreen.getCurTypetab(1))
		{
			GameCanvas.currentScreen.setTypeTab(1);
		}
		if (tabCurrent != null)
		{
			tabCurrent.updatePointer();
		}
		if (GameCanvas.isSmallScreen && GameCanvas.currentScreen.getCurTypetab(0))
		{
			listMini.update_Pos_UP_DOWN();
		}
		base.updatePointer();
	}

	public override void Show(MainScreen screen)
	{
		// tabCurrent must already be set, because Show calls beginFocus on it directly.
		GameScreen.player.resetAction();
		GameCanvas.currentScreen.setTypeTab(1);
		setTabSelect();
		tabCurrent.beginFocus();
		base.Show(screen);
		tabCurrent.setWhenShow();
		// Each quest with status 1 or 2 sends a quest request with code 6 and its ID.
		for (int i = 0; i < Player.vecQuest.size(); i++)
		{
			MainQuest mainQuest = (MainQuest)Player.vecQuest.elementAt(i);
			if (mainQuest != null && (mainQuest.statusQuest == 1 || mainQuest.statusQuest == 2))
			{
				GlobalService.gI().quest(6, mainQuest.ID);
			}
		}
		GlobalService.gI().chatsell_checkmoney();
	}

	public override void commandPointer(int index, int subIndex)
	{
	}

	public override void keyBack()
	{
		// The back key runs the close command if one has been assigned, and does nothing
		// otherwise.
		if (cmdClose != null)
		{
			cmdClose.perform();
		}
	}
}
