/*
 * Shows the player's skills as a scrollable tab, either as three linked columns of active skills
 * (typeTab_Skill 0) or as a grid of passive skills (1). The selection is mainSelect plus, in
 * active mode, typeVecFocus, which set_vecSkill turns into the focused list. getSkillCur resolves
 * skillCur from that list and binds the skill's actions through getMenuActionItem and setPosCmd.
 * Key and pointer handlers move the selection and then call getSkillCur, while paint reuses the
 * same layout arithmetic to draw cells, link bars, level badges and the selection frame. Commands
 * learn a skill or switch auto-use, which is kept in the static arrAutoUse and pushed to skills
 * and hotkeys.
 */
using UnityEngine;


public class Tab_Skill : MainTab
{
	public const sbyte SKILL_ACTIVE = 0;

	public const sbyte SKILL_PASSIVE = 1;

	/// <summary>
	/// Skill whose info and actions are shown; null when nothing valid is selected.
	/// </summary>
	private Skill_Info skillCur;

	private Skill_Info skillTest;

	public iCommand cmd_sendLearnSkill;

	public iCommand cmdAutoUse;

	public iCommand cmdCancelAutoUse;

	public iCommand cmd_cancelTest;

	public iCommand cmd_TestOk;

	public iCommand cmd_TestAdd;

	public iCommand cmd_testMinus;

	public sbyte typeTab_Skill;

	/// <summary>
	/// Top-left of the selection frame, cached by paintSelect and read later by setPosInfo and the
	/// sword cursor, so both follow the last painted frame.
	/// </summary>
	private int xSelect;

	private int ySelect;

	/// <summary>
	/// Vertical gap between active-skill rows; one row step is wSkillCur + w2Skill, which is 25
	/// with the constructor values.
	/// </summary>
	private int w2Skill;

	private int xPaintMainSkill;

	private int yPaintMainSkill;

	private int yPlus;

	private int xPaint_Active_Left;

	private int xPaint_Active_Right;

	/// <summary>
	/// Gap between the middle column and each side column, which is also the length of the link bar
	/// drawn across it.
	/// </summary>
	private int w_Active_Skill;

	private int numW_Passive;

	private int numH_Passive;

	private int w_Passive_Skill;

	private int wSkillCur;

	public mVector vecInfoSS = new mVector("vecInfoSS");

	public mVector vecSkill = new mVector("vecSkill");

	public mVector vecSkill_Left = new mVector("vecSkill_Left");

	public mVector vecSkill_Right = new mVector("vecSkill_Right");

	public mVector cmdList = new mVector("vecCmd");

	public ListNew list;

	public int sizeListSkill;

	public static mImage skill_dot;

	/// <summary>
	/// Which active column has focus: 0 left, 1 middle, 2 right. Passive mode ignores it.
	/// </summary>
	private sbyte typeVecFocus;

	/// <summary>
	/// One auto-use flag per slot of Skill_Info.vecPaint_Active_Sk: -1 is off and any other value
	/// (1 is written) is on. The array is shared by all instances and saved through SaveRms.
	/// </summary>
	public static short[] arrAutoUse = new short[]
	{
		-1,
		-1,
		-1,
		-1,
		-1
	};

	public Tab_Skill(string name, mVector vec, mVector vecLeft, mVector vecRight, sbyte typeTab)
	{
		this.typeTab = 3;
		this.typeTab_Skill = typeTab;
		if (this.typeTab_Skill == 0)
		{
			this.indexIconTab = 2;
		}
		else
		{
			this.indexIconTab = 3;
		}
		this.nameTab = name;
		this.vecSkill = vec;
		this.vecSkill_Left = vecLeft;
		this.vecSkill_Right = vecRight;
		this.initCmd();
		this.w2Skill = 5;
		this.yPlus = 20;
		this.wSkillCur = 20;
		// With a paint width of 160, the middle column sits 70 from the left edge and
		// w_Active_Skill is (80 - 20 - 10) / 2 = 25. The left column then starts at 25 and the
		// right at 115, so both side columns keep a 25-pixel margin.
		this.xPaintMainSkill = MainTab.xPaintInTab + MainTab.wPaintInTab / 2 - this.wSkillCur / 2;
		this.yPaintMainSkill = MainTab.yPaintInTab + this.yPlus;
		this.w_Active_Skill = (MainTab.wPaintInTab / 2 - this.wSkillCur - this.wSkillCur / 2) / 2;
		this.xPaint_Active_Left = this.xPaintMainSkill - this.wSkillCur - this.w_Active_Skill;
		this.xPaint_Active_Right = this.xPaintMainSkill + this.wSkillCur + this.w_Active_Skill;
	}

	public void setListTab(int size)
	{
		if (this.typeTab_Skill == 0)
		{
			// Scroll range is the content height minus the visible height below the header; e.g. 8
			// skills in a 120-high area give 8 * 25 - 100 = 100.
			int sizeScroll = size * (this.wSkillCur + this.w2Skill) - (MainTab.hPaintInTab - this.yPlus);
			this.list = new ListNew(MainTab.xPaintInTab, this.yPaintMainSkill, MainTab.wPaintInTab, MainTab.hPaintInTab - this.yPlus, 0, 0, sizeScroll, true);
		}
		else if (this.typeTab_Skill == 1 && this.typeTab_Skill == 1)
		{
			// Three columns, but at most numwItemBox - 1.
			this.numW_Passive = 3;
			if (this.numW_Passive >= MainTab.numwItemBox)
			{
				this.numW_Passive = MainTab.numwItemBox - 1;
			}
			// Rows round up: 7 skills in 3 columns give 3 rows.
			this.numH_Passive = (int)((sbyte)((size % this.numW_Passive != 0) ? (size / this.numW_Passive + 1) : (size / this.numW_Passive)));
			// Equal gaps at both sides and between cells: a width of 160 gives (160 - 60) / 4 =
			// 25.
			this.w_Passive_Skill = (MainTab.wPaintInTab - this.numW_Passive * this.wSkillCur) / (this.numW_Passive + 1);
			int sizeScroll2 = this.numH_Passive * (this.wSkillCur + this.w_Passive_Skill) - (MainTab.hPaintInTab - this.yPlus);
			this.list = new ListNew(MainTab.xPaintInTab, this.yPaintMainSkill, MainTab.wPaintInTab, MainTab.hPaintInTab - this.yPlus, 0, 0, sizeScroll2, true);
		}
	}

	public override void beginFocus()
	{
		base.beginFocus();
		this.cmdList.removeAllElements();
		this.setListTab(this.vecSkill.size());
		this.list.resetList();
		this.resetShowInfo();
		this.typeVecFocus = 1;
		// When isTouchNoOrPC() is false the first skill is selected at once; otherwise selection
		// starts at -1 with no commands until the pointer picks a cell.
		if (!GameCanvas.isTouchNoOrPC())
		{
			this.mainSelect = 0;
			if (this.vecSkill.size() > 0)
			{
				this.setPosCmd(this.getMenuActionItem());
			}
		}
		else
		{
			this.mainSelect = -1;
			this.setPosCmd(null);
			this.skillCur = null;
		}
	}

	private void initCmd()
	{
		this.cmd_sendLearnSkill = new iCommand(Lang.cmdAddSkillPoint, 2, this);
		this.cmdAutoUse = new iCommand(Lang.autoUse + "\n" + Lang.on, 3, this);
		this.cmdCancelAutoUse = new iCommand(Lang.autoUse + "\n" + Lang.off, 4, this);
	}

	public void getSkillCur(bool isSetList)
	{
		// Clears the current skill and its commands first, so any path that returns early leaves
		// skillCur null and cmdList empty.
		this.resetShowInfo();
		this.skillCur = null;
		this.cmdList.removeAllElements();
		if (isSetList)
		{
			if (this.typeTab_Skill == 0)
			{
				// Scrolls so the selected row becomes the last visible one. With 25-pixel rows and
				// a 100-high area, row 5 gives 125 - 75 = 50; the list's cmx serves as the
				// vertical offset.
				this.list.setToX(this.mainSelect * (this.wSkillCur + this.w2Skill) - (MainTab.hPaintInTab - this.yPlus - (this.wSkillCur + this.w2Skill)));
			}
			else
			{
				// Same rule per grid row: index 7 with 3 columns lies in row 2.
				this.list.setToX(this.mainSelect / this.numW_Passive * (this.wSkillCur + this.w_Passive_Skill) - (MainTab.hPaintInTab - this.yPlus - (this.wSkillCur + this.w_Passive_Skill)));
			}
			isSetList = false;
		}
		mVector mVector = this.set_vecSkill();
		// Index -1, or an index past the end of the focused list, leaves skillCur null and
		// unbinds the item commands.
		if (this.mainSelect >= 0 && (int)this.mainSelect < mVector.size())
		{
			this.resetInfoList(0);
			Skill_Info skill_Info = (Skill_Info)mVector.elementAt((int)this.mainSelect);
			// A skill with lv_require -1 cannot be selected; the early return keeps skillCur null
			// with no commands bound.
			if (skill_Info.lv_require == -1)
			{
				this.skillCur = null;
				return;
			}
			if (this.skillCur == null || this.skillCur != skill_Info)
			{
				this.skillCur = skill_Info;
				if (this.skillCur != null)
				{
					this.skillCur.setVecInfo(MainTab.wInfo);
					this.setPosCmd(this.getMenuActionItem());
				}
			}
		}
		else
		{
			this.setPosCmd(null);
		}
	}

	/// <summary>
	/// Expects mainSelect to be a valid index into the focused list, which getSkillCur checks and
	/// beginFocus ensures before calling. Besides returning the actions, it sets skillCur and sizes
	/// the info panel.
	/// </summary>
	public mVector getMenuActionItem()
	{
		mVector result = null;
		mVector mVector = this.set_vecSkill();
		Skill_Info skill_Info = null;
		skill_Info = (Skill_Info)mVector.elementAt((int)this.mainSelect);
		if (skill_Info.lv_require == -1)
		{
			this.skillCur = null;
			return null;
		}
		this.skillCur = skill_Info;
		if (this.skillCur != null)
		{
			this.setListTabInfo(this.skillCur.hItemInfo, 2);
			result = this.skillCur.getActionInven(this.typeTab_Skill);
			this.list_Info.resetList();
		}
		return result;
	}

	public override void setPosCmd(mVector vec)
	{
		this.left = null;
		this.center = null;
		this.cmdList.removeAllElements();
		// A null or empty list unbinds everything, which is how a missing selection hides the
		// buttons.
		if (vec == null || vec.size() == 0)
		{
			return;
		}
		// Too many actions collapse into the single menu command: on touch it is laid out at slot
		// 1, otherwise it becomes the center soft key.
		if (vec.size() > MainTab.sizeSetPos)
		{
			if (GameCanvas.isTouch)
			{
				this.cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, this.cmdMenu, 1, MainTab.sizeSetPos, 1);
				this.cmdList.addElement(this.cmdMenu);
			}
			else
			{
				this.center = this.cmdMenu;
			}
		}
		else
		{
			// Otherwise the action list itself becomes cmdList; touch lays out every command, and
			// keypad maps only the first three to left, center and right.
			this.cmdList = vec;
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
				if (GameCanvas.isTouch)
				{
					iCommand = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, iCommand, i, MainTab.sizeSetPos, this.cmdList.size());
				}
				else
				{
					if (i == 0)
					{
						this.left = iCommand;
					}
					if (i == 1)
					{
						this.center = iCommand;
					}
					if (i == 2)
					{
						this.right = iCommand;
					}
				}
			}
		}
	}

	public override void update()
	{
		base.update();
		// A scroll change this frame, or a held pointer, hides the info popup so it does not lag
		// behind the moving list.
		int cmx = this.list.cmx;
		this.list.moveCamera();
		if (this.list.cmx != cmx || this.list.pointerIsDowning)
		{
			this.resetShowInfo();
		}
		else
		{
			this.updateShowInfo();
		}
		if (this.skillCur != null)
		{
			this.update_cmy_Info(this.skillCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
			this.update_cmx_Info(this.skillCur);
		}
	}

	public override void updatekey()
	{
		base.updatekey();
		if (GameCanvas.currentScreen.getCurTypetab((sbyte)1))
		{
			// Fire on a selected skill remembers it in skillTest.
			if (this.skillCur != null && GameCanvas.keyFire())
			{
				this.skillTest = this.skillCur;
			}
			if (this.typeTab_Skill == 0)
			{
				this.updateKey_Active();
			}
			else if (this.typeTab_Skill == 1)
			{
				this.updateKey_Passive();
			}
		}
		else
		{
			// Outside the content tab type the selected skill is dropped, so no info is shown for
			// it.
			this.skillCur = null;
		}
	}

	private void updateKey_Active()
	{
		bool flag = false;
		if (GameCanvas.keyMove(2))
		{
			// Left and right move column focus within 0 to 2; stepping left of the left column
			// hands focus back to tab type 0.
			this.typeVecFocus -= 1;
			if (this.typeVecFocus < 0)
			{
				this.typeVecFocus = 0;
				GameCanvas.currentScreen.setTypeTab(0);
			}
			GameCanvas.clearKeyMove(2);
			flag = true;
		}
		if (GameCanvas.keyMove(0))
		{
			this.typeVecFocus += 1;
			if (this.typeVecFocus > 2)
			{
				this.typeVecFocus = 2;
			}
			GameCanvas.clearKeyMove(0);
			flag = true;
		}
		mVector mVector = this.set_vecSkill();
		if (GameCanvas.keyMove(1))
		{
			this.mainSelect -= 1;
			if (this.mainSelect < 0)
			{
				this.mainSelect = 0;
			}
			GameCanvas.clearKeyMove(1);
			flag = true;
		}
		else if (GameCanvas.keyMove(3))
		{
			this.mainSelect += 1;
			// Up and down move within the focused column, clamped to its ends. An empty column
			// clamps to -1, which getSkillCur treats as no selection.
			if ((int)this.mainSelect > mVector.size() - 1)
			{
				this.mainSelect = (sbyte)(mVector.size() - 1);
			}
			GameCanvas.clearKeyMove(3);
			flag = true;
		}
		if (flag)
		{
			// getSkillCur(true) also scrolls the list to keep the new row visible.
			this.getSkillCur(true);
		}
	}

	/// <summary>
	/// Returns the focused column's vector itself; passive mode always uses vecSkill.
	/// </summary>
	private mVector set_vecSkill()
	{
		mVector result = new mVector("set_vecSkill");
		if (this.typeTab_Skill == 0)
		{
			if (this.typeVecFocus == 0)
			{
				result = this.vecSkill_Left;
			}
			else if (this.typeVecFocus == 2)
			{
				result = this.vecSkill_Right;
			}
			else
			{
				result = this.vecSkill;
			}
		}
		else
		{
			result = this.vecSkill;
		}
		return result;
	}

	private void updateKey_Passive()
	{
		bool flag = false;
		// Column and row of the selection, e.g. index 4 in 3 columns is column 1, row 1.
		int num = (int)(this.mainSelect % (sbyte)this.numW_Passive);
		int num2 = (int)(this.mainSelect / (sbyte)this.numW_Passive);
		if (GameCanvas.keyMove(2))
		{
			if (num > 0)
			{
				this.mainSelect -= 1;
			}
			else
			{
				// Left from the first column hands focus back to tab type 0.
				GameCanvas.currentScreen.setTypeTab(0);
			}
			GameCanvas.clearKeyMove(2);
			flag = true;
		}
		else if (GameCanvas.keyMove(0))
		{
			if (num < this.numW_Passive - 1)
			{
				this.mainSelect += 1;
			}
			GameCanvas.clearKeyMove(0);
			flag = true;
		}
		else if (GameCanvas.keyMove(1))
		{
			if (num2 > 0)
			{
				this.mainSelect -= (sbyte)this.numW_Passive;
			}
			GameCanvas.clearKeyMove(1);
			flag = true;
		}
		else if (GameCanvas.keyMove(3))
		{
			// Down from no selection (-1) picks the first cell.
			if (this.mainSelect == -1)
			{
				this.mainSelect = 0;
			}
			else if (num2 < this.numH_Passive - 1)
			{
				// In a partly filled last row this can land past the end: with 7 skills, index 4
				// moves to 7, which getSkillCur treats as no selection.
				this.mainSelect += (sbyte)this.numW_Passive;
			}
			GameCanvas.clearKeyMove(3);
			flag = true;
		}
		if (flag)
		{
			this.getSkillCur(true);
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
		// Dragging scrolls the list only when the pointer is within the paint area's horizontal
		// span, at any height.
		if (GameCanvas.isPoint(MainTab.xPaintInTab, 0, MainTab.wPaintInTab, MotherCanvas.h, 0))
		{
			this.list.update_Pos_UP_DOWN();
		}
		if (this.typeTab_Skill == 0)
		{
			this.updatePointer_Active();
		}
		else if (this.typeTab_Skill == 1)
		{
			this.updatePointer_Passive();
		}
		if (this.cmdList != null)
		{
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
				iCommand.updatePointer();
			}
		}
	}

	private void updatePointer_Active()
	{
		if (GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			// Row under the pointer in scrolled content: with 25-pixel rows, a point 60 pixels
			// below the first row with no scroll gives row 2.
			int num = (GameCanvas.py[0] - this.yPaintMainSkill + this.list.cmx) / (this.wSkillCur + this.w2Skill);
			// Each side column accepts taps from 5 pixels before it to 10 past its right edge; any
			// other x focuses the middle column, and the row is then checked against that column's
			// length.
			if (GameCanvas.px[0] > this.xPaint_Active_Left - 5 && GameCanvas.px[0] < this.xPaint_Active_Left + this.wSkillCur + 10)
			{
				this.typeVecFocus = 0;
			}
			else if (GameCanvas.px[0] > this.xPaint_Active_Right - 5 && GameCanvas.px[0] < this.xPaint_Active_Right + this.wSkillCur + 10)
			{
				this.typeVecFocus = 2;
			}
			else
			{
				this.typeVecFocus = 1;
			}
			mVector mVector = this.set_vecSkill();
			int num2 = mVector.size();
			if (num >= 0 && num < num2)
			{
				if (num != (int)this.mainSelect)
				{
					this.mainSelect = (sbyte)num;
				}
				// A tap on a skill also moves screen focus to the content (tab type 1), and
				// getSkillCur(false) keeps the scroll where the user left it.
				if (!GameCanvas.currentScreen.getCurTypetab((sbyte)1))
				{
					GameCanvas.currentScreen.setTypeTab(1);
				}
				this.getSkillCur(false);
			}
		}
	}

	private void updatePointer_Passive()
	{
		if (GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			// Grid index is column plus row times columns. With 25-pixel gaps and 3 columns, a tap
			// 50 right of the first cell's left edge and 50 below the first row is column 1, row
			// 1, index 4.
			int num = (GameCanvas.px[0] - (MainTab.xPaintInTab + this.w_Passive_Skill)) / (this.wSkillCur + this.w_Passive_Skill) + (GameCanvas.py[0] - this.yPaintMainSkill + this.list.cmx) / (this.wSkillCur + this.w_Passive_Skill) * this.numW_Passive;
			int num2 = this.vecSkill.size();
			if (num >= 0 && num < num2)
			{
				if (num != (int)this.mainSelect)
				{
					this.mainSelect = (sbyte)num;
				}
				if (!GameCanvas.currentScreen.getCurTypetab((sbyte)1))
				{
					GameCanvas.currentScreen.setTypeTab(1);
				}
				this.getSkillCur(false);
			}
		}
	}

	public override void updateInfo()
	{
		base.updateInfo();
		// Re-resolves the selection and scrolls to it whenever info is refreshed.
		this.getSkillCur(true);
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		// Skill-point count, drawn just left of the icon at the top-right of the right column; the
		// icon uses frame 0 for active points and frame 2 for passive ones.
		int num = this.xPaint_Active_Right + this.wSkillCur - AvMain.fraPlusSkillPoint.frameWidth - 2;
		int num2 = MainTab.yPaintInTab + 2;
		if (this.typeTab_Skill == 0)
		{
			string text = string.Empty + Player.skillPoint_active;
			mFont.pixel_white.drawString(g, text, num, num2, 1);
			num = this.xPaint_Active_Right + this.wSkillCur - AvMain.fraPlusSkillPoint.frameWidth;
			AvMain.fraPlusSkillPoint.drawFrame(0, num, num2 + 1, 0, g);
			// Clips to the area below the header row and shifts by the scroll offset, so the
			// drawing that follows uses content coordinates.
			g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + this.yPlus - 1, MainTab.wPaintInTab, MainTab.hPaintInTab - this.yPlus + 1);
			g.translate(0, -this.list.cmx);
			// Only the middle column gets a background fill; the side columns draw the link bars
			// toward it.
			this.paintSkill_Active(g, this.vecSkill_Left, this.xPaint_Active_Left, this.yPaintMainSkill, 1, false);
			this.paintSkill_Active(g, this.vecSkill_Right, this.xPaint_Active_Right, this.yPaintMainSkill, 2, false);
			this.paintSkill_Active(g, this.vecSkill, this.xPaintMainSkill, this.yPaintMainSkill, 0, true);
		}
		else if (this.typeTab_Skill == 1)
		{
			string text2 = string.Empty + Player.skillPoint_passive;
			mFont.pixel_white.drawString(g, text2, num, num2, 1);
			num = this.xPaint_Active_Right + this.wSkillCur - AvMain.fraPlusSkillPoint.frameWidth;
			AvMain.fraPlusSkillPoint.drawFrame(2, num, num2 + 1, 0, g);
			g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + this.yPlus - 1, MainTab.wPaintInTab, MainTab.hPaintInTab - this.yPlus + 1);
			g.translate(0, -this.list.cmx);
			this.paintSkill_Passive(g, MainTab.xPaintInTab, this.yPaintMainSkill);
		}
		// paintSelect refreshes xSelect and ySelect, which paintSelect_sword below and setPosInfo
		// read.
		if (GameCanvas.currentScreen.getCurTypetab((sbyte)1))
		{
			this.paintSelect(g, (int)this.mainSelect);
		}
		if (this.typeTab_Skill == 0)
		{
			this.paint_dot(g, this.vecSkill_Left, this.xPaint_Active_Left, this.yPaintMainSkill);
			this.paint_dot(g, this.vecSkill_Right, this.xPaint_Active_Right, this.yPaintMainSkill);
			this.paint_dot(g, this.vecSkill, this.xPaintMainSkill, this.yPaintMainSkill);
		}
		else if (this.typeTab_Skill == 1)
		{
			this.paint_dot(g, this.vecSkill, MainTab.xPaintInTab, this.yPaintMainSkill);
		}
		this.ShowInfo(g, this.skillCur, this.vecInfoSS, MainTab.xInfo, MainTab.yInfo, 1);
		if (GameCanvas.currentScreen.getCurTypetab((sbyte)1))
		{
			this.paintSelect_sword(g, (int)this.mainSelect, this.xSelect, this.ySelect, this.yPaintMainSkill, MainTab.hPaintInTab - this.yPlus, this.wSkillCur, this.list.cmx - 2);
		}
		// On touch, the bound commands are drawn at their laid-out positions when
		// GameCanvas.getShowCmd() allows.
		if (GameCanvas.isTouch && this.cmdList != null && GameCanvas.getShowCmd())
		{
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
				iCommand.paint(g, (int)iCommand.xCmd, (int)iCommand.yCmd);
			}
		}
	}

	public void paintSelect(mGraphics g, int select_item)
	{
		if (select_item < 0)
		{
			return;
		}
		if (this.typeTab_Skill == 0)
		{
			if (this.typeVecFocus == 0)
			{
				this.xSelect = this.xPaint_Active_Left - 1;
			}
			else if (this.typeVecFocus == 2)
			{
				this.xSelect = this.xPaint_Active_Right - 1;
			}
			else
			{
				this.xSelect = this.xPaintMainSkill - 1;
			}
			// The frame sits one pixel outside the cell: row 3 starts 3 * 25 = 75 below the first
			// row's top, minus 1.
			this.ySelect = this.yPaintMainSkill + select_item * (this.wSkillCur + this.w2Skill) - 1;
		}
		else if (this.typeTab_Skill == 1)
		{
			int num = select_item % this.numW_Passive;
			int num2 = select_item / this.numW_Passive;
			this.xSelect = MainTab.xPaintInTab + this.w_Passive_Skill + num * (this.wSkillCur + this.w_Passive_Skill) - 1;
			this.ySelect = this.yPaintMainSkill + num2 * (this.wSkillCur + this.w_Passive_Skill) - 1;
		}
		g.setColor(mGraphics.color_white);
		g.drawRect(this.xSelect, this.ySelect, this.wSkillCur + 1, this.wSkillCur + 1);
	}

	private void paintSkill_Active(mGraphics g, mVector vec, int x, int y, int typeLink, bool paintBg)
	{
		for (int i = 0; i < vec.size(); i++)
		{
			Skill_Info skill_Info = (Skill_Info)vec.elementAt(i);
			if (skill_Info != null)
			{
				if (typeLink != 0)
				{
					// Left-column bars start at the left column's right edge and right-column bars
					// at the middle column's right edge; each is w_Active_Skill long and sits at
					// the cell's vertical center.
					int x2 = (typeLink == 1) ? this.xPaint_Active_Left : this.xPaintMainSkill;
					int num = this.yPaintMainSkill + i * (this.wSkillCur + this.w2Skill) + this.wSkillCur / 2 - 1;
					// Bars are gray when the skill cannot be learned and its lv_upGradeItem is
					// below 2, and yellow otherwise.
					if (!skill_Info.isCanLearn && skill_Info.lv_upGradeItem < 2)
					{
						g.setColor(mGraphics.color_gray_light_bg);
					}
					else
					{
						g.setColor(mGraphics.color_yellow_lemon);
					}
					g.fillRect(x2 + this.wSkillCur, num, this.w_Active_Skill, 2);
				}
				if (paintBg)
				{
					// The middle cell's background is dark orange once learned and gray before.
					if (skill_Info.isLearned)
					{
						g.setColor(mGraphics.color_orange_dark_bg);
					}
					else
					{
						g.setColor(mGraphics.color_gray_light_bg);
					}
					g.fillRect(x, y + i * (this.wSkillCur + this.w2Skill), this.wSkillCur, this.wSkillCur);
				}
				skill_Info.paint(g, 4, x, y + i * (this.wSkillCur + this.w2Skill), this.wSkillCur);
				if (skill_Info.isLearned || skill_Info.isCanLearn)
				{
					// Border is green for typeSkill 5 or 6 and yellow for other types once the
					// skill is learned or learnable, and gray otherwise.
					if (skill_Info.typeSkill == 5 || skill_Info.typeSkill == 6)
					{
						g.setColor(mGraphics.color_green_dark);
					}
					else
					{
						g.setColor(mGraphics.color_yellow_dark);
					}
				}
				else
				{
					g.setColor(mGraphics.color_gray_light_bg);
				}
				g.drawRect(x - 1, y + i * (this.wSkillCur + this.w2Skill) - 1, this.wSkillCur + 1, this.wSkillCur + 1);
			}
		}
	}

	public void paintSkill_Passive(mGraphics g, int x, int y)
	{
		for (int i = 0; i < this.vecSkill.size(); i++)
		{
			Skill_Info skill_Info = (Skill_Info)this.vecSkill.elementAt(i);
			if (skill_Info != null)
			{
				int num = x + this.w_Passive_Skill;
				int num2 = y;
				// Cell i sits at column i % numW_Passive and row i / numW_Passive, so index 4 of 3
				// columns is one step right and one step down.
				skill_Info.paint(g, 6, num + i % this.numW_Passive * (this.wSkillCur + this.w_Passive_Skill), num2 + i / this.numW_Passive * (this.wSkillCur + this.w_Passive_Skill), this.wSkillCur);
				g.setColor(mGraphics.color_green_dark);
				g.drawRect(num + i % this.numW_Passive * (this.wSkillCur + this.w_Passive_Skill) - 1, num2 + i / this.numW_Passive * (this.wSkillCur + this.w_Passive_Skill) - 1, this.wSkillCur + 1, this.wSkillCur + 1);
			}
		}
	}

	public void paint_dot(mGraphics g, mVector vec, int x, int y)
	{
		if (this.typeTab_Skill == 0)
		{
			for (int i = 0; i < vec.size(); i++)
			{
				Skill_Info skill_Info = (Skill_Info)vec.elementAt(i);
				// Only learned skills get a level badge, placed from the cell's center.
				if (skill_Info != null && skill_Info.isLearned)
				{
					this.paintSkill_dot(g, (int)skill_Info.lv_upGradeItem, 0, x + this.wSkillCur / 2, y + i * (this.wSkillCur + this.w2Skill) + this.wSkillCur / 2);
				}
			}
		}
		else if (this.typeTab_Skill == 1)
		{
			for (int j = 0; j < vec.size(); j++)
			{
				Skill_Info skill_Info2 = (Skill_Info)vec.elementAt(j);
				if (skill_Info2 != null && skill_Info2.isLearned)
				{
					int num = x + this.w_Passive_Skill;
					int num2 = y;
					this.paintSkill_dot(g, (int)skill_Info2.lv_upGradeItem, 0, num + j % this.numW_Passive * (this.wSkillCur + this.w_Passive_Skill) + this.wSkillCur / 2, num2 + j / this.numW_Passive * (this.wSkillCur + this.w_Passive_Skill) + this.wSkillCur / 2);
				}
			}
		}
	}

	public void paintSkill_dot(mGraphics g, int lv, sbyte color, int x, int y)
	{
		if (lv < 0)
		{
			return;
		}
		// Color 1 gives white digits and any other value blue; the callers here pass 0.
		mFont font = (color != 1) ? mFont.num_skill_blue : mFont.num_skill_white;
		int imageWidth = mImage.getImageWidth(Tab_Skill.skill_dot.image);
		int imageHeight = mImage.getImageHeight(Tab_Skill.skill_dot.image);
		// The badge's right and bottom edges land wSkillCur / 2 + 2 past the given center, which
		// is 2 pixels beyond the cell's bottom-right corner.
		int num = x + this.wSkillCur / 2 - imageWidth + 2;
		int num2 = y + this.wSkillCur / 2 - imageHeight + 2;
		g.drawImage(Tab_Skill.skill_dot, num, num2, 0);
		font.drawString(g, string.Empty + lv, num + imageWidth / 2 - 1, num2 + 1, 2);
	}

	public override void setPosInfo()
	{
		base.setPosInfo();
		if (this.skillCur != null)
		{
			this.setListTabInfo(this.skillCur.hItemInfo, 2);
		}
		// Info is anchored to the cached selection frame, so it follows the last painted
		// selection.
		this.setPosInfo(this.xSelect + this.wSkillCur + this.wSkillCur / 2, this.ySelect + mImage.getImageHeight(AvMain.imgFocus_rec.image) + this.wSkillCur + this.wSkillCur / 2);
	}

	public override void commandPointer(int index, int subIndex)
	{
		base.commandPointer(index, subIndex);
		switch (index)
		{
		case 1:
		{
			mVector mVector = this.getMenuActionItem();
			if (mVector != null)
			{
				GameCanvas.menu.startAt(mVector, 2, Lang.menu, true);
			}
			break;
		}
		case 2:
			if (this.skillCur != null)
			{
				// The server gets the tab type (0 active, 1 passive) and the skill's template id.
				GlobalService.gI().learn_skill(this.typeTab_Skill, this.skillCur.idTemplate);
			}
			break;
		case 3:
		{
			// Auto-use changes need a player and a selected skill; otherwise they do nothing.
			if (GameScreen.player == null)
			{
				return;
			}
			if (this.skillCur == null)
			{
				return;
			}
			this.SetAutoSkill(true);
			break;
		}
		case 4:
		{
			if (GameScreen.player == null)
			{
				return;
			}
			if (this.skillCur == null)
			{
				return;
			}
			this.SetAutoSkill(false);
			break;
		}
		default:
			return;
		}
	}

	private void SetAutoSkill(bool isAuto)
	{
		// The selected row index is used as the arrAutoUse slot, and updAutoUseSkill pairs slot i
		// with element i of Skill_Info.vecPaint_Active_Sk.
		this.updArrAutoUse((int)this.mainSelect, isAuto);
		TabScreen.isRefresh = true;
	}

	public void updArrAutoUse(int index, bool isAuto)
	{
		// index must be below arrAutoUse.Length (5). The new flag is applied to skills and hotkeys
		// and then saved.
		if (isAuto)
		{
			Tab_Skill.arrAutoUse[index] = 1;
		}
		else
		{
			Tab_Skill.arrAutoUse[index] = -1;
		}
		Tab_Skill.updAutoUseSkill();
		SaveRms.saveRMS_auto_skill();
	}

	public static void updAutoUseSkill()
	{
		for (int i = 0; i < Tab_Skill.arrAutoUse.Length; i++)
		{
			short num = Tab_Skill.arrAutoUse[i];
			Skill_Info skill_Info = (Skill_Info)Skill_Info.vecPaint_Active_Sk.elementAt(i);
			if (skill_Info != null)
			{
				// Any value but -1 counts as on.
				if (Tab_Skill.arrAutoUse[i] != -1)
				{
					skill_Info.setAutoUse(true);
					for (int j = 0; j < Player.hotkeyPlayer.Length; j++)
					{
						if (Player.hotkeyPlayer[j].skill != null && (Player.hotkeyPlayer[j].skill.idTemplate == skill_Info.idTemplate || Player.hotkeyPlayer[j].skill.idTemplate_skillfollow == skill_Info.idTemplate))
						{
							Player.hotkeyPlayer[j].skill.SetAutoUse(true);
							// Only the first hotkey whose skill matches by template id or by
							// idTemplate_skillfollow is updated.
							break;
						}
					}
				}
				else
				{
					skill_Info.setAutoUse(false);
					for (int k = 0; k < Player.hotkeyPlayer.Length; k++)
					{
						if (Player.hotkeyPlayer[k].skill != null && (Player.hotkeyPlayer[k].skill.idTemplate == skill_Info.idTemplate || Player.hotkeyPlayer[k].skill.idTemplate_skillfollow == skill_Info.idTemplate))
						{
							Player.hotkeyPlayer[k].skill.SetAutoUse(false);
							break;
						}
					}
				}
			}
		}
	}
}
