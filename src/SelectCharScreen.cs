/// <summary>
/// Shows the character entries held in vecChar on map 30, each placed at a fixed tile position, and
/// sends the chosen one to the server. Show loads the map and background, then moves each entry to
/// the matching row of mPosPlayer. Every update reads the entry at selected into ofocus and centres
/// the camera on it. updatekey moves selected within the list, and paint draws a bobbing marker
/// over ofocus. Choosing the play command sends ofocus.ID, so a choice can only be sent after
/// update has set ofocus.
/// </summary>
public class SelectCharScreen : MainScreen
{
	/// <summary>
	/// Shared list of entries, read as Other_Players, with null entries skipped. Show indexes
	/// mPosPlayer by list position, so the list must hold no more than numchar entries.
	/// </summary>
	public static mVector vecChar = new mVector("SelectCharScreen vecChar");

	public sbyte numchar;

	/// <summary>
	/// One row per character: column 0 is x and column 1 is y, both in pixels.
	/// </summary>
	public static int[][] mPosPlayer = mSystem.new_M_Int(3, 2);

	public sbyte selected;

	private int x;

	private int y;

	private int w;

	private int h;

	private int dx;

	public iCommand cmdBack;

	public iCommand cmdPlay;

	private Other_Players ofocus;

	public SelectCharScreen()
	{
		cmdPlay = new iCommand(Lang.choose, 0, this);
		cmdBack = new iCommand(Lang.back, 1, this);
		w = MotherCanvas.h / 4;
		h = MotherCanvas.h / 3;
		x = 10;
		y = MotherCanvas.h / 4;
		dx = 30;
		numchar = 3;
		selected = 0;
		mPosPlayer = mSystem.new_M_Int(numchar, 2);
		setPos();
	}

	private void setPos()
	{
		// All three characters stand on tile row 10, in tile columns 3, 20 and 27. Each tile index
		// is turned into pixels by multiplying it by the tile width.
		mPosPlayer[0][0] = 3 * LoadMap.wTile;
		mPosPlayer[0][1] = 10 * LoadMap.wTile;
		mPosPlayer[1][0] = 20 * LoadMap.wTile;
		mPosPlayer[1][1] = 10 * LoadMap.wTile;
		mPosPlayer[2][0] = 27 * LoadMap.wTile;
		mPosPlayer[2][1] = 10 * LoadMap.wTile;
	}

	public void setPosCmd()
	{
		cmdPlay.setPosBtn(0, 10, iCommand.wButtonCmd, iCommand.hButtonCmd, cmdPlay.caption);
		cmdBack.setPosBtn(0, 10, iCommand.wButtonCmd, iCommand.hButtonCmd, cmdBack.caption);
	}

	public void setCmd()
	{
		left = cmdPlay;
		right = cmdBack;
	}

	public override void commandPointer(int index, int subIndex)
	{
		// Index 0 comes from cmdPlay and index 1 from cmdBack, as set in the constructor. Both
		// cases still fall through to the base handler.
		switch (index)
		{
		case 0:
			doselectChar();
			break;
		case 1:
			GameCanvas.loginScr.Show();
			break;
		}
		base.commandPointer(index, subIndex);
	}

	public override void update()
	{
		base.update();
		ofocus = (Other_Players)vecChar.elementAt(selected);
		if (ofocus != null)
		{
			// Subtracting half the screen size keeps the focused character in the middle of the
			// view.
			cameraMain.moveCamera(ofocus.x - MotherCanvas.hw, ofocus.y - MotherCanvas.hh);
		}
		cameraMain.UpdateCamera();
	}

	public override void paint(mGraphics g)
	{
		g.setColor(color_black);
		g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
		g.translate(-cameraMain.xCam, -cameraMain.yCam);
		MapBackGround.paintBg(g);
		GameCanvas.loadmap.paint(g, false);
		for (int j = 0; j < vecChar.size(); j++)
		{
			Other_Players player = (Other_Players)vecChar.elementAt(j);
			if (player != null)
			{
				// Painting also advances each character's own update, so their animation runs only
				// while this screen paints.
				player.update();
				player.paint(g);
			}
		}
		if (ofocus != null && ofocus.chat == null)
		{
			// The offset cycles from 5 to 10 every six ticks. For example, at gameTick 13 it is 13
			// % 6 + 5 = 6, which puts the marker at y - 49.
			int num = GameCanvas.gameTick % 6 + 5;
			// The facing direction chooses both the anchor and the frame, so the marker flips to
			// match the character.
			int trans = ((ofocus.Direction != 0) ? (mGraphics.LEFT | mGraphics.BOTTOM) : (mGraphics.RIGHT | mGraphics.BOTTOM));
			int frame = ((ofocus.Direction != 0) ? 2 : 0);
			g.drawRegion(AvMain.imgFocus, 0, 0, 15, 15, frame, ofocus.x, ofocus.y - 55 + num, trans);
		}
		base.paint(g);
	}

	public override void updatekey()
	{
		base.updatekey();
		if (GameCanvas.keyMove(2))
		{
			// Key 2 steps left and stops at 0. Key 0 steps right and stops at the last entry.
			selected--;
			if (selected < 0)
			{
				selected = 0;
			}
			GameCanvas.clearKeyMove(2);
		}
		else if (GameCanvas.keyMove(0))
		{
			selected++;
			if (selected > vecChar.size() - 1)
			{
				selected = (sbyte)(vecChar.size() - 1);
			}
			GameCanvas.clearKeyMove(0);
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
	}

	public override void Show()
	{
		base.Show();
		setPosCmd();
		setCmd();
		// The map and background have to be loaded before the characters are placed on it.
		GameCanvas.loadmap.loadmap(30, -1, 0);
		MapBackGround.loadBg(0, 0);
		for (int i = 0; i < vecChar.size(); i++)
		{
			Other_Players player = (Other_Players)vecChar.elementAt(i);
			if (player != null)
			{
				player.x = mPosPlayer[i][0];
				player.y = mPosPlayer[i][1];
			}
		}
	}

	public void doselectChar()
	{
		if (ofocus != null)
		{
			GlobalService.gI().selectChar(ofocus.ID);
		}
	}
}
