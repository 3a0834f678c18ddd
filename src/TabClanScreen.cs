/// <summary>
/// Clan tabs: a chat tab of type 2, a history tab that acts on the member behind the selected
/// entry, and a home tab. The home tab shows the clan header, rank, member count, level with an
/// experience bar, and the wrapped slogan inside one scrolling ListNew. Its commands depend on the
/// player's clan level. Donating goes through a popup menu, then a check of the player's chest
/// balance, then an input dialog. The static commands must be created by initcmd before getVec or
/// setMenuDonate adds them.
/// </summary>
public class Tab_Clan_Chat : MainTabChat
{
	public Tab_Clan_Chat(string name, mVector vec)
		: base(2, name, -1, vec)
	{
	}
}
public class Tab_Clan_History : MainTab_ChatDetail
{
	public Tab_Clan_History(string name, mVector vec)
		: base(name, vec)
	{
	}

	public override void initcmd()
	{
		cmdChoVaoClan = new iCommand(Lang.yes, 2, this);
		cmdTuChoiChoVaoClan = new iCommand(Lang.no, 3, this);
		cmdPlayerInfo = new iCommand(Lang.thongTin, 4, this);
		cmdNhanQuaClan = new iCommand(Lang.thongTin, 5, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 2:
			if (chatcur != null && chatcur.objShow != null)
			{
				// Clan_CMD is sent with operation 1 for the yes command and 2 for the no command,
				// aimed at the selected player's id.
				GlobalService.gI().Clan_CMD(1, string.Empty, chatcur.objShow.id, 0);
			}
			break;
		case 3:
			if (chatcur != null && chatcur.objShow != null)
			{
				GlobalService.gI().Clan_CMD(2, string.Empty, chatcur.objShow.id, 0);
			}
			break;
		case 4:
			if (chatcur != null && chatcur.objShow != null)
			{
				GlobalService.gI().request_info(chatcur.objShow.id);
			}
			break;
		case 5:
			break;
		}
		base.commandPointer(index, subIndex);
	}
}
public class Tab_Clan_Home : MainTab
{
	/// <summary>
	/// Buttons that are painted and polled in touch mode. setPosCmd rebuilds it, and may make it
	/// refer to the caller's vector itself.
	/// </summary>
	private mVector cmdList = new mVector("Tab_Clan_Home cmdList");

	public ListNew list;

	private MainClan clan;

	public MainItem itemAoChoang;

	private string[] sloganClan;

	public static iCommand cmdDonate;

	public static iCommand cmdDonate_Coin;

	public static iCommand cmdDonate_Gem;

	public static iCommand cmdChangeSlogan;

	private int xCap;

	private int yCap;

	private int wCap;

	private int hCap;

	/// <summary>
	/// Header rows above the slogan box: name, owner, rank and members, level, and the slogan
	/// label.
	/// </summary>
	private int nLine;

	public Tab_Clan_Home(MainClan clan)
	{
		indexIconTab = 7;
		this.clan = clan;
		nameTab = Lang.clan;
		nLine = 5;
		xCap = MainTab.xPaintInTab + 3;
		// The slogan box starts below the five header rows. For example, with yPaintInTab 40 and
		// hText 12 it starts at 40 + 2 + 60 + 3 = 105.
		yCap = MainTab.yPaintInTab + 2 + nLine * GameCanvas.hText + 3;
		wCap = MainTab.wPaintInTab - 6;
		list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, 10, true);
		setList(clan.slogan);
	}

	public void setList(string slogan)
	{
		// The slogan is wrapped to wCap - 6 so each line keeps a 3-pixel margin on both sides.
		sloganClan = mFont.pixel_white.splitFontArray(slogan, wCap - 6);
		hCap = sloganClan.Length * GameCanvas.hText;
		// The box always fills at least the rest of the tab. For example, with hPaintInTab 200 and
		// hText 12 the minimum is 200 - 60 - 7 = 133.
		if (hCap < MainTab.hPaintInTab - nLine * GameCanvas.hText - 7)
		{
			hCap = MainTab.hPaintInTab - nLine * GameCanvas.hText - 7;
		}
		// The scroll limit is how far the content reaches past the tab. At the minimum box height
		// it is 0, so there is no scrolling. With 15 slogan lines, hCap is 180 and the limit is 60
		// + 7 + 180 - 200 = 47.
		int toY = nLine * GameCanvas.hText + 7 + hCap - MainTab.hPaintInTab;
		list.setMaxCamera(toY);
	}

	public override void update()
	{
		base.update();
		list.moveCamera();
	}

	public override void beginFocus()
	{
		base.beginFocus();
		// The button list is cleared and then rebuilt from getVec, so it always follows the
		// player's current clan level.
		cmdList.removeAllElements();
		setPosCmd(getVec());
		resetShowInfo();
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
		// Scrolling is done by shifting all content up by the list offset. resetTrans undoes this
		// before the buttons are drawn, so the buttons stay fixed.
		g.translate(0, -list.cmx);
		int num = MainTab.xPaintInTab + MainTab.wPaintInTab / 2;
		int num2 = MainTab.yPaintInTab + 2;
		if (clan != null)
		{
			string text = "[" + clan.shortName + "] " + clan.name;
			mFont.pixel_white.drawString(g, text, num, num2, 2);
			mFont.pixel_white.drawString(g, Lang.owner + ": " + clan.getOwnerInCLan().name, num, num2 + GameCanvas.hText, 2);
			int num3 = num2 + 3;
			string text2 = string.Empty + clan.rank;
			// The rank text ends 3 pixels left of centre, and its icon sits 2 pixels to the left
			// of the text's left edge.
			int num4 = num - 3;
			mFont.pixel_white.drawString(g, text2, num - 3, num3 + 2 * GameCanvas.hText, 1);
			int x = num4 - mFont.pixel_white.getWidth(text2) - AvMain.fraRank.frameWidth - 2;
			AvMain.fraRank.drawFrame(0, x, num2 + 2 * GameCanvas.hText, 0, 0, g);
			string text3 = clan.numMem + "/" + clan.maxNumMem;
			// The member icon and the count start 3 pixels right of centre, so they mirror the
			// rank text on the other side.
			int num5 = num + 3;
			g.drawRegion(AvMain.imgTab[5], 0, 16, 14, 16, 0, num5, num3 + 2 * GameCanvas.hText - 4, mGraphics.TOP | mGraphics.LEFT);
			int x2 = num5 + 14;
			mFont.pixel_white.drawString(g, text3, x2, num3 + 2 * GameCanvas.hText, 0);
			string text4 = Lang.Lv + "." + clan.level;
			// The level label, a 5-pixel gap and the bar are centred together as one unit.
			int num6 = mFont.pixel_white.getWidth(text4) + 5 + AvMain.fraHPMon.frameWidth;
			int x3 = num - num6 / 2;
			mFont.pixel_white.drawString(g, text4, x3, num2 + 3 * GameCanvas.hText, 0);
			paintExpBar(g, x3 + mFont.pixel_white.getWidth(text4) + 5, num2 + 3 * GameCanvas.hText + 4);
			mFont.pixel_white.drawString(g, Lang.slogan, num, num2 + 4 * GameCanvas.hText, 2);
			g.setColor(color_black_light);
			g.fillRoundRect(xCap, yCap, wCap, hCap, 4, 4);
			for (int i = 0; i < sloganClan.Length; i++)
			{
				mFont.pixel_white.drawString(g, sloganClan[i], xCap + 3, yCap + i * GameCanvas.hText, 0);
			}
		}
		GameCanvas.resetTrans(g);
		// Buttons are drawn only on touch devices, and only while commands are shown.
		if (!GameCanvas.isTouch || cmdList == null || !GameCanvas.getShowCmd())
		{
			return;
		}
		for (int j = 0; j < cmdList.size(); j++)
		{
			iCommand iCommand2 = (iCommand)cmdList.elementAt(j);
			iCommand2.paint(g, iCommand2.xCmd, iCommand2.yCmd);
		}
	}

	private void paintExpBar(mGraphics g, int x, int y)
	{
		int num = 0;
		int frameWidth = AvMain.fraHPMon.frameWidth;
		int frameHeight = AvMain.fraHPMon.frameHeight;
		AvMain.fraHPMon.drawFrame(1, x, y, 0, 0, g);
		// With no experience, only the empty bar frame is drawn.
		if (clan.xp <= 0)
		{
			return;
		}
		// The fill scales with the ratio of xp to maxXp. For example, xp 30 of 120 on a 40-pixel
		// bar gives 10 pixels. The fill is at least 5 pixels and never wider than the bar.
		num = clan.xp * frameWidth / clan.maxXp;
		if (num <= 5)
		{
			num = 5;
		}
		else if (num > frameWidth)
		{
			num = frameWidth;
		}
		// Clipping to the fill width lets the full bar frame be drawn only partly. resetTrans then
		// restores the clip.
		g.setClip(x, y, num, frameHeight);
		AvMain.fraHPMon.drawFrame(0, x, y, 0, 0, g);
		GameCanvas.resetTrans(g);
	}

	public override void updatekey()
	{
		base.updatekey();
		if (GameCanvas.keyMove(2))
		{
			// Key 2 sends focus back to the tab list (type 0).
			GameCanvas.currentScreen.setTypeTab(0);
			GameCanvas.clearKeyMove(2);
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
		list.update_Pos_UP_DOWN();
		if (cmdList == null)
		{
			return;
		}
		for (int i = 0; i < cmdList.size(); i++)
		{
			iCommand iCommand2 = (iCommand)cmdList.elementAt(i);
			iCommand2.updatePointer();
		}
	}

	/// <summary>
	/// More than sizeSetPos - 1 commands collapse into the single cmdMenu. Otherwise, touch mode
	/// places each button, with type 0 for the first and type 2 for the rest, and key mode maps the
	/// first three commands to left, center and right.
	/// </summary>
	public override void setPosCmd(mVector vec)
	{
		left = null;
		center = null;
		cmdList.removeAllElements();
		if (vec == null)
		{
			return;
		}
		if (vec.size() > MainTab.sizeSetPos - 1)
		{
			if (GameCanvas.isTouch)
			{
				cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, cmdMenu, 1, MainTab.sizeSetPos - 1, 1);
				cmdList.addElement(cmdMenu);
			}
			else
			{
				center = cmdMenu;
			}
			return;
		}
		cmdList = vec;
		for (int i = 0; i < cmdList.size(); i++)
		{
			iCommand iCommand2 = (iCommand)cmdList.elementAt(i);
			int type = 0;
			if (i > 0)
			{
				type = 2;
			}
			if (GameCanvas.isTouch)
			{
				iCommand2 = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, iCommand2, type, MainTab.sizeSetPos - 1, cmdList.size());
				continue;
			}
			switch (i)
			{
			case 0:
				left = iCommand2;
				break;
			case 1:
				center = iCommand2;
				break;
			case 2:
				right = iCommand2;
				break;
			}
		}
	}

	private mVector getVec()
	{
		mVector mVector2 = new mVector();
		// Clan levels 0 and 1 also get the slogan command. Every member gets donate.
		if (Player.levelMe_InClan == 0 || Player.levelMe_InClan == 1)
		{
			mVector2.addElement(cmdChangeSlogan);
		}
		mVector2.addElement(cmdDonate);
		return mVector2;
	}

	private void setMenuDonate()
	{
		mVector mVector2 = new mVector("setMenuDonate");
		mVector2.addElement(cmdDonate_Coin);
		mVector2.addElement(cmdDonate_Gem);
		GameCanvas.menu.startAt(mVector2, 2, Lang.donate, true);
	}

	public new void initcmd()
	{
		cmdDonate = new iCommand(Lang.donate, 2, this);
		cmdDonate_Coin = new iCommand(Lang.xu, 3, this);
		cmdDonate_Gem = new iCommand(Lang.gem, 4, this);
		cmdChangeSlogan = new iCommand(Lang.slogan, 5, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 1:
		{
			// Index 1 opens the same command list as a popup menu.
			mVector vec = getVec();
			if (vec != null)
			{
				GameCanvas.menu.startAt(vec, 2, Lang.choose, true);
			}
			break;
		}
		case 2:
			setMenuDonate();
			break;
		case 3:
			// The donate menu is closed first. A donation dialog opens only when the player's coin
			// chest is above zero, and an error message appears otherwise.
			GameCanvas.menuCur.doCloseMenu();
			if (Player.Chestcoin > 0)
			{
				setDonateCoin();
			}
			else
			{
				GameCanvas.serverMess.addVecMess(Lang.errDonateCoin, null, false);
			}
			break;
		case 4:
			if (Player.Chestgem > 0)
			{
				setDonateGem();
			}
			else
			{
				GameCanvas.serverMess.addVecMess(Lang.errDonateGem, null, false);
			}
			break;
		case 5:
			setChangeSlogan();
			break;
		}
		base.commandPointer(index, subIndex);
	}

	private void setChangeSlogan()
	{
		// The dialog's confirm button is a new command that copies the caption and menu index of
		// the shared InputDialog send command.
		iCommand left = new iCommand(InputDialog.cmdSendChangeClanSlogan.caption, InputDialog.cmdSendChangeClanSlogan.indexMenu);
		GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(Lang.sloganChange, left, false, Lang.slogan, 200);
	}

	private void setDonateCoin()
	{
		iCommand left = new iCommand(InputDialog.cmdSendClanDonateCoin.caption, InputDialog.cmdSendClanDonateCoin.indexMenu);
		GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(Lang.donateCoinText, left, true, Lang.donate, 4);
	}

	private void setDonateGem()
	{
		iCommand left = new iCommand(InputDialog.cmdSendClanDonateGem.caption, InputDialog.cmdSendClanDonateGem.indexMenu);
		GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(Lang.donateGemText, left, true, Lang.donate, 4);
	}
}
