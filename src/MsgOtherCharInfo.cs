/// <summary>
/// Read-only dialog for another player's character: an equipment grid (or costume grid) on the left
/// and the selected item's details on the right.
/// </summary>
public class MsgOtherCharInfo : MsgDialog
{
	private MainObject objCur;
	private MainItem itemCur;
	private int xInfo;
	private int yInfo;
	private int wInfo;
	private int numwEquip;
	private int numhEquip;
	private mVector vecEquip = new mVector("vecEquip msg");
	private mVector vecFashion = new mVector("vecFashion msg");
	public iCommand cmdFashion;
	public static int[][] mposEquip = null;
	private bool isPaintFashion;
	public static bool isShow;
	public MsgOtherCharInfo(MainObject objCur, mVector vecEquip, mVector vecFashion)
	{
		type = 4;
		isShowBg = false;
		// The detail panel is as wide as the dialog and sits just to its right, at xDia + wDia +
		// 12.
		wInfo = wDia = MainTab.wPaintInTab;
		hDia = 90;
		xDia = MotherCanvas.hw - wDia + 2;
		xInfo = xDia + wDia + 12;
		yInfo = yDia = MotherCanvas.hh - hDia / 2 + 12;
		wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
		// The slot image width sets the columns; for example, a dialog 100 wide with 24-pixel
		// slots gives 4 columns.
		numwEquip = wDia / wItem;
		// Ceiling division, so a partly filled last row still counts; for example, 10 slots in 4
		// columns gives 3 rows.
		numhEquip = (sbyte)(Tab_MyInfo.maxNumEquip % numwEquip == 0 ? Tab_MyInfo.maxNumEquip / numwEquip : Tab_MyInfo.maxNumEquip / numwEquip + 1);
		w2cmd = 2;
		this.vecEquip = vecEquip;
		this.vecFashion = vecFashion;
		this.objCur = objCur;
		if (objCur != null)
		{
			nameShow = (objCur.clan != null ? "[" + objCur.clan.shortName + "] " : string.Empty) + objCur.name;
		}
		getItemCurNew();
		// This is static and rebuilt on every construction, so the last opened dialog's layout
		// wins.
		mposEquip = mSystem.new_M_Int(Tab_MyInfo.maxNumEquip, 2);
		for (int i = 0; i < mposEquip.Length; i++)
		{
			// Slots run left to right with a w2cmd gap; slot i sits in column i % numwEquip.
			mposEquip[i][0] = xDia + w2cmd + i % numwEquip * (wItem + w2cmd);
			// The grid is anchored to the bottom edge of the dialog, so the rows grow upward from
			// yDia + hDia.
			mposEquip[i][1] = yDia + hDia - numhEquip * (wItem + w2cmd) + w2cmd + i / numwEquip * (wItem + w2cmd);
		}
		idSelect = 0;
		int x = xDia + wDia + 5 - MainTab.fra_closeTab.frameWidth;
		int y = yDia - 5 - MainTab.fra_closeTab.frameHeight - 1;
		if (GameCanvas.isTouch || GameCanvas.isTouchAndKey())
		{
			cmdClose.setPos_FraCaption(x, y, Lang.close, MainTab.fra_closeTab, 2, 0);
		}
		else
		{
			cmdClose.setPosBtn(MotherCanvas.w - iCommand.wButtonCmd - 1, MotherCanvas.h - iCommand.hButtonCmd - 1, iCommand.wButtonCmd, iCommand.hButtonCmd, Lang.close);
		}
		listInfo = new ListNew(xInfo, yInfo + GameCanvas.hText + 5, wInfo, hDia - (GameCanvas.hText + 5), 0, 0, 35, updateKey: true);
		if (itemCur != null)
		{
			setListTabInfo(itemCur.hItemInfo, hDia, 1);
		}
		// The costume toggle exists only when the player has at least one costume item; elsewhere
		// cmdFashion is null-checked for this reason.
		if (vecFashion.size() > 0)
		{
			initCmd(xDia - 5, yDia + hDia + 5);
		}
		// This static flag stays true until doClose runs.
		isShow = true;
	}

	public override void update()
	{
		base.update();
		listInfo.moveCamera();
		if (itemCur != null)
		{
			update_cmx_info(itemCur);
			update_cmy_Name(itemCur.hItemInfo, 25);
		}
	}

	/// <summary>
	/// Finds the item whose idPaintEquip equals the selected slot, not the item at that list index,
	/// because list order need not match slot order. itemCur ends null when no item fills the slot.
	/// </summary>
	public void getItemCurNew()
	{
		// Scroll positions are reset first, so a newly picked item always starts at its top-left
		// with the 2-second pause.
		resetShowInfo();
		mVector mVector = vecEquip;
		if (isPaintFashion)
		{
			mVector = vecFashion;
		}
		// A null list leaves itemCur as it was.
		if (mVector == null)
		{
			return;
		}
		if (mVector.size() <= 0)
		{
			itemCur = null;
		}
		int num = mVector.size();
		for (int i = 0; i < num; i++)
		{
			MainItem mainItem = null;
			mainItem = (MainItem)mVector.elementAt(i);
			if (mainItem != null)
			{
				if (mainItem.idPaintEquip == idSelect)
				{
					// The first match wins and stops the search, so later entries with the same
					// slot are ignored.
					itemCur = mainItem;
					setListTabInfo(itemCur.hItemInfo, hDia, 1);
					break;
				}
				itemCur = null;
			}
			else
			{
				itemCur = null;
			}
		}
	}

	public void resetShowInfo()
	{
		if (listInfo != null)
		{
			listInfo.cmx = 0;
		}
		resetInfoList(0);
	}

	public override void updatekey()
	{
		base.updatekey();
		bool flag = false;
		// Column and row of the selection. Left and right stop at the row edges instead of
		// wrapping to the next row.
		int num = idSelect % numwEquip;
		int num2 = idSelect / numwEquip;
		if (GameCanvas.keyMove(2))
		{
			if (num > 0)
			{
				idSelect--;
			}
			GameCanvas.clearKeyMove(2);
			flag = true;
		}
		else if (GameCanvas.keyMove(0))
		{
			if (num < numwEquip - 1)
			{
				idSelect++;
			}
			GameCanvas.clearKeyMove(0);
			flag = true;
		}
		else if (GameCanvas.keyMove(1))
		{
			if (num2 > 0)
			{
				idSelect -= numwEquip;
			}
			GameCanvas.clearKeyMove(1);
			flag = true;
		}
		else if (GameCanvas.keyMove(3))
		{
			if (num2 < numhEquip - 1)
			{
				idSelect += numwEquip;
			}
			GameCanvas.clearKeyMove(3);
			flag = true;
		}
		// The grid is sized for equipment, so the selection is clamped to the slot count of the
		// list being shown.
		int num3 = Tab_MyInfo.maxNumEquip;
		if (isPaintFashion)
		{
			num3 = Tab_MyInfo.maxNumFashion;
		}
		if (idSelect > num3 - 1)
		{
			idSelect = num3 - 1;
		}
		// The item is looked up again only after a move key, not on every frame.
		if (flag)
		{
			getItemCurNew();
		}
		if (cmdFashion != null && vecFashion.size() > 0 && GameCanvas.keyMyHold[12])
		{
			cmdFashion.perform();
			GameCanvas.clearKeyHold(12);
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
		if (cmdList != null)
		{
			for (int i = 0; i < cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)cmdList.elementAt(i);
				iCommand.updatePointer();
			}
		}
		// A touch anywhere in the detail panel's column, at any height, drives its vertical
		// scroll.
		if (GameCanvas.isPoint(xInfo, 0, wInfo, MotherCanvas.h, 0))
		{
			listInfo.update_Pos_UP_DOWN();
		}
		if (GameCanvas.isPointSelect(xDia, yDia, wDia, hDia, 0) && GameCanvas.isPointerSelect[0])
		{
			for (int j = 0; j < mposEquip.Length; j++)
			{
				if (GameCanvas.isPointSelect(mposEquip[j][0], mposEquip[j][1], wItem, wItem, 0))
				{
					int num = j;
					int num2 = Tab_MyInfo.maxNumEquip;
					if (isPaintFashion)
					{
						num2 = Tab_MyInfo.maxNumFashion;
					}
					// The costume list may have fewer slots than the grid, so taps on slots past
					// its count are ignored.
					if (num >= 0 && num < num2)
					{
						if (num != idSelect)
						{
							idSelect = num;
						}
						getItemCurNew();
					}
				}
			}
		}
		cmdClose.updatePointer();
		if (cmdFashion != null && vecFashion.size() > 0)
		{
			cmdFashion.updatePointer();
		}
	}

	/// <summary>
	/// Slides the item name left one pixel per frame, once the 2-second delay has passed, when the
	/// rarity marks (8 pixels each) plus the name are wider than the panel. After 40 frames at the
	/// end it jumps back.
	/// </summary>
	public void update_cmx_info(MainItem item)
	{
		int num = item.nRare * 8 + AvMain.setTextColor(item.colorName, 1).getWidth(item.namepaint) + 5;
		if (num > wInfo)
		{
			int num2 = num - wInfo;
			if (CRes.abs(xCmInfo) < num2)
			{
				if (timeRun_xCmInfo - GameCanvas.timeNow < 0)
				{
					xCmInfo--;
				}
			}
			else
			{
				countxInfo++;
				if (countxInfo > 40)
				{
					resetInfoList(3);
				}
			}
		}
	}

	/// <summary>
	/// Same as the name slide, but vertical: it scrolls when the item text (hText) is taller than
	/// h, and resets after 50 frames at the bottom.
	/// </summary>
	public void update_cmy_Name(int hText, int h)
	{
		if (hText > h)
		{
			int num = hText - h;
			if (CRes.abs(yCm) < num)
			{
				if (timeRun_yCm - GameCanvas.timeNow < 0)
				{
					yCm--;
				}
			}
			else
			{
				county++;
				if (county > 50)
				{
					resetInfoList(1);
				}
			}
		}
	}
	public int yCm;
	public int county;

	public int countxInfo;

	public int xCmInfo;

	public long timeRun_yCm;

	public long timeRun_xCmInfo;

	/// <summary>
	/// t == 3 resets the horizontal slide, t == 1 the vertical one, and any other value resets
	/// both. Each reset re-arms the 2-second pause before movement starts again.
	/// </summary>
	public void resetInfoList(int t)
	{
		if (t == 3)
		{
			xCmInfo = 0;
			countxInfo = 0;
			timeRun_xCmInfo = GameCanvas.timeNow + 2000;
		}
		else if (t == 1)
		{
			yCm = 0;
			county = 0;
			timeRun_yCm = GameCanvas.timeNow + 2000;
		}
		else
		{
			xCmInfo = (yCm = 0);
			countxInfo = (county = 0);
			timeRun_xCmInfo = (timeRun_yCm = GameCanvas.timeNow + 2000);
		}
	}

	public override void paint(mGraphics g)
	{
		AvMain.paint_MainTab(g, xDia, yDia, wDia, hDia, 0, 5, 25, isPaintDarkBg: true);
		AvMain.paintTabName(g, xDia - 5, yDia - 5, wDia + 10, nameShow, 0);
		// The box is drawn 2 pixels up and to the left of the first slot to leave a border.
		paintEquipbox(g, mposEquip[0][0] - 2, mposEquip[0][1] - 2, numwEquip, numhEquip);
		if (objCur != null)
		{
			paint_HP(g);
			objCur.paintCharShow(g, xDia + 20, mposEquip[0][1] - 15, 0, paintFashion: true, paintStineHouse: false);
		}
		// The highlight is drawn after the items so it sits on top of them.
		paintSelect_sub(g, idSelect, numwEquip, numhEquip);
		if (cmdList != null)
		{
			for (int i = 0; i < cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)cmdList.elementAt(i);
				iCommand.paint(g, iCommand.xCmd, iCommand.yCmd);
			}
		}
		if (GameCanvas.isTouch || GameCanvas.isTouchAndKey())
		{
			cmdClose.paintImage(g, cmdClose.xCmd, cmdClose.yCmd, 1);
		}
		else
		{
			cmdClose.paint(g, cmdClose.xCmd, cmdClose.yCmd);
		}
		if (cmdFashion != null && vecFashion.size() > 0)
		{
			cmdFashion.paint(g, cmdFashion.xCmd, cmdFashion.yCmd);
		}
		paintInfo(g, itemCur, null, xInfo, yInfo, wInfo, hDia);
		GameCanvas.resetTrans(g);
		base.paint(g);
	}

	public void paint_HP(mGraphics g)
	{
		int num = 0;
		int frameWidth = AvMain.fraHPMon.frameWidth;
		int num2 = xDia + wDia - frameWidth - 2;
		int frameHeight = AvMain.fraHPMon.frameHeight;
		int num3 = yDia + frameHeight - 3;
		AvMain.fraHPMon.drawFrame(1, num2, num3, 0, 0, g);
		// Without a positive maxHp, only the empty bar and the level are drawn, which avoids a
		// division by zero.
		if (objCur.maxHp > 0)
		{
			// The fill is proportional but never narrower than 5 pixels, so a living target still
			// shows a sliver. For example, 30/120 HP on a 60-pixel bar gives 15.
			num = objCur.hp * frameWidth / objCur.maxHp;
			if (num <= 5)
			{
				num = 5;
			}
			else if (num > frameWidth)
			{
				num = frameWidth;
			}
			int num4 = objCur.hp * 100 / objCur.maxHp;
			// The clip keeps the rightmost num pixels, so the bar drains from the left.
			g.setClip(num2 + frameWidth - num, num3, num, frameHeight);
			bool flag = true;
			// Below 30% HP the fill blinks: it is shown on 10 of every 17 ticks.
			if (num4 < 30)
			{
				if (GameCanvas.gameTick % 17 < 10)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
			if (flag)
			{
				AvMain.fraHPMon.drawFrame(0, num2, num3, 0, 0, g);
			}
			GameCanvas.resetTrans(g);
			mFont.pixel_white.drawString(g, string.Concat(objCur.hp, "/", objCur.maxHp), xDia + wDia - 2, yDia + 10, 1);
		}
		mFont.pixel_white.drawString(g, Lang.Lv + "." + objCur.Lv, xDia + wDia - 2, yDia + 20, 1);
	}

	public void paintInfo(mGraphics g, MainItem itemCur, mVector infoSS, int x, int y, int w, int h)
	{
		GameCanvas.resetTrans(g);
		AvMain.paint_MainTab(g, x, y, w, h, 1, hDia / wItem - 1, wItem + w2cmd, isPaintDarkBg: true);
		if (itemCur == null)
		{
			return;
		}
		g.setClip(x, y, w, h);
		itemCur.paintName(g, x + 2 + xCmInfo, y + 2, 0);
		// The detail lines start below the name line and scroll by listInfo.cmx inside their own
		// clip.
		int num = y + GameCanvas.hText + 5;
		g.setClip(x, num, w, h - GameCanvas.hText - 5);
		g.translate(0, -listInfo.cmx);
		int num2 = 0;
		for (int i = 0; i < itemCur.vecInfo.size(); i++)
		{
			infoShow infoShow = (infoShow)itemCur.vecInfo.elementAt(i);
			int num3 = x;
			if (infoShow.type == 1)
			{
				if (infoShow.align == 1)
				{
					num3 = x + w - 1;
				}
				else if (infoShow.align == 2)
				{
					num3 = x + w / 2;
				}
				infoShow.paintTypeIcon(g, num3, num + num2);
				int num4 = GameCanvas.hText;
				// An icon row is as tall as its icon or one text line, whichever is greater.
				if (num4 < infoShow.imgIcon.frameHeight)
				{
					num4 = infoShow.imgIcon.frameHeight;
				}
				num += num4;
			}
			else
			{
				if (infoShow.align == 1)
				{
					num3 = x + w;
				}
				else
				{
					num3 = x + 2;
				}
				infoShow.paintTypeStr(g, num3, num + num2, w);
				num += GameCanvas.hText;
			}
		}
		GameCanvas.resetTrans(g);
	}

	public void paintSelect_sub(mGraphics g, int select_item, int numw, int numh)
	{
		g.setClip(xDia, yDia, wDia, hDia);
		xSelect_sub = mposEquip[select_item][0];
		ySelect_sub = mposEquip[select_item][1];
		g.drawImage(AvMain.imgFocus_rec, xSelect_sub, ySelect_sub, 0);
		paintSelect_sword(g, select_item, xSelect_sub, ySelect_sub, yDia, hDia, wItem, 0);
		GameCanvas.resetTrans(g);
	}

	private int xSelect_sub;

	private int ySelect_sub;

	public void paintSelect_sword(mGraphics g, int select_item, int x, int y, int y0, int h, int wItem, int cmx)
	{
		if (select_item >= 0)
		{
			GameCanvas.resetTrans(g);
			// The pointer is drawn only while the slot lies vertically inside the visible area.
			if (y - cmx >= y0 && y - cmx <= y0 + h)
			{
				// It bobs 5 to 10 pixels over a 6-tick cycle.
				int num = GameCanvas.gameTick % 6 + 5;
				g.drawImage(AvMain.imgFocus, x - wItem + num, y - wItem - cmx + num, 0);
			}
		}
	}

	/// <summary>
	/// Three passes in this order: slot backgrounds, then item icons, then slot frames on top.
	/// </summary>
	public void paintEquipbox(mGraphics g, int xTab, int yTab, int numW, int numH)
	{
		int num = 0;
		int num2 = 0;
		if (AvMain.imgTab[6] != null)
		{
			num2 = mImage.getImageWidth(AvMain.imgTab[6].image);
			num = mImage.getImageHeight(AvMain.imgTab[6].image);
		}
		for (int i = 0; i < numH; i++)
		{
			for (int j = 0; j < numW; j++)
			{
				int num3 = Tab_MyInfo.maxNumEquip;
				if (isPaintFashion)
				{
					num3 = Tab_MyInfo.maxNumFashion;
				}
				if (i * numW + j < num3)
				{
					int num4 = xTab + w2cmd + j * (wItem + w2cmd);
					int num5 = yTab + w2cmd + i * (wItem + w2cmd);
					if (isPaintFashion)
					{
						if (i * numW + j < 4)
						{
							// The background image is a vertical strip split into maxNumEquip
							// equal cells, one per slot.
							g.drawRegion(AvMain.imgTab[6], 0, (i * numW + j) * (num / Tab_MyInfo.maxNumEquip), num2, num / Tab_MyInfo.maxNumEquip, 0, num4 + wItem / 2, num5 + wItem / 2, mGraphics.VCENTER | mGraphics.HCENTER);
						}
						else
						{
							// Costume slots from index 4 onward take their cells from a second
							// strip, starting again at its first cell.
							int num6 = i * numW + j - 4;
							g.drawRegion(AvMain.imgTab[21], 0, num6 * (num / Tab_MyInfo.maxNumEquip), num2, num / Tab_MyInfo.maxNumEquip, 0, num4 + wItem / 2, num5 + wItem / 2, mGraphics.VCENTER | mGraphics.HCENTER);
						}
					}
					else
					{
						g.drawRegion(AvMain.imgTab[6], 0, (i * numW + j) * (num / Tab_MyInfo.maxNumEquip), num2, num / Tab_MyInfo.maxNumEquip, 0, num4 + wItem / 2, num5 + wItem / 2, mGraphics.VCENTER | mGraphics.HCENTER);
					}
				}
			}
		}
		// This walks mposEquip.Length entries, so the list is read at every index up to the
		// equipment slot count.
		for (int k = 0; k < mposEquip.Length; k++)
		{
			MainItem mainItem = null;
			mVector mVector = vecEquip;
			if (isPaintFashion)
			{
				mVector = vecFashion;
			}
			mainItem = (MainItem)mVector.elementAt(k);
			if (mainItem != null)
			{
				// An item is placed by its own slot index, not by its position in the list.
				int x = mposEquip[(int)mainItem.idPaintEquip][0];
				int y = mposEquip[(int)mainItem.idPaintEquip][1];
				mainItem.paint(g, x, y, wItem, isPaintbg: true, isPaintnum: true);
			}
		}
		for (int l = 0; l < numH; l++)
		{
			for (int m = 0; m < numW; m++)
			{
				int num7 = Tab_MyInfo.maxNumEquip;
				if (isPaintFashion)
				{
					num7 = Tab_MyInfo.maxNumFashion;
				}
				if (l * numW + m < num7)
				{
					int num8 = xTab + w2cmd + m * (wItem + w2cmd);
					int num9 = yTab + w2cmd + l * (wItem + w2cmd);
					g.drawRegion(AvMain.imgTab[4], 0, 0, mImage.getImageWidth(AvMain.imgTab[4].image), mImage.getImageHeight(AvMain.imgTab[4].image), 0, num8, num9, 0);
				}
			}
		}
	}

	public void initCmd(int x, int y)
	{
		cmdFashion = new iCommand(Lang.cmdFashion, 4, this);
		if (GameCanvas.isTouch || GameCanvas.isTouchAndKey())
		{
			cmdFashion.setPosBtn(x, y, iCommand.wButtonCmd, iCommand.hButtonCmd, Lang.cmdFashion);
		}
		else
		{
			// Without touch, the button goes to the bottom-left corner, across from the close
			// button at the bottom-right.
			cmdFashion.setPosBtn(0, MotherCanvas.h - iCommand.hButtonCmd - 1, iCommand.wButtonCmd, iCommand.hButtonCmd, Lang.cmdFashion);
		}
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 4:
			// Toggles between the equipment and costume grids. The caption names the grid a press
			// switches to.
			isPaintFashion = !isPaintFashion;
			if (isPaintFashion)
			{
				cmdFashion.caption = Lang.Tab_trangbi;
				// The costume grid can have fewer slots, so the selection is pulled inside it
				// before the item is looked up again.
				if (idSelect > Tab_MyInfo.maxNumFashion - 1)
				{
					idSelect = Tab_MyInfo.maxNumFashion - 1;
				}
			}
			else
			{
				cmdFashion.caption = Lang.cmdFashion;
			}
			getItemCurNew();
			break;
		}
		base.commandPointer(index, subIndex);
	}

	public override void doClose()
	{
		base.doClose();
		isShow = false;
	}
}
