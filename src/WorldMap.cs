/*
 * Shows a scrollable world map: image tiles in a 2-by-2 grid, or 4-by-2 when Player.levelMainStory
 * is 2, markers from mPosPoint indexed by map id, and a cursor at xPoint, yPoint relative to the
 * map origin. Keys step the cursor, and pointer drags scroll the camera or place the cursor.
 * findNearestPoint then snaps the cursor to a marker, sets idPoint and rebuilds the panel text and
 * vecCmd. commandPointer's case 0 sends idPoint to GlobalService and case 1 returns to
 * GameCanvas.game. The constructor sizes the layout, and Show then loads every tile and creates
 * npcChat, which update and paint rely on for panel mode.
 */
using System;

public class WorldMap : MainScreen
{
	/// <summary>
	/// Shared by every instance. The constructor replaces it with eight slots when levelMainStory
	/// is 2 and four otherwise, and paintWorldMap draws one tile per slot at the matching mPosWH
	/// offset.
	/// </summary>
	public static mImage[] imgWorldMap = new mImage[4];
	public static FrameImage fraPointer;
	public int x;
	public int y;
	public int w;
	public int h;
	public int wpaintMap;
	public int hpaintMap;
	public int xPoint;
	public int yPoint;
	public short idPoint;
	public short idPoint_tam;
	private iCommand cmdMove;
	private iCommand cmdBack;
	private int xpanel;
	private int ypanel;
	private int wpanel;
	private int hpanel;
	private int lengthmPosPaint;
	private int[][] mPosWH;
	private RunWord runText;
	private string strPopup;
	private MainObject npcChat;
	public static bool move;
	private int beginx;
	private int beginy;
	private int xafter;
	private int yafter;
	private bool ismove;
	public static sbyte idMyPos = 0;
	public sbyte indexServer = -1;
	public int blankX = 20;
	public int blankY = 60;
	/// <summary>
	/// Marker centres in pixels relative to the map origin (x, y), indexed by map id; a (-1, -1)
	/// pair means that id has no marker. setmPos replaces this table with a longer one in the
	/// constructor and in Show.
	/// </summary>
	private int[][] mPosPoint = new int[][]
	{
		new int[]
		{
			24,
			24
		},
		new int[]
		{
			62,
			39
		},
		new int[]
		{
			43,
			62
		},
		new int[]
		{
			33,
			90
		},
		new int[]
		{
			42,
			134
		},
		new int[]
		{
			216,
			226
		},
		new int[]
		{
			220,
			201
		},
		new int[]
		{
			183,
			213
		},
		new int[]
		{
			137,
			225
		},
		new int[]
		{
			126,
			197
		},
		new int[]
		{
			63,
			186
		},
		new int[]
		{
			94,
			165
		},
		new int[]
		{
			94,
			141
		},
		new int[]
		{
			129,
			131
		},
		new int[]
		{
			102,
			87
		},
		new int[]
		{
			148,
			105
		},
		new int[]
		{
			203,
			92
		},
		new int[]
		{
			192,
			124
		},
		new int[]
		{
			223,
			154
		},
		new int[]
		{
			228,
			74
		},
		new int[]
		{
			223,
			52
		},
		new int[]
		{
			206,
			31
		},
		new int[]
		{
			226,
			26
		},
		new int[]
		{
			183,
			44
		},
		new int[]
		{
			149,
			48
		},
		new int[]
		{
			132,
			31
		},
		new int[]
		{
			144,
			20
		},
		new int[]
		{
			-1,
			-1
		},
		new int[]
		{
			26,
			181
		},
		new int[]
		{
			-1,
			-1
		},
		new int[]
		{
			-1,
			-1
		},
		new int[]
		{
			-1,
			-1
		},
		new int[]
		{
			-1,
			-1
		}
	};
	/// <summary>
	/// Map ids that may be picked as destinations; checkCmdMove also excludes the map the player is
	/// on.
	/// </summary>
	public static short[] idMap_canMove = new short[]
	{
		0,
		5,
		9
	};
	/// <summary>
	/// Holds one entry, so getMoney returns arrMoney[0] for map 0 and 0 for every other id.
	/// </summary>
	public static int[] arrMoney = new int[1];
	private mCamera cam = new mCamera();
	private mVector vecCmd = new mVector();

	public WorldMap()
	{
		// With levelMainStory 2 the tiles form four columns by two rows. For example, 128 by 128
		// tiles give w = 40 + 512 = 552, h = 2 * (60 + 128) = 376, wpaintMap = 512 and hpaintMap =
		// 256.
		if (Player.levelMainStory == 2)
		{
			WorldMap.imgWorldMap = new mImage[8];
		}
		else
		{
			WorldMap.imgWorldMap = new mImage[4];
		}
		// Only tile 0 is loaded here, because the layout needs its size; Show loads the rest.
		WorldMap.imgWorldMap[0] = AvMain.getImage("/minimap/", "minimap_" + 0);
		if (Player.levelMainStory == 2)
		{
			this.w = 2 * this.blankX + 4 * WorldMap.imgWorldMap[0].getWidth();
			this.h = 2 * (this.blankY + WorldMap.imgWorldMap[0].getHeight());
			this.wpaintMap = 4 * WorldMap.imgWorldMap[0].getWidth();
			this.hpaintMap = 2 * WorldMap.imgWorldMap[0].getHeight();
		}
		else
		{
			this.w = 2 * (this.blankX + WorldMap.imgWorldMap[0].getWidth());
			this.h = 2 * (this.blankY + WorldMap.imgWorldMap[0].getHeight());
			this.wpaintMap = 2 * WorldMap.imgWorldMap[0].getWidth();
			this.hpaintMap = 2 * WorldMap.imgWorldMap[0].getHeight();
		}
		// Centres the map on the canvas, then clamps it so an oversized map starts at the margin.
		// On a 320-wide canvas with w 552, x = 20 + (320 - 552) / 2 = -96, which is clamped to 20.
		this.x = this.blankX + (MotherCanvas.w - this.w) / 2;
		this.y = this.blankY / 3 + (MotherCanvas.h - this.h) / 2;
		if (this.x < this.blankX)
		{
			this.x = this.blankX;
		}
		if (this.y < this.blankY / 3)
		{
			this.y = this.blankY / 3;
		}
		// The first two arguments are how far the layout overhangs the canvas in each axis.
		this.cam.setAll(this.w - MotherCanvas.w, this.h - MotherCanvas.h, 0, 0);
		this.setmPos();
		this.setPosWH();
		this.xPoint = this.mPosPoint[0][0];
		this.yPoint = this.mPosPoint[0][1];
		// Centres the camera on marker 0 and clamps it to the camera limits, then copies it to xTo
		// and yTo so position and target agree.
		this.cam.xCam = this.xPoint - MotherCanvas.hw;
		this.cam.yCam = this.yPoint - MotherCanvas.hh;
		if (this.cam.xCam < 0)
		{
			this.cam.xCam = 0;
		}
		if (this.cam.xCam > this.cam.xLimit)
		{
			this.cam.xCam = this.cam.xLimit;
		}
		if (this.cam.yCam < 0)
		{
			this.cam.yCam = 0;
		}
		if (this.cam.yCam > this.cam.yLimit)
		{
			this.cam.yCam = this.cam.yLimit;
		}
		this.cam.xTo = this.cam.xCam;
		this.cam.yTo = this.cam.yCam;
		this.cmdMove = new iCommand(Lang.go, 0, this);
		this.cmdBack = new iCommand(Lang.back, 1, this);
		// npcChat is still null here, so findNearestPoint only sets center: cmdMove if the
		// cursor's marker is a destination, null otherwise.
		this.findNearestPoint();
	}

	public override void Show()
	{
		base.Show();
		for (int i = 0; i < WorldMap.imgWorldMap.Length; i++)
		{
			WorldMap.imgWorldMap[i] = AvMain.getImage("/minimap/", "minimap_" + i);
		}
		// The cursor starts on the current map's marker. If that entry is (-1, -1),
		// findNearestPoint stops at the first placeholder and idPoint stays on the current map.
		this.idPoint = (short)GameCanvas.loadmap.idMap;
		this.setmPos();
		this.setPosWH();
		this.xPoint = this.mPosPoint[(int)this.idPoint][0];
		this.yPoint = this.mPosPoint[(int)this.idPoint][1];
		this.findNearestPoint();
		this.cam.xTo = this.xPoint;
		this.cam.yTo = this.yPoint;
		// Creating npcChat switches findNearestPoint and paint to panel mode, where the panel
		// shows this NPC's avatar and name above the running text.
		this.npcChat = new NPC(36, 0, 2, 0, 1005, Lang.NPC_Name[5], -1, "6,3", null, string.Empty, null, 0, 0, false);
		this.setPanel(0);
		this.vecCmd = new mVector();
		if (this.idPoint != (short)GameCanvas.loadmap.idMap)
		{
			this.vecCmd.addElement(this.cmdMove);
		}
		this.vecCmd.addElement(this.cmdBack);
		this.cmdMove.setPosBtn(MotherCanvas.hw - iCommand.wButtonCmd - 5, this.ypanel + this.hpanel - iCommand.hButtonCmd - 5, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdMove.caption);
		this.cmdBack.setPosBtn(MotherCanvas.hw + 5, this.ypanel + this.hpanel - iCommand.hButtonCmd - 5, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdBack.caption);
		// No marker counts as chosen yet, so the first one under the cursor, map 0's too, sets the
		// panel and the buttons.
		this.idPoint_tam = -1;
	}

	public void setmPos()
	{
		// num is added to the x of the later markers. lengthmPosPaint limits how many entries
		// paint draws, 71 in story 2 and 33 otherwise, while findNearestPoint scans the whole
		// table.
		int num = 254;
		if (Player.levelMainStory == 2)
		{
			this.lengthmPosPaint = 71;
		}
		else
		{
			this.lengthmPosPaint = 33;
		}
		this.mPosPoint = new int[][]
		{
			new int[]
			{
				24,
				24
			},
			new int[]
			{
				62,
				39
			},
			new int[]
			{
				43,
				62
			},
			new int[]
			{
				33,
				90
			},
			new int[]
			{
				42,
				134
			},
			new int[]
			{
				216,
				226
			},
			new int[]
			{
				220,
				201
			},
			new int[]
			{
				183,
				213
			},
			new int[]
			{
				137,
				225
			},
			new int[]
			{
				126,
				197
			},
			new int[]
			{
				63,
				186
			},
			new int[]
			{
				94,
				165
			},
			new int[]
			{
				94,
				141
			},
			new int[]
			{
				129,
				131
			},
			new int[]
			{
				102,
				87
			},
			new int[]
			{
				148,
				105
			},
			new int[]
			{
				203,
				92
			},
			new int[]
			{
				192,
				124
			},
			new int[]
			{
				223,
				154
			},
			new int[]
			{
				228,
				74
			},
			new int[]
			{
				223,
				52
			},
			new int[]
			{
				206,
				31
			},
			new int[]
			{
				226,
				26
			},
			new int[]
			{
				183,
				44
			},
			new int[]
			{
				149,
				48
			},
			new int[]
			{
				132,
				31
			},
			new int[]
			{
				144,
				20
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				26,
				181
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 113,
				43
			},
			new int[]
			{
				num + 15,
				12
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 198,
				33
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 225,
				89
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 226,
				182
			},
			new int[]
			{
				num + 183,
				215
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 87,
				235
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 27,
				192
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 30,
				109
			},
			new int[]
			{
				num + 42,
				67
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 175,
				113
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				-1,
				-1
			},
			new int[]
			{
				num + 95,
				145
			}
		};
	}

	public void setPosWH()
	{
		// Tile offsets go column by column: even indices on the top row and odd ones on the
		// bottom, with each column one tile width further right. For levels above 2 the table is
		// left unchanged.
		if (Player.levelMainStory <= 2)
		{
			this.mPosWH = new int[][]
			{
				new int[2],
				new int[]
				{
					0,
					WorldMap.imgWorldMap[0].getHeight()
				},
				new int[]
				{
					WorldMap.imgWorldMap[0].getWidth(),
					0
				},
				new int[]
				{
					WorldMap.imgWorldMap[0].getWidth(),
					WorldMap.imgWorldMap[0].getHeight()
				},
				new int[]
				{
					2 * WorldMap.imgWorldMap[0].getWidth(),
					0
				},
				new int[]
				{
					2 * WorldMap.imgWorldMap[0].getWidth(),
					WorldMap.imgWorldMap[0].getHeight()
				},
				new int[]
				{
					3 * WorldMap.imgWorldMap[0].getWidth(),
					0
				},
				new int[]
				{
					3 * WorldMap.imgWorldMap[0].getWidth(),
					WorldMap.imgWorldMap[0].getHeight()
				}
			};
		}
	}

	/// <summary>
	/// The panel is at least half the canvas wide and grows to fit the text plus 20 pixels. On a
	/// 320-wide canvas with text 200 wide, wpanel = 220 and xpanel = 160 - 110 = 50. Nothing
	/// happens while npcChat is null.
	/// </summary>
	private void setPanel(sbyte typeStr)
	{
		if (this.npcChat != null)
		{
			this.strPopup = this.getChat(this.idPoint, typeStr);
			this.wpanel = MotherCanvas.hw;
			if (this.wpanel < mFont.pixel_white.getWidth(this.strPopup) + 20)
			{
				this.wpanel = mFont.pixel_white.getWidth(this.strPopup) + 20;
			}
			this.hpanel = 70;
			this.xpanel = MotherCanvas.hw - this.wpanel / 2;
			this.ypanel = MotherCanvas.h - this.hpanel - 5;
			this.runText = new RunWord();
			this.runText.startDialogChain(this.strPopup, 0, this.xpanel + 10, this.ypanel + 10 + GameCanvas.hText, this.wpanel, mFont.pixel_white);
		}
	}

	private int getMoney(int idmap)
	{
		if (idmap < WorldMap.arrMoney.Length)
		{
			return WorldMap.arrMoney[idmap];
		}
		return 0;
	}

	/// <summary>
	/// Type 2 is used for a non-destination marker other than the current map and type 1 for the
	/// current map. Any other type builds the fare question with getMoney and Lang.xu.
	/// </summary>
	private string getChat(int idmap, sbyte type)
	{
		if (type == 2)
		{
			return Lang.ErrXaPhu[0] + " " + LoadMap.getMapName(idmap) + ". " + Lang.ErrXaPhu[1] + ".";
		}
		if (type == 1)
		{
			return Lang.ErrXaPhu[2] + ", " + LoadMap.getMapName(idmap) + ".";
		}
		return string.Concat(new object[]
		{
			Lang.ErrXaPhu[3],
			" ",
			LoadMap.getMapName(idmap),
			" ",
			Lang.ErrXaPhu[4],
			" ",
			this.getMoney(idmap),
			" ",
			Lang.xu,
			"?"
		});
	}

	/// <summary>
	/// Takes the first marker, in index order, whose x and y both lie within 9 pixels of the
	/// cursor, and moves the cursor onto it; with no match nothing changes. idPoint_tam makes the
	/// panel rebuild only when the marker changes, so the text is not restarted every frame.
	/// </summary>
	private void findNearestPoint()
	{
		for (int i = 0; i < this.mPosPoint.Length; i++)
		{
			if (CRes.abs(this.xPoint - this.mPosPoint[i][0]) < 10 && CRes.abs(this.yPoint - this.mPosPoint[i][1]) < 10)
			{
				this.xPoint = this.mPosPoint[i][0];
				this.yPoint = this.mPosPoint[i][1];
				// A placeholder or non-positive entry stops the search with the cursor moved but
				// idPoint unchanged: a cursor at (0, 0) lands on the first (-1, -1) pair.
				if (this.xPoint <= 0 || this.yPoint <= 0)
				{
					break;
				}
				this.idPoint = (short)i;
				if (this.checkCmdMove(this.idPoint))
				{
					if (this.npcChat != null)
					{
						if (this.idPoint != this.idPoint_tam)
						{
							this.setPanel(0);
							this.vecCmd = new mVector();
							if (this.idPoint != (short)GameCanvas.loadmap.idMap)
							{
								this.vecCmd.addElement(this.cmdMove);
							}
							this.vecCmd.addElement(this.cmdBack);
							this.idPoint_tam = this.idPoint;
						}
					}
					else if (this.idPoint != (short)GameCanvas.loadmap.idMap)
					{
						this.center = this.cmdMove;
					}
				}
				else if (this.npcChat != null)
				{
					if (this.idPoint != this.idPoint_tam)
					{
						if (GameCanvas.loadmap.idMap != i)
						{
							this.setPanel(2);
						}
						else
						{
							this.setPanel(1);
						}
						this.vecCmd = new mVector();
						this.vecCmd.addElement(this.cmdBack);
						this.idPoint_tam = this.idPoint;
					}
				}
				else
				{
					this.center = null;
				}
				break;
			}
		}
	}

	private void paintWorldMap(mGraphics g)
	{
		for (int i = 0; i < WorldMap.imgWorldMap.Length; i++)
		{
			if (WorldMap.imgWorldMap[i] != null)
			{
				g.drawImage(WorldMap.imgWorldMap[i], this.x + this.mPosWH[i][0], this.y + this.mPosWH[i][1], 0);
			}
			else
			{
				WorldMap.imgWorldMap[i] = AvMain.getImage("/minimap/", "minimap_" + i);
			}
		}
	}

	public override void paint(mGraphics g)
	{
		try
		{
			g.setColor(color_black);
			g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
			// Everything up to base.paint is drawn in map space shifted by the camera; paintNPC
			// resets the translation for the panel.
			g.translate(-this.cam.xCam, -this.cam.yCam);
			this.paintWorldMap(g);
			for (int i = 0; i < this.lengthmPosPaint; i++)
			{
				int num = 0;
				// Frame 0 marks destinations and frame 2 the rest. The current map alternates,
				// showing frame 1 for 12 of every 14 ticks and frame 0 for the other 2.
				if (this.checkCmdMove(i))
				{
					num = 0;
				}
				else
				{
					num = 2;
				}
				if (GameCanvas.loadmap.idMap == i)
				{
					if (GameCanvas.gameTick % 14 < 12)
					{
						num = 1;
					}
					else
					{
						num = 0;
					}
				}
				if (this.mPosPoint[i][0] != -1)
				{
					if (WorldMap.fraPointer != null && WorldMap.fraPointer.imgFrame != null)
					{
						WorldMap.fraPointer.drawFrame(num, this.x + this.mPosPoint[i][0], this.y + this.mPosPoint[i][1], mGraphics.HCENTER | mGraphics.VCENTER, g);
					}
					else
					{
						// The marker frames load on first use, so markers are skipped until they
						// are available.
						WorldMap.fraPointer = AvMain.getFraImage("/minimap/", "minimap_pointer", 3);
					}
				}
			}
			// num2 runs from -5 to 0 over six ticks, bobbing the focus image, which is anchored by
			// its bottom-right corner at the cursor.
			int num2 = (int)(GameCanvas.gameTick % 6) - 5;
			g.drawImage(AvMain.imgFocus, this.x + this.xPoint, this.y + this.yPoint + num2, mGraphics.BOTTOM | mGraphics.RIGHT);
			if (this.idPoint > -1 && this.mPosPoint[(int)this.idPoint][0] != -1 && this.mPosPoint[(int)this.idPoint][1] != -1)
			{
				int x = this.x + this.mPosPoint[(int)this.idPoint][0];
				int num3 = this.y + this.mPosPoint[(int)this.idPoint][1] + 3;
				int num4 = 2;
				mFont.tahoma_7b_white.drawString_border(g, LoadMap.getMapName(this.idPoint), x, num3 + WorldMap.fraPointer.frameHeight / 2, num4, mFont.tahoma_7b_black);
			}
			base.paint(g);
			this.paintNPC(g);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Paint WorldMap.");
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	private void paintNPC(mGraphics g)
	{
		if (this.npcChat != null)
		{
			GameCanvas.resetTrans(g);
			int num = this.xpanel;
			int num2 = this.ypanel;
			AvMain.paintRect(g, num, num2, this.wpanel, this.hpanel, true);
			this.npcChat.paintBigAvatar(g, num, num2);
			AvMain.Font3dWhite(g, this.npcChat.name, num + 5, num2 + GameCanvas.hText, 0);
			if (this.runText != null)
			{
				this.runText.paintText(g, 0);
			}
			GameCanvas.resetTrans(g);
			for (int i = 0; i < this.vecCmd.size(); i++)
			{
				iCommand iCommand = (iCommand)this.vecCmd.elementAt(i);
				iCommand.paint(g, iCommand.xCmd, iCommand.yCmd);
			}
		}
	}

	public override void update()
	{
		this.updateKey();
		this.cam.UpdateCamera();
		if (GameScreen.player.isDie)
		{
			GameCanvas.game.Show();
		}
		// The running text and the buttons update only in panel mode, matching paintNPC.
		if (this.npcChat != null)
		{
			if (this.runText != null)
			{
				this.runText.updateDlg();
			}
			for (int i = 0; i < this.vecCmd.size(); i++)
			{
				iCommand iCommand = (iCommand)this.vecCmd.elementAt(i);
				iCommand.updatePointer();
			}
		}
	}

	public void updateKey()
	{
		WorldMap.move = true;
		// Each held direction moves the cursor 5 pixels and aims the camera at it. The bound is
		// checked before the step, so from x = 3 a left press gives -2 and the next frame clamps
		// it to 0. The lower limit h - 2 * blankY equals hpaintMap.
		if (GameCanvas.keyMove(2))
		{
			if (this.xPoint > 0)
			{
				this.xPoint -= 5;
			}
			else
			{
				this.xPoint = 0;
			}
			this.cam.xTo = this.xPoint - MotherCanvas.hw;
			WorldMap.move = false;
		}
		else if (GameCanvas.keyMove(0))
		{
			if (this.xPoint < this.wpaintMap)
			{
				this.xPoint += 5;
			}
			else
			{
				this.xPoint = this.wpaintMap;
			}
			this.cam.xTo = this.xPoint - MotherCanvas.hw;
			WorldMap.move = false;
		}
		else if (GameCanvas.keyMove(1))
		{
			if (this.yPoint > 0)
			{
				this.yPoint -= 5;
			}
			else
			{
				this.yPoint = 0;
			}
			this.cam.yTo = this.yPoint - MotherCanvas.hh + MotherCanvas.h4;
			WorldMap.move = false;
		}
		else if (GameCanvas.keyMove(3))
		{
			if (this.yPoint < this.h - 2 * this.blankY)
			{
				this.yPoint += 5;
			}
			else
			{
				this.yPoint = this.h - 2 * this.blankY;
			}
			this.cam.yTo = this.yPoint - MotherCanvas.hh + MotherCanvas.h4;
			WorldMap.move = false;
		}
		if (WorldMap.move)
		{
			this.findNearestPoint();
		}
		// cmdMove runs only when vecCmd holds it as well as cmdBack. The keys are cleared so a
		// held key does not fire again on the next frame.
		if (GameCanvas.keyMyHold[12] || GameCanvas.keyMyHold[5])
		{
			if (this.vecCmd.size() > 1)
			{
				this.cmdMove.perform();
			}
			GameCanvas.clearKeyPressed(12);
			GameCanvas.clearKeyHold(12);
			GameCanvas.clearKeyPressed(5);
			GameCanvas.clearKeyHold(5);
		}
		else if (GameCanvas.keyMyHold[13])
		{
			this.cmdBack.perform();
			GameCanvas.clearKeyPressed(13);
			GameCanvas.clearKeyHold(13);
		}
		base.updatekey();
	}

	/// <summary>
	/// On the first move frame the drag stores the pointer and camera positions. Later frames shift
	/// the camera opposite to the pointer's travel, clamped, with the target synced: start px 100,
	/// xCam 40, pointer now 70 gives xCam = 40 - (70 - 100) = 70.
	/// </summary>
	public override void updatePointer()
	{
		base.updatePointer();
		if (GameCanvas.isPointerMove[0])
		{
			if (!this.ismove)
			{
				this.beginx = GameCanvas.px[0];
				this.beginy = GameCanvas.py[0];
				this.xafter = this.cam.xCam;
				this.yafter = this.cam.yCam;
				this.ismove = true;
			}
			else
			{
				this.cam.xCam = this.xafter - (GameCanvas.px[0] - this.beginx);
				this.cam.yCam = this.yafter - (GameCanvas.py[0] - this.beginy);
				if (this.cam.xCam < 0)
				{
					this.cam.xCam = 0;
				}
				if (this.cam.xCam > this.cam.xLimit)
				{
					this.cam.xCam = this.cam.xLimit;
				}
				if (this.cam.yCam < 0)
				{
					this.cam.yCam = 0;
				}
				if (this.cam.yCam > this.cam.yLimit)
				{
					this.cam.yCam = this.cam.yLimit;
				}
				this.cam.xTo = this.cam.xCam;
				this.cam.yTo = this.cam.yCam;
			}
		}
		// Release, or any frame without movement, ends the drag so the next one records a fresh
		// start.
		if (GameCanvas.isPointerRelease[0] || !GameCanvas.isPointerMove[0])
		{
			this.ismove = false;
			this.beginx = 0;
			this.beginy = 0;
		}
		if (GameCanvas.isPointerDown[0] || GameCanvas.isPointerMove[0])
		{
			// Converts the pointer to map coordinates. Inside the map the cursor jumps there and
			// snaps, so a drag also moves the cursor.
			if (this.inMap(GameCanvas.px[0] + this.cam.xCam - this.x, GameCanvas.py[0] + this.cam.yCam - this.y))
			{
				this.xPoint = GameCanvas.px[0] + this.cam.xCam - this.x;
				this.yPoint = GameCanvas.py[0] + this.cam.yCam - this.y;
				this.findNearestPoint();
			}
		}
	}

	/// <summary>
	/// For example, on map 5, ids 0 and 9 return true and 5 returns false; ids outside
	/// idMap_canMove always return false.
	/// </summary>
	private bool checkCmdMove(int id)
	{
		for (int i = 0; i < WorldMap.idMap_canMove.Length; i++)
		{
			if (id == (int)WorldMap.idMap_canMove[i] && GameCanvas.loadmap.idMap != (int)WorldMap.idMap_canMove[i])
			{
				return true;
			}
		}
		return false;
	}

	public bool inMap(int x, int y)
	{
		bool result = false;
		if (x > 0 && x < this.wpaintMap && y > 0 && y < this.hpaintMap)
		{
			result = true;
		}
		return result;
	}

	public override void commandPointer(int index, int subIndex)
	{
		base.commandPointer(index, subIndex);
		switch (index)
		{
		// The waiting dialog is opened and closed within this call, around sending idPoint and
		// indexServer.
		case 0:
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			GlobalService.gI().dichuyen_xaphu(this.idPoint, this.indexServer);
			GameCanvas.end_Dialog("WorldMap commandPointer 0");
			break;
		case 1:
			GameCanvas.game.Show();
			break;
		}
	}
}
