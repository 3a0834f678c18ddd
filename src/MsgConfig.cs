/*
 * A settings dialog lists option rows (rare pickup, HP and MP percentages, music, sound, hat, low
 * graphics, gamepad, plus a ninth screen flag on PC) and lets the user toggle them by keys or
 * pointer. setinfoConfig must run before update, paint or input, because it builds mpos, the list,
 * both text fields and isCheck. The settings themselves live in static fields of other classes,
 * and isCheck is only a painted mirror that is rebuilt after each toggle. Command 2 validates the
 * HP/MP fields and stores a 7-byte "MAIN_CONFIG" record in the same order loadRmsConfig reads it
 * back, then syncs music and closes.
 */
using System;

public class MsgConfig : MsgDialog
{
	/// <summary>
	/// Copied into GameScreen.player.isShowHat whenever it is toggled or loaded.
	/// </summary>
	public static bool isPaintHat = true;

	/// <summary>
	/// perHP and perMP are kept within 10..99 by setperHPMP; 70 and 40 are both the defaults and
	/// the fallback when parsing fails.
	/// </summary>
	public static sbyte perHP = 70;

	public static sbyte perMP = 40;

	private bool isPlayMusic;

	public iCommand cmdChoose;

	private TField tf_autoHP;

	private TField tf_autoMP;

	/// <summary>
	/// Number of selectable rows, 8 or 9 on PC; it must equal mpos.Length because updatekey indexes
	/// mpos with idSelect bounded by sizeOption - 1.
	/// </summary>
	private int sizeOption = 8;

	private bool isPC_x2 = true;

	/// <summary>
	/// One entry per row: [checkbox x, row y], both before the list's scroll offset is applied.
	/// </summary>
	private int[][] mpos = new int[0][];

	/// <summary>
	/// Per-row paint state in the same order as mpos: 0 draws an empty box and 1 a filled one; the
	/// HP/MP percentages (at least 10) draw no box.
	/// </summary>
	private int[] isCheck = new int[7];

	public MsgConfig()
	{
	}

	public void setinfoConfig()
	{
		fontDia = mFont.pixel_black;
		beginDia();
		this.cmdList = new mVector();
		iCommand cmd = new iCommand(Lang.xong, 2, this);
		this.cmdList.addElement(cmd);
		this.wDia = 120;
		this.hDia = 130;
		this.xDia = MotherCanvas.hw - this.wDia / 2;
		this.yDia = MotherCanvas.hh - this.hDia / 2 - 5;
		// Rows fall into three groups with extra gaps, leaving room for the headers paint draws
		// above rows 0, 3 and 5; for example row 3 sits at yNew + 93.
		int xNew = this.xDia + this.wDia - 12;
		int yNew = this.yDia + 2;
		this.sizeOption = 8;
		if (GameCanvas.isPc())
		{
			this.sizeOption = 9;
			// PC adds a ninth row at yNew + 183.
			this.mpos = new int[][] { new int[] { xNew, yNew + 15 }, new int[] { xNew, yNew + 30 + 5 }, new int[] { xNew, yNew + 50 + 5 + 4 }, new int[] { xNew, yNew + 85 + 8 }, new int[] { xNew, yNew + 100 + 8 }, new int[] { xNew, yNew + 130 + 8 }, new int[] { xNew, yNew + 145 + 8 }, new int[] { xNew, yNew + 160 + 8 }, new int[] { xNew, yNew + 175 + 8 } };
		}
		else
		{
			this.mpos = new int[][] { new int[] { xNew, yNew + 15 }, new int[] { xNew, yNew + 30 + 5 }, new int[] { xNew, yNew + 50 + 5 + 4 }, new int[] { xNew, yNew + 85 + 8 }, new int[] { xNew, yNew + 100 + 8 }, new int[] { xNew, yNew + 130 + 8 }, new int[] { xNew, yNew + 145 + 8 }, new int[] { xNew, yNew + 160 + 8 } };
		}
		this.cmdClose = new iCommand(Lang.close, 2, this);
		int xCmd = this.xDia + this.wDia - MainTab.fra_closeTab.frameWidth;
		int yCmd = this.yDia - MainTab.fra_closeTab.frameHeight - 1 - 5;
		// Touch layouts show close as an image caption above the dialog's top-right corner;
		// key-only layouts use bottom buttons and are the only case where cmdChoose is created.
		if (GameCanvas.isTouch || GameCanvas.isTouchAndKey())
		{
			this.cmdClose.setPos_FraCaption(xCmd, yCmd, Lang.close, MainTab.fra_closeTab, 2, 0);
		}
		else
		{
			this.cmdClose.setPosBtn(MotherCanvas.w - iCommand.wButtonCmd - 1, MotherCanvas.h - iCommand.hButtonCmd - 1, iCommand.wButtonCmd, iCommand.hButtonCmd, Lang.close);
			this.cmdChoose = new iCommand(Lang.close, 2, this);
			this.cmdChoose.setPosBtn(MotherCanvas.hw - iCommand.wButtonCmd / 2, MotherCanvas.h - iCommand.hButtonCmd - 1, iCommand.wButtonCmd, iCommand.hButtonCmd, Lang.change);
		}
		// With hDia 130 this gives 60, or 75 on PC, passed to ListNew.
		int xL = 190 - this.hDia;
		if (GameCanvas.isPc())
		{
			xL += 15;
		}
		this.list = new ListNew(this.xDia + 10, this.yDia, this.wDia - 20, this.hDia, 0, 0, xL, updateKey: true);
		// Runs before the text fields exist, so it only clamps the statics; the fields are then
		// created from the clamped values.
		this.setperHPMP(0, isTF: false);
		int widthTF = 30;
		int xTF = this.xDia + this.wDia - widthTF;
		// The fields line up 3 pixels above rows 1 and 2; two characters at most keeps numeric
		// input within 0..99.
		this.tf_autoHP = new TField(string.Empty, xTF, this.mpos[1][1] - 3, widthTF);
		this.tf_autoHP.setIputType(TField.INPUT_TYPE_NUMERIC);
		this.tf_autoHP.setText(string.Concat(MsgConfig.perHP, string.Empty));
		this.tf_autoHP.setMaxTextLenght(2);
		this.tf_autoMP = new TField(string.Empty, xTF, this.mpos[2][1] - 3, widthTF);
		this.tf_autoMP.setIputType(TField.INPUT_TYPE_NUMERIC);
		this.tf_autoMP.setText(string.Concat(MsgConfig.perMP, string.Empty));
		this.tf_autoMP.setMaxTextLenght(2);
		this.idSelect = 0;
		if (GameCanvas.isPc())
		{
			// The PC screen flag is loaded from storage before it is copied into isCheck.
			this.isPC_x2 = SaveRms.loadLvScr();
			this.isCheck = new int[9]
			{
				(GameScreen.isPickRare ? 1 : 0),
				MsgConfig.perHP,
				MsgConfig.perMP,
				(mSound.isMusic ? 1 : 0),
				(mSound.isSound ? 1 : 0),
				(MsgConfig.isPaintHat ? 1 : 0),
				(GameMidlet.lowGraphic ? 1 : 0),
				(PaintInfoGameScreen.isGamePad ? 1 : 0),
				(this.isPC_x2 ? 1 : 0)
			};
		}
		else
		{
			this.isCheck = new int[8]
			{
				(GameScreen.isPickRare ? 1 : 0),
				MsgConfig.perHP,
				MsgConfig.perMP,
				(mSound.isMusic ? 1 : 0),
				(mSound.isSound ? 1 : 0),
				(MsgConfig.isPaintHat ? 1 : 0),
				(GameMidlet.lowGraphic ? 1 : 0),
				(PaintInfoGameScreen.isGamePad ? 1 : 0)
			};
		}
	}

	public override void keypress(int keyCode)
	{
		// Keys go to whichever percentage field has focus, then to the base dialog.
		if (this.tf_autoHP.isFocused())
		{
			this.tf_autoHP.keyPressed(keyCode);
		}
		else if (this.tf_autoMP.isFocused())
		{
			this.tf_autoMP.keyPressed(keyCode);
		}
		base.keypress(keyCode);
	}

	public override void updatekey()
	{
		if (this.sizeOption <= 0)
		{
			return;
		}
		bool isChanged = false;
		if (GameCanvas.keyMove(1))
		{
			this.idSelect--;
			GameCanvas.clearKeyMove(1);
			isChanged = true;
		}
		else if (GameCanvas.keyMove(3))
		{
			this.idSelect++;
			GameCanvas.clearKeyMove(3);
			isChanged = true;
		}
		// The last valid index, sizeOption - 1, is passed as the bound.
		this.idSelect = AvMain.resetSelect(this.idSelect, this.sizeOption - 1, isreset: false);
		if (isChanged)
		{
			// Scrolls so the selected row ends near the bottom; for example row 7 on phone gives
			// yNew + 168 - 130.
			this.list.setToX(this.mpos[this.idSelect][1] - this.hDia);
		}
		// Focus follows the selection, so keypress sends typed digits to the field of row 1 or 2.
		if (!GameCanvas.isTouch && this.idSelect != 1 && this.idSelect != 2)
		{
			this.tf_autoHP.setFocus(isFocus: false);
			this.tf_autoMP.setFocus(isFocus: false);
		}
		if (this.idSelect == 1)
		{
			if (!this.tf_autoHP.isFocused())
			{
				this.tf_autoHP.setFocus(isFocus: true);
				this.tf_autoMP.setFocus(isFocus: false);
			}
		}
		else if (this.idSelect == 2 && !this.tf_autoMP.isFocused())
		{
			this.tf_autoHP.setFocus(isFocus: false);
			this.tf_autoMP.setFocus(isFocus: true);
		}
		// Reparses the fields every frame without rewriting their text, so partial typing
		// survives; an empty field makes parsing throw and resets the statics to 70/40.
		this.setperHPMP(2, isTF: true);
		if (GameCanvas.keyFire())
		{
			this.setSelect();
			GameCanvas.clearKeyFire();
			GameCanvas.clearKeyEnter();
		}
		if (this.cmdClose != null && GameCanvas.keyMyHold[13])
		{
			this.cmdClose.perform();
			GameCanvas.clearKeyHold(13);
		}
	}

	/// <summary>
	/// Reads the record in the order commandPointer writes it; a shorter record throws after the
	/// earlier entries were already applied, and the error is only logged.
	/// </summary>
	public static void loadRmsConfig()
	{
		try
		{
			sbyte[] rms = GameMidlet.loadRMS("MAIN_CONFIG");
			if (rms != null)
			{
				GameScreen.isPickRare = rms[0] == 1;
				MsgConfig.perHP = rms[1];
				MsgConfig.perMP = rms[2];
				mSound.isMusic = rms[3] == 1;
				mSound.isSound = rms[4] == 1;
				MsgConfig.isPaintHat = rms[5] == 1;
				if (GameScreen.player != null)
				{
					GameScreen.player.isShowHat = MsgConfig.isPaintHat;
				}
				PaintInfoGameScreen.isGamePad = rms[6] == 1;
				PaintInfoGameScreen.setIsGamePad(PaintInfoGameScreen.isGamePad);
				// Low graphics is not in this record and is loaded separately.
				SaveRms.loadlowGraphic();
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr(e.StackTrace);
		}
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 2:
			// Commits the typed percentages before they are written into the record.
			this.setperHPMP(1, isTF: true);
			try
			{
				sbyte[] rms = new sbyte[7]
				{
					(sbyte)(GameScreen.isPickRare ? 1 : 0),
					MsgConfig.perHP,
					MsgConfig.perMP,
					(sbyte)(mSound.isMusic ? 1 : 0),
					(sbyte)(mSound.isSound ? 1 : 0),
					(sbyte)(MsgConfig.isPaintHat ? 1 : 0),
					(sbyte)(PaintInfoGameScreen.isGamePad ? 1 : 0)
				};
				GameMidlet.saveRMS("MAIN_CONFIG", rms);
			}
			catch (Exception e)
			{
				mSystem.printlnErr(e.StackTrace);
			}
			SaveRms.savelowGraphic();
			this.stopMusic();
			MsgDialog.closeDialog();
			break;
		// Reached from the notice shown after changing the PC screen flag: it deletes all stored
		// records and destroys the midlet.
		case 11:
			GameMidlet.delAllRms();
			GameMidlet.instance.destroy();
			break;
		}
	}

	/// <summary>
	/// Brings playback in line with isMusic; isPlayMusic keeps music from being restarted on every
	/// call while it stays enabled.
	/// </summary>
	public void stopMusic()
	{
		if (!mSound.isMusic)
		{
			mSound.stopAll();
			this.isPlayMusic = false;
		}
		else if (!this.isPlayMusic)
		{
			mSound.idCurent = -1;
			LoadMap.PlayMusicLang();
			this.isPlayMusic = true;
		}
	}

	/// <summary>
	/// Toggles the setting for idSelect; rows 1 and 2 have no toggle because they are text fields.
	/// </summary>
	public void setSelect()
	{
		if (this.idSelect == 0)
		{
			GameScreen.isPickRare = !GameScreen.isPickRare;
		}
		else if (this.idSelect == 3)
		{
			mSound.isMusic = !mSound.isMusic;
		}
		else if (this.idSelect == 4)
		{
			mSound.isSound = !mSound.isSound;
		}
		else if (this.idSelect == 5)
		{
			MsgConfig.isPaintHat = !MsgConfig.isPaintHat;
			if (GameScreen.player != null)
			{
				GameScreen.player.isShowHat = MsgConfig.isPaintHat;
			}
		}
		else if (this.idSelect == 6)
		{
			GameMidlet.lowGraphic = !GameMidlet.lowGraphic;
		}
		else if (this.idSelect == 7)
		{
			PaintInfoGameScreen.isGamePad = !PaintInfoGameScreen.isGamePad;
			PaintInfoGameScreen.setIsGamePad(PaintInfoGameScreen.isGamePad);
		}
		else if (this.idSelect == 8 && GameCanvas.isPc())
		{
			// The flag is saved at once, and the notice offers only command 11.
			this.isPC_x2 = !this.isPC_x2;
			SaveRms.saveLvScr(this.isPC_x2);
			mVector cmd = new mVector();
			iCommand cmdN = new iCommand(Lang.exit, 11, this);
			cmd.addElement(cmdN);
			GameCanvas.Start_Normal_DiaLog(Lang.pcSizeNoti, cmd, false, false);
		}
		// Rebuilt so paint shows the new states.
		if (GameCanvas.isPc())
		{
			this.isCheck = new int[9]
			{
				(GameScreen.isPickRare ? 1 : 0),
				MsgConfig.perHP,
				MsgConfig.perMP,
				(mSound.isMusic ? 1 : 0),
				(mSound.isSound ? 1 : 0),
				(MsgConfig.isPaintHat ? 1 : 0),
				(GameMidlet.lowGraphic ? 1 : 0),
				(PaintInfoGameScreen.isGamePad ? 1 : 0),
				(this.isPC_x2 ? 1 : 0)
			};
		}
		else
		{
			this.isCheck = new int[8]
			{
				(GameScreen.isPickRare ? 1 : 0),
				MsgConfig.perHP,
				MsgConfig.perMP,
				(mSound.isMusic ? 1 : 0),
				(mSound.isSound ? 1 : 0),
				(MsgConfig.isPaintHat ? 1 : 0),
				(GameMidlet.lowGraphic ? 1 : 0),
				(PaintInfoGameScreen.isGamePad ? 1 : 0)
			};
		}
		// Lets a music toggle take effect immediately.
		this.stopMusic();
	}

	/// <summary>
	/// With isTF true the values are parsed from the fields; then both are clamped, so "5" becomes
	/// 10. With isTF false the clamped values are written back into any fields that exist.
	/// </summary>
	private void setperHPMP(int i, bool isTF)
	{
		try
		{
			if (isTF)
			{
				MsgConfig.perHP = sbyte.Parse(this.tf_autoHP.getText());
				MsgConfig.perMP = sbyte.Parse(this.tf_autoMP.getText());
			}
			if (MsgConfig.perHP < 10)
			{
				MsgConfig.perHP = 10;
			}
			if (MsgConfig.perHP > 99)
			{
				MsgConfig.perHP = 99;
			}
			if (MsgConfig.perMP < 10)
			{
				MsgConfig.perMP = 10;
			}
			if (MsgConfig.perMP > 99)
			{
				MsgConfig.perMP = 99;
			}
		}
		catch (Exception)
		{
			MsgConfig.perHP = 70;
			MsgConfig.perMP = 40;
		}
		if (!isTF)
		{
			if (this.tf_autoHP != null)
			{
				this.tf_autoHP.setText(string.Concat(MsgConfig.perHP, string.Empty));
			}
			if (this.tf_autoMP != null)
			{
				this.tf_autoMP.setText(string.Concat(MsgConfig.perMP, string.Empty));
			}
		}
	}

	public override void update()
	{
		base.update();
		// Order matters: camera first, then keys, which may scroll or refocus, then the fields.
		this.list.moveCamera();
		this.updatekey();
		this.tf_autoHP.update();
		this.tf_autoMP.update();
		// The fields receive the list's scroll offset so their drawing and hit areas move with the
		// rows.
		if (this.list.cmx > 0)
		{
			this.tf_autoHP.setcmx(this.list.cmx);
			this.tf_autoMP.setcmx(this.list.cmx);
		}
	}

	public override void paint(mGraphics g)
	{
		AvMain.paint_MainTab(g, this.xDia, this.yDia, this.wDia, this.hDia, 0, 6, 19, isPaintDarkBg: true);
		AvMain.paintTabName(g, this.xDia, this.yDia - 5, this.wDia, Lang.setting, 0);
		if (GameCanvas.isTouch || GameCanvas.isTouchAndKey())
		{
			this.cmdClose.paintImage(g, this.cmdClose.xCmd, this.cmdClose.yCmd, 1);
		}
		else
		{
			this.cmdClose.paint(g, this.cmdClose.xCmd, this.cmdClose.yCmd);
			this.cmdChoose.paint(g, this.cmdChoose.xCmd, this.cmdChoose.yCmd);
		}
		// Rows are clipped to the dialog and shifted up by the scroll offset.
		g.setClip(this.xDia, this.yDia, this.wDia, this.hDia);
		g.translate(0, -this.list.cmx);
		if (!GameCanvas.isTouch && !GameCanvas.isTouchAndKey())
		{
			// Key-only layouts highlight the selected row with a 15-pixel band.
			g.setColor(color_gray_light_bg);
			g.fillRect(this.xDia, this.mpos[this.idSelect][1], this.wDia, 15);
		}
		int dySc = 13;
		// Group headers are drawn 13 pixels above rows 0, 3 and 5.
		mFont.tahoma_7b_white.drawString(g, Lang.auto, this.xDia + this.wDia / 2, this.mpos[0][1] - dySc, 2);
		mFont.tahoma_7b_white.drawString(g, Lang.sound, this.xDia + this.wDia / 2, this.mpos[3][1] - dySc, 2);
		mFont.tahoma_7b_white.drawString(g, Lang.tuychinh, this.xDia + this.wDia / 2, this.mpos[5][1] - dySc, 2);
		for (int i = 0; i < this.mpos.Length; i++)
		{
			// Lang.strOption needs at least mpos.Length entries.
			mFont.pixel_white.drawString(g, Lang.strOption[i], this.xDia + 2, this.mpos[i][1], 0);
			if (this.isCheck[i] < 2)
			{
				g.setColor(color_brown);
				g.fillRect(this.mpos[i][0], this.mpos[i][1] + 3, 10, 10);
				if (this.isCheck[i] == 1)
				{
					g.setColor(color_yellow_lemon);
					g.fillRect(this.mpos[i][0] + 2, this.mpos[i][1] + 5, 6, 6);
				}
			}
		}
		if (this.tf_autoHP != null)
		{
			this.tf_autoHP.paintNew(g);
			// The percent sign is drawn inside the right end of each field.
			mFont.pixel_yellow.drawString(g, "%", this.tf_autoHP.x + this.tf_autoHP.width - 13, this.tf_autoHP.y + 5, 0);
		}
		if (this.tf_autoMP != null)
		{
			this.tf_autoMP.paintNew(g);
			mFont.pixel_yellow.drawString(g, "%", this.tf_autoMP.x + this.tf_autoMP.width - 13, this.tf_autoMP.y + 5, 0);
		}
		// Undoes the translate so later painting is not shifted.
		GameCanvas.resetTrans(g);
	}

	public override void updatePointer()
	{
		this.cmdClose.updatePointer();
		this.list.update_Pos_UP_DOWN();
		for (int i = 0; i < this.mpos.Length; i++)
		{
			// The hit box is the 10×10 checkbox moved by the scroll offset; clearing isPointerDown
			// makes one press toggle only once.
			if (GameCanvas.isPoint(this.mpos[i][0], this.mpos[i][1] - this.list.cmx, 10, 10, 0) && GameCanvas.isPointerDown[0])
			{
				this.idSelect = i;
				this.setSelect();
				GameCanvas.isPointerDown[0] = false;
			}
		}
		this.tf_autoHP.updatePointer();
		this.tf_autoMP.updatePointer();
		base.updatePointer();
	}
}
