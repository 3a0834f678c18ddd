/*
 * Shows an interaction popup for the focused object: a name button, with the object's head for
 * typeObject 0, and a small icon button at the top right. Popups wait in the static vecGiaoTiep
 * queue, and updateVec and paintVec drive only element 0. Each popup slides in from the right by
 * shrinking the offset dx to zero and takes input once fully in. When another popup is queued, it
 * slides back out and is removed, so the next one takes its place. The ok command calls
 * obj.Giaotiep(), and the other command moves the player's focus to the next target.
 */
using System;
public class PopupGiaoTiep : AvMain
{
	public static mVector vecGiaoTiep = new mVector("vecGiaoTiep");

	/// <summary>
	/// dx is the slide offset added when painting; maxdx is the width of both buttons plus the gap,
	/// so dx == maxdx places the popup fully off its resting spot to the right.
	/// </summary>
	private int x, y, wStr, h, wHead, dx, maxdx, wCmd, w2cmd, posStr;

	public MainObject obj;

	private mFont font;

	private bool isRemove;

	public iCommand cmd_GiaoTiep_ok;

	public iCommand cmd_GiaoTiep_change;

	/// <summary>
	/// 0 while sliding in or resting, 1 while sliding out.
	/// </summary>
	private sbyte stt;

	private int vx;

	public PopupGiaoTiep()
	{
		cmd_GiaoTiep_ok = new iCommand(Lang.ok, 0, this);
		cmd_GiaoTiep_change = new iCommand(Lang.cancel, 1, this);
	}

	/// <summary>
	/// index is the number each iCommand got in the constructor: 0 for ok, 1 for change.
	/// </summary>
	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 0:
			if (obj != null)
			{
				obj.Giaotiep();
			}
			break;
		case 1:
			if (GameScreen.player != null)
			{
				GameScreen.player.nextFocus();
			}
			break;
		}
		base.commandPointer(index, subIndex);
	}

	/// <summary>
	/// A null object, or a typeObject 0 object with an empty name, marks the popup for removal and
	/// clears the screen focus instead of laying it out.
	/// </summary>
	public void createGiaoTiep(MainObject obj)
	{
		if (obj == null)
		{
			isRemove = true;
			GameScreen.setObjFocus(null);
		}
		else if (obj.typeObject == 0 && obj.name.Equals(string.Empty))
		{
			isRemove = true;
			GameScreen.setObjFocus(null);
		}
		else
		{
			this.obj = obj;
			font = setTextColor(obj.colorName, 0);
			wCmd = 21;
			w2cmd = 2;
			// The icon button sits at the right edge, inset by the device offset; the name button
			// ends just left of it, and wHead reserves 20 pixels for the head drawn for typeObject
			// 0.
			x = MotherCanvas.w - wCmd - w2cmd - GameCanvas.getIPdx();
			y = 1 + GameCanvas.getIPdx();
			wStr = font.getWidth(obj.name) + 15;
			wHead = ((obj.typeObject == 0) ? 20 : 0);
			posStr = ((obj.typeObject != 0) ? 2 : 0);
			maxdx = wStr + wHead + wCmd + w2cmd;
			dx = maxdx;
			int xBtn = this.x - wStr - wHead;
			cmd_GiaoTiep_ok.setPosBtn(xBtn, y, wStr + wHead, wCmd, obj.name);
			cmd_GiaoTiep_change.setPos_OnlyIcon(this.x + w2cmd, y, wCmd, wCmd, PaintInfoGameScreen.imgBtn_icon[1], 2, PaintInfoGameScreen.imgBtn_focus_icon[1], 2, 1, 0);
			stt = 0;
			vx = 0;
		}
	}

	/// <summary>
	/// Animation and input both pause during character creation and cutscenes, while misc requests
	/// are pending, or while the info layer isn't painted.
	/// </summary>
	public override void update()
	{
		if (GameCanvas.currentScreen == GameCanvas.createCharScr || GameCanvas.currentScreen == GameCanvas.cutSceneScr)
		{
			return;
		}
		if (GameCanvas.requestPopup.vecRequest_mics.size() > 0)
		{
			return;
		}
		if (!PaintInfoGameScreen.isPaint())
		{
			return;
		}
		if (obj == null)
		{
			isRemove = true;
		}
		if (stt == 0)
		{
			if (dx > 0)
			{
				dx -= vx;
				if (dx < 0)
				{
					dx = 0;
				}
			}
			// Speed halves with the remaining distance but stays at least 2; from dx 100 the
			// offsets run 100, 50, 25, 13, 7, 4, 2, 0 over eight updates.
			vx = dx / 2;
			if (vx < 2)
			{
				vx = 2;
			}
			if (dx == 0)
			{
				cmd_GiaoTiep_ok.updatePointer();
				cmd_GiaoTiep_change.updatePointer();
				// Leaving starts in this same update: stt becomes 1, and the block below already
				// pushes dx out by 5.
				if (vecGiaoTiep.size() > 1)
				{
					stt = 1;
					vx = 5;
				}
			}
		}
		// The exit speeds up, with vx growing by 2 each update, and the popup is flagged once dx
		// passes maxdx.
		if (stt == 1)
		{
			dx += vx;
			vx += 2;
			if (dx > maxdx)
			{
				isRemove = true;
			}
		}
		// On PC, key slot 19 fires the change command and Enter the ok command, and each flag is
		// cleared so one press fires once; elsewhere, holding slot 13 on the game screen with no
		// dialog or menu cycles focus.
		if (GameCanvas.isPc())
		{
			if (GameCanvas.keyMyPressed[19])
			{
				cmd_GiaoTiep_change.perform();
				GameCanvas.keyMyPressed[19] = false;
			}
			if (GameCanvas.keyEnter())
			{
				cmd_GiaoTiep_ok.perform();
				GameCanvas.clearKeyEnter();
			}
		}
		else if (GameCanvas.currentScreen == GameCanvas.game && GameCanvas.currentDialog == null && !GameCanvas.menu.isShowMenu && GameCanvas.keyMyHold[13])
		{
			if (GameScreen.player != null)
			{
				GameScreen.player.nextFocus();
			}
			GameCanvas.clearKeyHold();
		}
	}

	public override void paint(mGraphics g)
	{
		if (GameCanvas.loadmap.mapThachDau())
		{
			return;
		}
		if (GameCanvas.currentScreen == GameCanvas.createCharScr || GameCanvas.currentScreen == GameCanvas.cutSceneScr)
		{
			return;
		}
		if (GameCanvas.requestPopup.vecRequest_mics.size() > 0)
		{
			return;
		}
		if (!PaintInfoGameScreen.isPaint())
		{
			return;
		}
		// Everything is drawn at its laid-out position plus dx; typeObject 1 objects draw neither
		// button.
		if (obj != null)
		{
			if (obj.typeObject != 1)
			{
				cmd_GiaoTiep_ok.paintOnlyCaption(g, cmd_GiaoTiep_ok.xCmd + dx, cmd_GiaoTiep_ok.yCmd, wHead, posStr);
			}
			if (obj.typeObject == 0)
			{
				// num lowers the head by one pixel while the ok button is selected.
				int num = 0;
				if (cmd_GiaoTiep_ok.isSelect)
				{
					num = 1;
				}
				obj.paintHead(g, cmd_GiaoTiep_ok.xCmd + 15 + dx, y + 28 + num, 0, 0);
			}
			if (obj.typeObject != 1)
			{
				cmd_GiaoTiep_change.paintIcon(g, cmd_GiaoTiep_change.xCmd + dx, cmd_GiaoTiep_change.yCmd, false, 1);
			}
		}
	}

	public static void paintVec(mGraphics g)
	{
		if (vecGiaoTiep.size() > 0)
		{
			PopupGiaoTiep popupGiaoTiep = (PopupGiaoTiep)vecGiaoTiep.elementAt(0);
			popupGiaoTiep.paint(g);
		}
	}

	public static void updateVec()
	{
		if (vecGiaoTiep.size() > 0)
		{
			PopupGiaoTiep popupGiaoTiep = (PopupGiaoTiep)vecGiaoTiep.elementAt(0);
			popupGiaoTiep.update();
			// Removal follows the head popup's own update, so the next queued popup starts moving
			// on the following update.
			if (popupGiaoTiep.isRemove)
			{
				vecGiaoTiep.removeElement(popupGiaoTiep);
			}
		}
	}

	public static void removeVec()
	{
		vecGiaoTiep.removeAllElements();
	}
}
