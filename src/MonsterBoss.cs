/// <summary>
/// Client-side boss monster that chooses size, animation tables and special-attack frame bounds by
/// catalog id, builds its sprite parts from a binary block, and runs per-tick movement and attack
/// logic. The constructor copies the stats it is given, then setFrame overwrites the generic
/// animation table for each known id. update sends each tick to a per-id idle or attack routine, or
/// to update_Special_atk while isAtk_Special_Charge is not -1; a death branch plays a one-time
/// effect and later hides the boss. paint draws the known ids from catalog frameBoss data; when
/// that data is absent it reloads it from saved storage or asks the server. A special attack moves
/// isAtk_Special_Charge from 0 (move and charge) to 1 (attack loop) to 2 (finish), and
/// removeSpecAtk returns it to -1.
/// </summary>
public class MonsterBoss : MainMonster {
	/// <summary>
	/// Catalog ids that match the numeric case labels in setFrame, update, paint and setTypeAtk.
	/// Those switches compare literal numbers, so editing a value here does not reroute any boss.
	/// </summary>
	public const short boss_venus = 6;
	public const short boss_snail = 13;
	public const short boss_voi9nga = 20;
	public const short boss_ga9cua = 27;
	public const short boss_ngua9mao = 34;
	public const short boss_quyrong = 41;
	public const short boss_quyrong_chanTrai = 42;
	public const short boss_quyrong_chanPhai = 43;
	public const short boss_rua = 67;
	public const short boss_giaolong = 74;
	public const short boss_khi = 108;
	public const short boss_matquy = 88;

	/// <summary>
	/// Number of frame rows in a single-sheet image; paint_frame sets h to the sheet height divided
	/// by this, so a 200 px sheet gives rows of 50 px.
	/// </summary>
	private int nFrame = 4;
	/// <summary>
	/// Tick period for random turning in not_infire_venus: with no focus, the boss flips direction
	/// whenever GameCanvas.gameTick is a multiple of this value.
	/// </summary>
	private int tickChangeDir;
	/// <summary>
	/// Guards the death effect so it is added once; update clears it on every tick while the boss
	/// is alive.
	/// </summary>
	private bool isAddEffDie;
	/// <summary>
	/// Ticks counted after the death effect was added; at 50 the boss stops painting.
	/// </summary>
	private int tickdie;
	/// <summary>
	/// Sleep state for the ids 6 and 13 routines, which swap in sleeping animation tables while it
	/// is true; a normal or special attack clears it.
	/// </summary>
	private bool isSleep = true;
	/// <summary>
	/// Set once a boss-data request has gone to the server, so paint_tool does not send one every
	/// frame; it is cleared on ticks that are multiples of 300, which allows a retry.
	/// </summary>
	private bool isDown;
	/// <summary>
	/// Idle ticks counted with no focus target; reaching 200 puts the ids 6 and 13 bosses to sleep.
	/// </summary>
	private int changeFrame;
	/// <summary>
	/// Target x captured at the start of a charge in atk_update_ngua9mao, so later moves by the
	/// target do not change the destination; -1 means none is captured.
	/// </summary>
	private int xRun = -1;
	/// <summary>
	/// Becomes true when the attack action starts, which stops the trail effect that is added on
	/// even frames during the approach.
	/// </summary>
	private bool isAddFire;
	private int yRun;
	/// <summary>
	/// vMax saved while the boss speeds to its special-attack spot (speed 10); -1 means nothing is
	/// saved, and setCharge restores the value when it is positive.
	/// </summary>
	private int vTam = -1;
	/// <summary>
	/// Frame bounds for special action 12 (typeAtk 0). While charging, f wraps from end_loop back
	/// to start_loop. In the attack state it wraps from end_atk back to end_loop. The _2 fields do
	/// the same for action 13 (typeAtk 1).
	/// </summary>
	private int special_atk_start_loop;
	private int special_atk_end_loop;
	private int special_atk_end_atk;
	private int special_atk_start_loop_2;
	private int special_atk_end_loop_2;
	private int special_atk_end_atk_2;
	/// <summary>
	/// Overlay effect for special attacks of ids 27 and 67. It is created on the first
	/// paint_Special_atk call, which draws nothing that frame.
	/// </summary>
	private FrameImage fraSpecATK;
	public Start_Skill specskillCurrent;
	/// <summary>
	/// While false, end_atking_Special_atk keeps the attack in state 1; set_Special_atk sets it
	/// false.
	/// </summary>
	public bool isEndSpec = true;
	/// <summary>
	/// True while the boss walks to its special-attack spot at speed 10 before charging; setCharge
	/// clears it once charging begins.
	/// </summary>
	private bool isSpeedUp;
	/// <summary>
	/// Destination x for the special-attack run; for skill 123, state 2 begins only once the boss
	/// is within 5 px of it.
	/// </summary>
	private int xSpecTo;
	/// <summary>
	/// Special skill in progress; removeSpecAtk sets it to -1. Value 120 adds ground effects while
	/// charging and 123 makes the boss run to xSpecTo.
	/// </summary>
	private short idSpecSkill;
	/// <summary>
	/// Width passed to GameScreen.addEffectSkill for special and dash attacks.
	/// </summary>
	private short wSpecSkill;

	/// <summary>
	/// Builds a boss from server data. mAction first comes from the catalog entry for typeMove, and
	/// vMax from setSpeed. setFrame runs last because, for known ids, it replaces mAction, w, h and
	/// sometimes vMax and rangeMove. A boss created with hp 0 or below starts dead, so its first
	/// update goes straight to the death branch.
	/// </summary>
	public MonsterBoss(short idCat, int ID, sbyte typeBoss, sbyte typeMove, string name, int x, int y, int maxhp, int hp, short rangeMove, short lv, sbyte typePk) : base(ID, x, y) {
		this.idCatMonster = idCat;
		this.typeBoss = typeBoss;
		this.typeMove = typeMove;
		this.name = name;
		this.Lv = lv;

		this.isMoveToPoint = false;
		this.mAction = CatalogyMonster.get_mAcMon(this.typeMove);
		this.nFrame = 4;
		this.setDir(0);
		// w and h stay -1 until setFrame sets them for a known id or paint_frame measures them
		// from the sprite sheet.
		this.w = this.h = -1;
		this.vMax = this.setSpeed();
		this.maxHp = maxhp;
		this.hp = hp;
		this.rangeMove = rangeMove;
		if (hp > 0) {
			this.isDie = false;
		} else {
			this.isDie = true;
		}
		this.inAir = false;
		this.inWater = false;
		this.inClimb = false;
		this.inFire = false;
		this.typeAtk = -1;
		this.typePK = typePk;
		// Random turning period for the sleeping or idle boss of id 6.
		this.tickChangeDir = CRes.random(50, 150);

		this.fraSpecATK = null;
		// Must stay last so its per-id values win over the defaults set above.
		this.setFrame();
	}

	/// <summary>
	/// Looks up one boss image in the ObjectData.hashImageBOSS cache under the key
	/// "catalogId_imageId" (for example "41_3"). A negative image id returns null without a lookup.
	/// </summary>
	public static MainImage getImage(int idCatMonster, int id) {
		if (id < 0) {
			return null;
		}
		string key = idCatMonster + "_" + id;
		MainImage mainImage = null;
		mainImage = ObjectData.getImagePath(11, string.Empty, key, ObjectData.hashImageBOSS);
		return mainImage;
	}

	/// <summary>
	/// Parses a boss sprite block into the catalog entry. Layout: a byte count of images, then for
	/// each image a byte ID and four shorts x0, y0, w, h. Next comes a short frame count, and each
	/// frame has a byte part count followed by short dx, short dy and byte image index per part. A
	/// short count of trailing shorts follows, then two bytes; all of these are read and dropped.
	/// Any exception is logged and leaves the arrays partly filled.
	/// </summary>
	private static void readBoss(DataInputStream iss, int idCatMonster) {
		try {
			sbyte b = iss.readByte();
			CatalogyMonster catalogyMonster = MainMonster.getCatalogyMonster(idCatMonster);
			catalogyMonster.imgs = new mImage[(int)b];
			catalogyMonster.imginfo = new ImageInfo[(int)b];
			for (int i = 0; i < catalogyMonster.imgs.Length; i++) {
				catalogyMonster.imginfo[i] = new ImageInfo();
				catalogyMonster.imginfo[i].ID = iss.readByte();
				catalogyMonster.imginfo[i].x0 = iss.readShort();
				catalogyMonster.imginfo[i].y0 = iss.readShort();
				catalogyMonster.imginfo[i].w = iss.readShort();
				catalogyMonster.imginfo[i].h = iss.readShort();
				// Each image is first looked for as a bundled file named after its ID. If that
				// fails, the cache lookup below is keyed by the position i, not by ID.
				catalogyMonster.imgs[i] = mImage.createImage("/mon/boss/" + idCatMonster + "/" + (idCatMonster + "_small" + catalogyMonster.imginfo[i].ID + ".png"));
				if (catalogyMonster.imgs[i] == null) {
					catalogyMonster.imgs[i] = getImage(idCatMonster, i).img;
				}
			}
			short num = iss.readShort();
			catalogyMonster.frameBoss = new Frame[(int)num];
			for (int j = 0; j < catalogyMonster.frameBoss.Length; j++) {
				catalogyMonster.frameBoss[j] = new Frame();
				sbyte b2 = iss.readByte();
				catalogyMonster.frameBoss[j].dx = new short[(int)b2];
				catalogyMonster.frameBoss[j].dy = new short[(int)b2];
				catalogyMonster.frameBoss[j].idImg = new sbyte[(int)b2];
				for (int k = 0; k < (int)b2; k++) {
					catalogyMonster.frameBoss[j].dx[k] = iss.readShort();
					catalogyMonster.frameBoss[j].dy[k] = iss.readShort();
					catalogyMonster.frameBoss[j].idImg[k] = iss.readByte();
				}
			}
			// Trailing shorts and the final two bytes are read only to use up the block.
			short num2 = iss.readShort();
			for (int l = 0; (int)l < (int)num2; l++) {
				iss.readShort();
			}
			iss.readByte();
			iss.readByte();
		} catch (System.Exception arg) {
			mSystem.printlnErr("Err load tool boss:" + arg);
		}
	}

	/// <summary>
	/// The first short of the block is the catalog id, and the rest goes to readBoss. With isSave
	/// the whole array, id included, is stored as "databoss_&lt;id&gt;", the key paint_tool reads.
	/// paint_tool passes false so a stored block is not written again.
	/// </summary>
	public static void LoadBoss(sbyte[] mdata, bool isSave) {
		ByteArrayInputStream is2 = new ByteArrayInputStream(mdata);
		DataInputStream dataInputStream = new DataInputStream(is2);
		try {
			short num = dataInputStream.readShort();
			readBoss(dataInputStream, (int)num);
			if (isSave) {
				SaveRms.saveData(mdata, "databoss_" + num);
			}
		} catch (System.Exception arg) {
			mSystem.printlnErr("Err LoadBoss:" + arg);
		}
	}

	/// <summary>
	/// Sets w, h, the animation table and the special-attack frame bounds for each known catalog
	/// id; other ids keep the catalog defaults. Each mAction row is an action index and lists
	/// frameBoss indexes in order, and a repeated index holds that pose for more steps of f. In the
	/// shown code, row 0 is restored after attacks, rows 2 and 9 are attack actions, row 4 is used
	/// while dead, row 6 triggers falling, and rows 12 and 13 are the special charge for typeAtk 0
	/// and 1.
	/// </summary>
	public void setFrame() {
		switch (idCatMonster) {
			case 6:
				this.w = 70;
				this.h = 85;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						3,
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						4,
						5,
						5,
						5,
						5,
						5,
						4,
						4,
						4,
						4,
						4
					},
					new sbyte[]{
						6,
						6,
						7,
						7,
						8,
						8,
						9,
						9,
						10,
						10,
						11,
						11,
						12,
						12,
						11,
						11,
						10,
						10,
						11,
						11,
						12,
						12,
						11,
						11,
						10,
						10,
						9,
						9,
						8,
						8
					},
					new sbyte[]{
						23,
						24,
						25,
						24,
						24,
						24,
						23,
						23,
						23,
						26,
						26,
						26,
						27,
						27
					},
					new sbyte[]{
						13,
						13,
						13,
						14,
						14,
						14,
						15,
						15,
						15,
						14,
						14,
						14
					},
					new sbyte[]{
						0,
						0,
						0,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						16,
						17,
						18,
						19,
						20,
						20,
						21,
						22,
						22,
						21,
						20,
						20,
						21,
						22,
						22,
						21,
						20,
						20,
						21,
						22,
						22,
						21,
						21,
						19,
						19,
						18,
						18,
						17,
						17
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						6,
						6,
						7,
						7,
						8,
						8,
						9,
						9,
						10,
						10,
						11,
						11,
						12,
						12,
						11,
						11,
						10,
						10,
						9,
						9,
						8,
						8
					}
				};
				// Row 12 has 22 entries. Charging loops f through 8..14 and wraps at 15. The
				// attack state loops 15..19 and wraps at 20. State 2 ends at f 19 (22 - 3).
				this.special_atk_start_loop = 8;
				this.special_atk_end_loop = 15;
				this.special_atk_end_atk = 20;
				break;
			case 13:
				this.w = 60;
				this.h = 40;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						3,
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						4,
						5,
						5,
						5,
						5,
						5,
						4,
						4,
						4,
						4,
						4
					},
					new sbyte[]{
						6,
						6,
						6,
						4,
						4,
						4,
						10,
						10,
						11,
						11,
						10,
						10
					},
					new sbyte[]{
						14,
						14,
						15,
						15,
						16,
						16,
						15
					},
					new sbyte[]{
						17,
						18,
						19,
						18
					},
					new sbyte[]{
						0,
						0,
						0,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						6,
						6,
						4,
						4,
						10,
						10,
						11,
						11,
						12,
						12,
						11,
						11,
						10,
						10,
						11,
						11,
						12,
						12,
						11,
						11,
						13,
						13,
						13
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						6,
						6,
						4,
						4,
						10,
						10,
						11,
						11,
						12,
						12,
						11,
						11,
						13,
						13,
						13
					}
				};
				// Row 12 has 15 entries: charging wraps 11 back to 4, attacking wraps 13 back to
				// 11, and state 2 ends at 12. rangeMove and vMax below replace the constructor
				// values.
				this.special_atk_start_loop = 4;
				this.special_atk_end_loop = 11;
				this.special_atk_end_atk = 13;
				this.rangeMove = LoadMap.wTile;
				this.vMax = 1;
				break;
			case 20:
				this.w = 70;
				this.h = 56;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						4,
						4,
						4,
						5,
						5,
						6,
						6,
						5,
						5,
						3,
						3,
						3,
						7,
						7,
						8,
						8,
						7,
						7
					},
					new sbyte[]{
						0,
						0,
						0,
						11,
						11,
						10,
						9,
						9,
						10,
						11,
						11,
						12,
						12,
						13,
						13,
						13,
						12,
						12
					},
					new sbyte[]{
						23,
						23,
						24,
						24,
						25,
						25,
						24,
						24
					},
					new sbyte[]{
						23,
						23,
						26,
						26,
						23,
						23,
						27,
						27
					},
					new sbyte[]{
						4,
						4,
						4,
						5,
						5,
						6,
						6,
						5,
						5,
						3,
						3,
						3,
						7,
						7,
						8,
						8,
						7,
						7
					},
					new sbyte[]{
						4,
						4,
						4,
						5,
						5,
						6,
						6,
						5,
						5,
						3,
						3,
						3,
						7,
						7,
						8,
						8,
						7,
						7
					},
					new sbyte[]{
						4,
						4,
						4,
						5,
						5,
						6,
						6,
						5,
						5,
						3,
						3,
						3,
						7,
						7,
						8,
						8,
						7,
						7
					},
					new sbyte[]{
						0,
						0,
						0,
						22,
						22,
						21,
						21,
						20,
						20,
						19,
						19,
						20,
						20,
						19,
						19,
						20,
						20,
						19,
						19,
						20,
						20,
						21,
						21,
						22,
						22,
						0,
						0,
						1,
						1,
						1
					},
					new sbyte[]{
						17,
						16,
						15,
						14,
						14,
						15,
						16,
						17,
						17,
						18,
						18,
						17,
						17,
						18,
						18
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						11,
						11,
						10,
						10,
						15,
						14,
						14,
						15,
						16,
						17,
						17,
						18,
						18,
						17,
						17,
						18,
						18,
						10,
						9,
						9,
						10,
						11,
						11,
						12,
						12,
						13,
						13,
						13,
						12,
						12
					}
				};
				// Row 12 has 33 entries, so the bounds 7, 19 and 32 stay within it; state 2 ends
				// once f reaches 30.
				this.special_atk_start_loop = 7;
				this.special_atk_end_loop = 19;
				this.special_atk_end_atk = 32;
				this.rangeMove = LoadMap.wTile;
				this.vMax = 3;
				break;
			case 27:
				this.w = 70;
				this.h = 55;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						2,
						2,
						3,
						4,
						3,
						2,
						2,
						5,
						6,
						5
					},
					new sbyte[]{
						7,
						7,
						8,
						8,
						9,
						9,
						8,
						8,
						9,
						9,
						8,
						8,
						9,
						9,
						8,
						8
					},
					new sbyte[]{
						14,
						14,
						21,
						22,
						23,
						24,
						23,
						22,
						23,
						24
					},
					new sbyte[]{
						22,
						23,
						24,
						23
					},
					new sbyte[]{
						2,
						2,
						3,
						4,
						3,
						2,
						2,
						5,
						6,
						5
					},
					new sbyte[]{
						2,
						2,
						3,
						4,
						3,
						2,
						2,
						5,
						6,
						5
					},
					new sbyte[]{
						2,
						2,
						3,
						4,
						3,
						2,
						2,
						5,
						6,
						5
					},
					new sbyte[]{
						8,
						8,
						10,
						10,
						10,
						11,
						11,
						12,
						12,
						11,
						11,
						13,
						13,
						11,
						11,
						12,
						12,
						11,
						11,
						13,
						13,
						11,
						11,
						12,
						12
					},
					new sbyte[]{
						14,
						14,
						15,
						16,
						17,
						18,
						19,
						19,
						20,
						20,
						19,
						19,
						18,
						18,
						19,
						19,
						20,
						20,
						19,
						19,
						18,
						18,
						17,
						16,
						15
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						14,
						14,
						15,
						16,
						17,
						18,
						19,
						19,
						20,
						20,
						19,
						19,
						18,
						18,
						18,
						19,
						19,
						20,
						20,
						19,
						19,
						18,
						18,
						17,
						16,
						15
					}
				};
				// Row 12 has 26 entries: charging loops 5..12, attacking loops 13..21, and state 2
				// ends at 23.
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				this.special_atk_start_loop = 5;
				this.special_atk_end_loop = 13;
				this.special_atk_end_atk = 22;
				break;
			case 34:
				this.w = 70;
				this.h = 55;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						0,
						0,
						0,
						4,
						4,
						4,
						4
					},
					new sbyte[]{
						0,
						0,
						0,
						12,
						13,
						14,
						15,
						13,
						12,
						16,
						16,
						17,
						17,
						0,
						0,
						0
					},
					new sbyte[]{
						18,
						18,
						19,
						19,
						20,
						20,
						19,
						19
					},
					new sbyte[]{
						18,
						18,
						21,
						22,
						22,
						21
					},
					new sbyte[]{
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						0,
						0,
						0,
						4,
						4,
						4,
						4
					},
					new sbyte[]{
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						0,
						0,
						0,
						4,
						4,
						4,
						4
					},
					new sbyte[]{
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						0,
						0,
						0,
						4,
						4,
						4,
						4
					},
					new sbyte[]{
						0,
						0,
						0,
						12,
						13,
						14,
						14,
						14,
						15,
						15,
						15,
						13,
						13,
						12,
						0,
						0,
						0,
						0
					},
					new sbyte[]{
						5,
						5,
						6,
						6,
						7,
						7,
						8,
						8
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						0,
						12,
						13,
						14,
						14,
						14,
						15,
						15,
						15,
						13,
						13,
						12,
						0,
						0,
						12,
						13,
						14,
						15,
						13,
						12,
						16,
						16,
						17,
						17,
						0,
						0,
						0,
						12,
						13,
						14,
						14,
						14,
						15,
						15,
						15,
						13,
						13,
						12,
						0,
						0,
						0,
						0
					},
					new sbyte[]{
						9,
						9,
						9,
						9,
						10,
						10,
						10,
						10,
						11,
						11,
						11,
						11,
						10,
						10,
						10,
						10,
						11,
						11,
						11,
						11,
						10,
						10,
						10,
						5,
						5,
						6,
						6,
						7,
						7,
						8,
						8
					}
				};
				// Two special variants. For typeAtk 0, row 12 (43 entries) uses 13/24/42. For
				// typeAtk 1 (skill 123), row 13 (31 entries) uses the _2 bounds 4/22/30, so f
				// loops 4..21 while charging and 22..29 while attacking, and state 2 ends at 28.
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				this.special_atk_start_loop = 13;
				this.special_atk_end_loop = 24;
				this.special_atk_end_atk = 42;
				this.special_atk_start_loop_2 = 4;
				this.special_atk_end_loop_2 = 22;
				this.special_atk_end_atk_2 = 30;
				break;
			case 41:
				// typeRespawn and isPaintAfterTile are set only here and for some later ids; w 50
				// by h 180 makes this the tallest hit box in the table.
				this.typeRespawn = 3;
				this.isPaintAfterTile = true;
				this.w = 50;
				this.h = 180;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						0,
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3
					},
					new sbyte[]{
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						0,
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3
					},
					new sbyte[]{
						16,
						16,
						16,
						17,
						17,
						17,
						18,
						18,
						19,
						19,
						20,
						20,
						21,
						21,
						22,
						22,
						23,
						23,
						24,
						24,
						25,
						25,
						26,
						26,
						27,
						27,
						22,
						22,
						23,
						23,
						21,
						21,
						20,
						20,
						21,
						21
					},
					new sbyte[]{
						27,
						27,
						27,
						28,
						28,
						29,
						29,
						30,
						30,
						31,
						31,
						30,
						30,
						29,
						29,
						28,
						28,
						27,
						27,
						27
					},
					new sbyte[]{
						37,
						37,
						38,
						38,
						39,
						39,
						40,
						40,
						41,
						42,
						43,
						44,
						45,
						46,
						47,
						48,
						49,
						50,
						51,
						52,
						51,
						51,
						52,
						52,
						52,
						52,
						52
					},
					new sbyte[1],
					new sbyte[1],
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						14,
						14,
						15,
						16,
						17,
						18,
						19,
						19,
						20,
						20,
						19,
						19,
						18,
						18,
						18,
						19,
						19,
						20,
						20,
						19,
						19,
						18,
						18,
						17,
						16,
						15
					}
				};
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				// Row 12 has 26 entries, so state 2 ends at f 23.
				this.special_atk_start_loop = 5;
				this.special_atk_end_loop = 13;
				this.special_atk_end_atk = 21;
				break;
			case 42:
			case 43:
				// Ids 42 and 43 share one table and one set of bounds; elsewhere they differ only
				// where code tests them by id.
				this.typeRespawn = 3;
				this.w = 50;
				this.h = 70;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						0,
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3
					},
					new sbyte[]{
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						0,
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3
					},
					new sbyte[]{
						5,
						5,
						6,
						6,
						7,
						7,
						8,
						8,
						9,
						9,
						10,
						10,
						11,
						12,
						13,
						14,
						13,
						14,
						13,
						14,
						13,
						14,
						15
					},
					new sbyte[]{
						27,
						27,
						27,
						28,
						28,
						29,
						29,
						30,
						30,
						31,
						31,
						30,
						30,
						29,
						29,
						28,
						28,
						27,
						27,
						27
					},
					new sbyte[]{
						28,
						28,
						29,
						29,
						30,
						30,
						31,
						31,
						32,
						32,
						33,
						33,
						34,
						34,
						35,
						35,
						36,
						36,
						35,
						35,
						34,
						34,
						33,
						33,
						32,
						32,
						33,
						33,
						34,
						34,
						35,
						35,
						36,
						36,
						35,
						35,
						34,
						34
					},
					new sbyte[1],
					new sbyte[1],
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						5,
						5,
						6,
						6,
						7,
						7,
						8,
						8,
						9,
						9,
						9,
						9,
						10,
						10,
						10,
						10,
						11,
						12,
						13,
						14,
						13,
						14,
						13,
						14,
						13,
						14,
						15
					}
				};
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				// Row 12 has 27 entries: charging loops 8..14, attacking loops 15..20, and state 2
				// ends at 24.
				this.special_atk_start_loop = 8;
				this.special_atk_end_loop = 15;
				this.special_atk_end_atk = 21;
				break;
			case 67:
				this.typeRespawn = 1;
				this.w = 90;
				this.h = 55;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						3,
						3,
						4,
						4,
						4,
						3,
						3,
						0,
						0,
						0,
						5,
						5,
						6,
						6,
						6,
						5,
						5
					},
					new sbyte[]{
						2,
						2,
						7,
						8,
						8,
						9,
						9,
						9,
						9,
						7,
						7,
						2,
						2
					},
					new sbyte[]{
						12,
						12,
						13,
						13,
						14,
						14,
						13,
						13
					},
					new sbyte[]{
						12,
						12,
						15,
						15,
						12,
						12,
						16,
						16
					},
					new sbyte[1],
					new sbyte[1],
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						2,
						2,
						7,
						9,
						9,
						8,
						8,
						10,
						10,
						11,
						11,
						10,
						10,
						8,
						8,
						10,
						10,
						11,
						11,
						10,
						10,
						11,
						11,
						10,
						10,
						8,
						8,
						10,
						10,
						11,
						11,
						8,
						8,
						9,
						9,
						7,
						7,
						0,
						0,
						0,
						1,
						1,
						1,
						2,
						2,
						2,
						1,
						1,
						1
					}
				};
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				// Row 12 has 49 entries, which leaves long tails after the attack bound of 30.
				this.special_atk_start_loop = 7;
				this.special_atk_end_loop = 18;
				this.special_atk_end_atk = 30;
				break;
			case 74:
				this.typeRespawn = 1;
				this.w = 70;
				this.h = 55;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3
					},
					new sbyte[]{
						2,
						2,
						2,
						7,
						7,
						7,
						8,
						8,
						9,
						9,
						9,
						10,
						10,
						10
					},
					new sbyte[]{
						14,
						14,
						15,
						15,
						16,
						16,
						15,
						15
					},
					new sbyte[]{
						11,
						11,
						12,
						12,
						13,
						13,
						12,
						12
					},
					new sbyte[1],
					new sbyte[1],
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						10,
						10,
						10,
						10,
						10,
						10,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						7,
						7,
						11,
						11,
						12,
						12,
						11,
						11,
						7,
						7,
						11,
						11,
						12,
						12,
						11,
						11,
						10,
						10,
						10,
						10,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2
					}
				};
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				// Row 12 has 60 entries; the wide 6..26 charge loop covers most of the row.
				this.special_atk_start_loop = 6;
				this.special_atk_end_loop = 27;
				this.special_atk_end_atk = 43;
				break;
			case 108:
				this.typeRespawn = 1;
				this.w = 50;
				this.h = 40;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2
					},
					new sbyte[]{
						3,
						3,
						3,
						3,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3,
						5,
						5,
						5,
						5
					},
					new sbyte[]{
						14,
						14,
						15,
						16,
						16,
						16,
						16,
						17,
						17,
						17,
						17
					},
					new sbyte[]{
						18,
						18,
						18,
						18,
						21,
						21,
						21,
						21
					},
					new sbyte[]{
						19,
						19,
						19,
						20,
						20,
						20
					},
					new sbyte[1],
					new sbyte[1],
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						3,
						3,
						3,
						8,
						8,
						8,
						6,
						6,
						6,
						7,
						7,
						7,
						6,
						6,
						6,
						7,
						7,
						7,
						6,
						6,
						6,
						7,
						7,
						7,
						13,
						13,
						13,
						13,
						13,
						13,
						3,
						3,
						3
					},
					new sbyte[]{
						9,
						9,
						9,
						10,
						10,
						10,
						11,
						11,
						12,
						12,
						13,
						13,
						11,
						11,
						11,
						12,
						12,
						13,
						13,
						11,
						11,
						12,
						12,
						11,
						11,
						12,
						12,
						13,
						13,
						13,
						12,
						12,
						3,
						3,
						3
					}
				};
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				// Both variants are used, since setTypeSpecAtk picks typeAtk 1 for skill 139. Row
				// 12 (33 entries) uses 6/23/32 and row 13 (35 entries) uses 6/29/34.
				this.special_atk_start_loop = 6;
				this.special_atk_end_loop = 23;
				this.special_atk_end_atk = 32;
				this.special_atk_start_loop_2 = 6;
				this.special_atk_end_loop_2 = 29;
				this.special_atk_end_atk_2 = 34;
				break;
			case 88:
				this.typeRespawn = 1;
				this.w = 50;
				this.h = 40;
				this.mAction = new sbyte[][]{
					new sbyte[]{
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						1,
						1,
						1,
						2,
						2,
						2,
						2,
						2,
						1,
						1,
						1,
						1,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						0,
						3,
						3,
						3,
						3,
						3,
						0,
						0,
						0,
						0,
						4,
						4,
						4,
						4,
						4
					},
					new sbyte[]{
						1,
						1,
						1,
						9,
						9,
						9,
						10,
						10,
						10,
						11,
						11,
						11,
						12,
						12,
						12,
						11,
						11,
						11,
						10,
						10,
						10
					},
					new sbyte[]{
						13,
						13,
						14,
						14,
						15,
						15,
						14,
						14
					},
					new sbyte[]{
						16,
						16,
						18,
						18,
						17,
						17,
						18,
						18
					},
					new sbyte[1],
					new sbyte[1],
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[1],
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						1
					},
					new sbyte[]{
						0,
						0,
						0,
						1,
						1,
						1,
						2,
						2,
						2,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3,
						5,
						5,
						6,
						6,
						7,
						7,
						8,
						8,
						4,
						4,
						4,
						4,
						3,
						3,
						3,
						3
					},
					new sbyte[]{
						13
					}
				};
				this.rangeMove = LoadMap.wTile;
				this.vMax = 2;
				// Row 12 has 33 entries; the extra row 13 holds one frame and is not used here
				// because this id always charges with typeAtk 0.
				this.special_atk_start_loop = 9;
				this.special_atk_end_loop = 16;
				this.special_atk_end_atk = 24;
				break;
		}
	}

	/// <summary>
	/// Runs the shared update first, then the boss logic. While the boss is alive, death
	/// bookkeeping is reset each tick, and the routine for its id runs unless a special attack is
	/// active. When the boss is dead, any special attack is cancelled and action 4 is set each
	/// tick. Every id except 108 then adds one end effect (type 1 for ids 42 and 43) and stops
	/// painting 50 ticks later. Id 108 stays visible.
	/// </summary>
	public override void update() {
		base.update();
		if (!this.isDie) {
			this.tickdie = 0;
			this.isAddEffDie = false;
			if (this.isAtk_Special_Charge == -1) {
				switch (this.idCatMonster) {
					case 6:
						this.update_venus();
						return;
					case 13:
						this.update_snail();
						return;
					case 20:
						this.update_voi9nga();
						return;
					case 27:
						this.update_ga9cua();
						return;
					case 34:
						this.update_ngua9mao();
						return;
					case 41:
						this.update_quyrong();
						return;
					case 42:
					case 43:
						this.update_quyrong_tay();
						return;
					case 67:
						this.update_rua();
						return;
					case 74:
						this.update_giaolong();
						return;
					case 88:
						this.update_matquy();
						return;
					case 108:
						this.update_khi();
						return;
					default:
						return;
				}
			} else {
				this.update_Special_atk();
			}
		} else {
			// removeSpecAtk switches to action 0, so the death action must be set after it.
			this.removeSpecAtk();
			this.setAction(4, 60);
			if (this.idCatMonster != 108) {
				if (!this.isAddEffDie) {
					int type = 0;
					if (this.idCatMonster == 42 || this.idCatMonster == 43) {
						type = 1;
					}
					GameScreen.addEffectEnd(120, 0, this.x, this.y, (MainObject)this, 0, type, 0);
					this.isAddEffDie = true;
				} else {
					this.tickdie++;
					if (this.tickdie == 50) {
						this.isPaint = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// The HP bar is drawn before the screen check, so it is drawn even when the body is off
	/// screen. The check box is x - w/2 .. x + w/2 wide and y - h .. y high, which treats (x, y) as
	/// the bottom centre. isNotSetScreen forces drawing. Known ids draw parts from catalog frames
	/// and others use a single sprite sheet.
	/// </summary>
	public override void paint(mGraphics g) {
		if (this.isPaint) {
			this.paintHp(g);
			if (GameScreen.setIsInScreen(this.x - this.w / 2, this.y - this.h, this.w, this.h) || this.isNotSetScreen) {
				switch (this.idCatMonster) {
					case 6:
					case 13:
					case 20:
					case 27:
					case 34:
					case 41:
					case 42:
					case 43:
					case 67:
					case 74:
					case 88:
					case 108:
						this.paint_tool(g);
						break;
					default:
						this.paint_frame(g);
						break;
				}
				this.paintName(g, this.colorName);
				this.paint_Special_atk(g);
			}
		}
	}

	/// <summary>
	/// Draws the current frame as parts from the catalog's frameBoss. If that data is missing, it
	/// loads the block from storage or requests it, and draws nothing this call. f wraps once it
	/// reaches the last index of the row, so the last entry is only shown for a dead id 41, which
	/// holds its final pose. A finished action 3 returns the boss to action 0.
	/// </summary>
	private void paint_tool(mGraphics g) {
		CatalogyMonster catalogyMonster = MainMonster.getCatalogyMonster(this.idCatMonster);
		if (catalogyMonster.frameBoss != null) {
			int num = this.Action;
			// An action index beyond the table is drawn as action 0 from its first frame.
			if (num > this.mAction.Length - 1) {
				num = 0;
				this.f = 0;
			}
			if (this.isDie) {
				if (this.idCatMonster != 41) {
					if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
						this.f = 0;
					}
				} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
					this.f = this.mAction[(int)((sbyte)this.Action)].Length - 1;
				}
			} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
				this.f = 0;
				if (this.Action == 3) {
					this.setAction(0, 61);
				}
			}
			Frame frame = catalogyMonster.frameBoss[(int)this.mAction[num][this.f]];
			for (int i = 0; i < frame.dx.Length; i++) {
				ImageInfo imgInfo = catalogyMonster.getImgInfo((sbyte)frame.idImg[i]);
				int type = 0;
				int num2 = 1;
				int anchor = global::mGraphics.TOP | global::mGraphics.LEFT;
				// Facing Direction 2 mirrors each part (transform 2) and anchors it by its right
				// edge at the mirrored offset. A part with dx 10 starts at x + 10 facing 0, and
				// ends at x - 10 facing 2.
				if (this.Direction == 2) {
					type = 2;
					num2 = -1;
					anchor = global::mGraphics.TOP | global::mGraphics.RIGHT;
				}
				if (catalogyMonster.imgs[(int)frame.idImg[i]] != null) {
					g.drawRegion(catalogyMonster.imgs[(int)frame.idImg[i]], 0, 0, imgInfo.w, imgInfo.h, type, this.x + (int)frame.dx[i] * num2 + this.dx, this.y + (int)frame.dy[i] + this.dy, anchor);
				} else {
					// A missing part image is fetched from the cache here and first drawn on a
					// later paint.
					catalogyMonster.imgs[(int)frame.idImg[i]] = MonsterBoss.getImage(this.idCatMonster, (int)frame.idImg[i]).img;
				}
			}
			return;
		}
		// There is no frame data, so first try the copy saved by LoadBoss under "databoss_<id>".
		DataInputStream dataInputStream = SaveRms.loadData("databoss_" + this.idCatMonster);
		if (dataInputStream == null) {
			// With no stored copy, at most one request is pending. isDown is cleared on ticks
			// divisible by 300, so a lost reply is asked for again at most once per such tick.
			if (this.isDown && GameCanvas.gameTick % 300 == 0) {
				this.isDown = false;
			}
			if (!this.isDown) {
				GlobalService.gI().get_DATA_BOSS(this.idCatMonster);
				this.isDown = true;
			}
			return;
		}
		try {
			// Reads all stored bytes and parses them without saving again; a read or parse failure
			// is ignored and retried on the next paint.
			sbyte[] array = new sbyte[dataInputStream.available()];
			dataInputStream.read(ref array);
			MonsterBoss.LoadBoss(array, false);
		} catch (System.Exception) {
		}
	}

	/// <summary>
	/// Single-sheet fallback: the sheet holds nFrame rows stacked vertically. Width is the full
	/// sheet width and each row is height / nFrame. A 60 by 200 sheet with nFrame 4 gives rows of
	/// 50 px, and frame index 2 is cut from y 100. The catalog's id_paint picks the sheet when a
	/// catalog entry exists.
	/// </summary>
	private void paint_frame(mGraphics g) {
		CatalogyMonster catalogyMonster = MainMonster.getCatalogyMonster(this.idCatMonster);
		if (catalogyMonster == null) {
			this.img = ObjectData.getImageAll(1, (short)this.idCatMonster, ObjectData.hashImageMonster);
		} else {
			this.img = ObjectData.getImageAll(1, (short)catalogyMonster.id_paint, ObjectData.hashImageMonster);
		}
		int num = this.Action;
		if (num > this.mAction.Length - 1) {
			num = 0;
			this.f = 0;
		}
		// Unlike paint_tool, f is reset only after passing the last index, so the last entry is
		// drawn here.
		if (this.f > this.mAction[(int)((sbyte)this.Action)].Length - 1) {
			this.f = 0;
		}
		if (this.img.img != null) {
			if (this.w != mImage.getImageWidth(this.img.img.image)) {
				this.w = mImage.getImageWidth(this.img.img.image);
			}
			if (this.h != mImage.getImageHeight(this.img.img.image) / (int)this.nFrame) {
				this.h = mImage.getImageHeight(this.img.img.image) / (int)this.nFrame;
			}
			this.setDx_Dy();
			g.drawRegion(this.img.img, 0, (int)this.mAction[num][this.f] * this.h, this.w, this.h, (int)this.Direction, this.x + this.dx, this.y + this.dy, global::mGraphics.BOTTOM | global::mGraphics.HCENTER);
		}
	}

	/// <summary>
	/// Prepares a normal attack: it restarts the animation and sets typeAtk for the attack routine.
	/// Ids 6, 13 and 20 pick action 2 for skill template 0 and action 9 otherwise. For the other
	/// ids the action is not set here; their attack routines set action 2 themselves. Ids 88 and
	/// 108 always get typeAtk 1.
	/// </summary>
	private void setTypeAtk(Start_Skill skill) {
		switch (this.idCatMonster) {
			case 6:
				this.f = 0;
				if (skill.skill.idTemplate == 0) {
					this.setAction(2, 62);
					this.typeAtk = 0;
					return;
				}
				this.setAction(9, 63);
				this.typeAtk = 1;
				return;
			case 13:
				this.f = 0;
				if (skill.skill.idTemplate == 0) {
					this.setAction(2, 64);
					this.typeAtk = 0;
					return;
				}
				this.setAction(9, 65);
				this.typeAtk = 1;
				return;
			case 20:
				this.f = 0;
				if (skill.skill.idTemplate == 0) {
					this.setAction(2, 66);
					this.typeAtk = 0;
					return;
				}
				this.setAction(9, 67);
				this.typeAtk = 1;
				return;
			case 27:
				this.f = 0;
				this.typeAtk = 0;
				return;
			case 34:
				this.f = 0;
				if (skill.skill.idTemplate == 0) {
					this.typeAtk = 0;
					return;
				}
				this.typeAtk = 1;
				return;
			case 41:
			case 42:
			case 43:
				this.f = 0;
				this.typeAtk = 0;
				return;
			case 67:
				this.f = 0;
				this.typeAtk = 0;
				return;
			case 74:
				this.f = 0;
				this.typeAtk = 0;
				return;
			case 88:
				this.f = 0;
				this.typeAtk = 1;
				return;
			case 108:
				this.f = 0;
				this.typeAtk = 1;
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// The skill and target vector passed in are ignored; everything comes from skillCurrent.
	/// </summary>
	public override void setDataBeginSkill(MainSkill skill, mVector vec) {
		this.beginFire();
	}

	/// <summary>
	/// Starts a normal attack only when skillCurrent carries a skill and a target vector. The
	/// targets are taken over and skillCurrent is cleared, so one skill starts one attack. inFire
	/// sends update to the attack routine, isAtk stays true until the hit is added, and afterwards
	/// the routine waits for the animation to end and calls resetIsAtk.
	/// </summary>
	public override void beginFire() {
		if (this.skillCurrent != null && this.skillCurrent.skill != null && this.skillCurrent.vecObjBeFire != null) {
			this.vecObjBeFire = this.skillCurrent.vecObjBeFire;
			this.setTypeAtk(this.skillCurrent);
			this.skillCurrent = null;
			this.inFire = true;
			this.isAtk = true;
			this.isAddFire = false;
		}
	}

	private void update_venus() {
		if (!this.inFire) {
			this.not_infire_venus();
			return;
		}
		this.atk_venus();
	}

	/// <summary>
	/// Ids 13, 20, 27, 34, 67, 74, 88 and 108 also run updateInWater after their idle or attack
	/// step, while ids 6, 41, 42 and 43 do not.
	/// </summary>
	private void update_snail() {
		if (!this.inFire) {
			this.not_infire_snail();
		} else {
			this.atk_snail();
		}
		this.updateInWater();
	}

	private void update_voi9nga() {
		if (!this.inFire) {
			this.not_infire_voi9nga();
		} else {
			this.atk_update_voi9nga();
		}
		this.updateInWater();
	}

	private void update_ga9cua() {
		if (!this.inFire) {
			this.not_infire_ga9cua();
		} else {
			this.atk_update_ga9cua();
		}
		this.updateInWater();
	}

	private void update_ngua9mao() {
		if (!this.inFire) {
			this.not_infire_ngua9mao();
		} else {
			this.atk_update_ngua9mao();
		}
		this.updateInWater();
	}

	/// <summary>
	/// Idle step shared in form by several ids: follow the movement path, resolve side collisions,
	/// choose the action from movement state, and fall while in action 6. Then drop a dead focus
	/// target or turn toward a live one.
	/// </summary>
	private void not_infire_ngua9mao() {
		if (!this.inFire) {
			this.move_toX_toY(false, false);
		}
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
	}

	/// <summary>
	/// Dash attack in two phases. While isAtk is true, the start point is stored once and the boss
	/// runs to the target x captured in xRun, at the target's vMax + 2. Within 20 px, or when the
	/// move call returns false, it switches to action 2, faces the target, and adds the hit 35 px
	/// ahead once f reaches the row length - 6 (frame 10 of 16 for id 34). Afterwards it walks back
	/// to the stored point, snaps onto it, clears xRun and resets the attack.
	/// </summary>
	private void atk_update_ngua9mao() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			int num = 0;
			if (this.obj_focus != null && this.xRun == -1) {
				this.xRun = this.obj_focus.x;
			}
			if (this.xRun != -1) {
				num = this.xRun - this.x;
			}
			if (!this.isAddxLast) {
				this.isAddxLast = true;
				this.xLast = this.x;
				this.yLast = this.y;
			}
			if (this.xRun != -1) {
				if (this.Action != 2) {
					if (this.obj_focus != null) {
						if (CRes.abs(num) < 20 || !this.setXY_with_dxdyNew(this.xRun, this.y, this.obj_focus.w, this.obj_focus.h, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
							this.isAddFire = true;
							this.vx = 0;
							this.vy = 0;
							this.setAction(2, 69);
							this.f = 0;
						}
					}
				} else {
					int x = this.x + ((this.Direction != 0) ? -35 : 35);
					int y = this.y - 5;
					if (this.obj_focus != null) {
						if (this.obj_focus.x < this.x) {
							this.setDir(0);
						} else {
							this.setDir(2);
						}
					}
					if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 6) {
						GameScreen.addEffectSkill(-1, this.skillDefault, (MainObject)this, this.vecObjBeFire, x, y, (int)this.wSpecSkill);
						this.isAtk = false;
						this.isAddxLast = false;
					}
				}
			}
			// A trail effect is added on even frames until the attack action starts; its last
			// argument is 0 for Direction 2 and 2 for Direction 0.
			if (!this.isAddFire && this.f % 2 == 0) {
				if (this.Direction == 2) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 0);
					return;
				}
				if (this.Direction == 0) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 2);
					return;
				}
			}
		} else {
			this.isAddFire = false;
			if (this.Action == 2) {
				if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
					this.setAction(1, 72);
					this.isAddxLast = true;
				}
			} else {
				this.isAddxLast = true;
			}
			if (this.isAddxLast) {
				if (CRes.abs(this.dx) < 20 || !this.setXY_with_dxdyNew(this.xLast, this.yLast, 1, 1, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
					this.x = this.xLast;
					this.y = this.yLast;
					this.isAddxLast = false;
					this.xRun = -1;
					this.setAction(0, 69);
					this.resetIsAtk();
				}
			}
		}
	}

	/// <summary>
	/// Same idle step as the other walking bosses: path movement, collisions, action choice,
	/// falling in action 6, then focus upkeep.
	/// </summary>
	private void not_infire_ga9cua() {
		if (!this.inFire) {
			this.move_toX_toY(false, false);
		}
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
	}

	/// <summary>
	/// Same dash pattern as atk_update_ngua9mao, but it chases the target's current x each tick
	/// instead of a captured one. The hit is added once f reaches the row length - 4, which is
	/// frame 12 of the 16-frame row 2 for id 27. The return walk ends within 20 px of the stored
	/// start.
	/// </summary>
	private void atk_update_ga9cua() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			int num = 0;
			if (this.obj_focus != null) {
				num = this.obj_focus.x - this.x;
			}
			if (!this.isAddxLast) {
				this.isAddxLast = true;
				this.xLast = this.x;
				this.yLast = this.y;
			}
			if (this.Action != 2) {
				if (this.obj_focus != null) {
					if (CRes.abs(num) < 20 || !this.setXY_with_dxdyNew(this.obj_focus.x, this.y, this.obj_focus.w, this.obj_focus.h, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
						this.isAddFire = true;
						this.vx = 0;
						this.vy = 0;
						this.setAction(2, 71);
						this.f = 0;
					}
				}
			} else {
				int x = this.x + ((this.Direction != 0) ? -35 : 35);
				int y = this.y - 5;
				if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 4) {
					GameScreen.addEffectSkill(-1, this.skillDefault, (MainObject)this, this.vecObjBeFire, x, y, (int)this.wSpecSkill);
					this.isAtk = false;
					this.isAddxLast = false;
				}
			}
			if (!this.isAddFire && this.f % 2 == 0) {
				if (this.Direction == 2) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 0);
					return;
				}
				if (this.Direction == 0) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 2);
					return;
				}
			}
		} else {
			this.isAddFire = false;
			if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
				this.setAction(1, 72);
				this.isAddxLast = true;
			}
			int num2 = this.xLast - this.x;
			if (this.isAddxLast) {
				if (CRes.abs(num2) < 20 || !this.setXY_with_dxdyNew(this.xLast, this.yLast, 1, 1, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
					this.x = this.xLast;
					this.y = this.yLast;
					this.isAddxLast = false;
					this.setAction(0, 76);
					this.resetIsAtk();
				}
			}
		}
	}

	/// <summary>
	/// Same idle step as the other walking bosses.
	/// </summary>
	private void not_infire_voi9nga() {
		if (!this.inFire) {
			this.move_toX_toY(false, false);
		}
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
	}

	/// <summary>
	/// Dash attack with a fixed hit frame: the hit is added once f reaches 5 in action 2, 35 px
	/// ahead of the boss and 5 px above its feet.
	/// </summary>
	private void atk_update_voi9nga() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			int num = 0;
			if (this.obj_focus != null) {
				num = this.obj_focus.x - this.x;
			}
			if (!this.isAddxLast) {
				this.isAddxLast = true;
				this.xLast = this.x;
				this.yLast = this.y;
			}
			if (this.Action != 2) {
				if (this.obj_focus != null) {
					if (CRes.abs(num) < 20 || !this.setXY_with_dxdyNew(this.obj_focus.x, this.y, this.obj_focus.w, this.obj_focus.h, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
						this.isAddFire = true;
						this.vx = 0;
						this.vy = 0;
						this.setAction(2, 74);
						this.f = 0;
					}
				}
			} else {
				int x = this.x + ((this.Direction != 0) ? -35 : 35);
				int y = this.y - 5;
				if (this.f >= 5) {
					GameScreen.addEffectSkill(-1, this.skillDefault, (MainObject)this, this.vecObjBeFire, x, y, (int)this.wSpecSkill);
					this.isAtk = false;
					this.isAddxLast = false;
				}
			}
			if (!this.isAddFire && this.f % 2 == 0) {
				if (this.Direction == 2) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 0);
					return;
				}
				if (this.Direction == 0) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 2);
					return;
				}
			}
		} else {
			this.isAddFire = false;
			if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
				this.setAction(1, 75);
				this.isAddxLast = true;
			}
			int num2 = this.xLast - this.x;
			if (this.isAddxLast) {
				if (CRes.abs(num2) < 20 || !this.setXY_with_dxdyNew(this.xLast, this.yLast, 1, 1, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
					this.x = this.xLast;
					this.y = this.yLast;
					this.isAddxLast = false;
					this.setAction(0, 76);
					this.resetIsAtk();
				}
			}
		}
	}

	/// <summary>
	/// Rewrites idle row 0 on every tick, with poses 0-2 while asleep and 3-5 while awake. A focus
	/// target wakes the boss and turns it to face the target. Without one, changeFrame counts up.
	/// Below 200 the boss turns whenever gameTick is a multiple of tickChangeDir, for example every
	/// 100 ticks. At 200 it sleeps and resets its action.
	/// </summary>
	private void not_infire_venus() {
		if (this.isSleep) {
			this.mAction[0] = new sbyte[]{
				0,
				0,
				0,
				0,
				0,
				1,
				1,
				1,
				1,
				1,
				2,
				2,
				2,
				2,
				2,
				1,
				1,
				1,
				1,
				1
			};
		} else {
			this.mAction[0] = new sbyte[]{
				3,
				3,
				3,
				3,
				3,
				4,
				4,
				4,
				4,
				4,
				5,
				5,
				5,
				5,
				5,
				4,
				4,
				4,
				4,
				4
			};
		}
		if (this.obj_focus != null) {
			MainObject.setDir_ObjFocus(this.obj_focus, this);
			this.isSleep = false;
		}
		if (this.obj_focus == null) {
			this.changeFrame++;
			if (this.changeFrame >= 200) {
				this.f = 0;
				this.isSleep = true;
				this.resetAction();
			} else if (this.changeFrame < 200 && GameCanvas.gameTick % this.tickChangeDir == 0) {
				this.setDir((this.Direction != 2) ? 2 : 0);
			}
		} else {
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
		this.setActionPlayer();
		if (this.obj_focus != null && this.obj_focus.isDie) {
			this.obj_focus = null;
		}
	}

	/// <summary>
	/// typeAtk 0 plays action 2 and adds a single hit once f passes 3. typeAtk 1 plays action 9 and
	/// adds hits on exactly f 4, 10 and 16, ending the hit phase at 16, so f must pass through each
	/// of those values. After the hits, the boss returns to action 0 at the end of the row.
	/// </summary>
	private void atk_venus() {
		if (this.isAtk) {
			this.isSleep = false;
			this.vx = 0;
			this.vy = 0;
			if (this.typeAtk == 0) {
				if (this.Action != 2) {
					this.setAction(2, 77);
				}
				if (this.f > 3) {
					GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
					this.isAtk = false;
					return;
				}
			} else {
				if (this.Action != 9) {
					this.setAction(9, 78);
				}
				if (this.f == 4) {
					GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
				}
				if (this.f == 10) {
					GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
				}
				if (this.f == 16) {
					GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
					this.isAtk = false;
				}
			}
		} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
			this.setAction(0, 79);
			this.resetIsAtk();
		}
	}

	/// <summary>
	/// While asleep with no focus, rows 0 and 3 become the still pose 9 and attack rows 2 and 9
	/// begin with a wake-up run (9, 8, 7, 6, 4...), so an attack from sleep first plays the
	/// wake-up. Any action other than 0 wakes the boss and restores the idle row. When changeFrame
	/// reaches exactly 200 with no focus, a lie-down sequence is installed once, and at its last
	/// frame the boss goes back to sleep.
	/// </summary>
	private void not_infire_snail() {
		this.move_toX_toY(false, false);
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.isSleep && this.obj_focus == null) {
			this.mAction[0] = new sbyte[]{
				9
			};
			this.mAction[3] = new sbyte[]{
				9
			};
			this.mAction[2] = new sbyte[]{
				9,
				9,
				8,
				8,
				7,
				7,
				7,
				6,
				6,
				6,
				4,
				4,
				4,
				5,
				5,
				5,
				10,
				10,
				11,
				11,
				10,
				10
			};
			this.mAction[9] = new sbyte[]{
				9,
				9,
				8,
				8,
				7,
				7,
				7,
				6,
				6,
				6,
				4,
				4,
				4,
				5,
				5,
				5,
				10,
				10,
				11,
				11,
				12,
				12,
				11,
				11,
				10,
				10,
				11,
				11,
				12,
				12,
				11,
				11,
				13,
				13,
				13
			};
		}
		if (this.Action != 0) {
			this.isSleep = false;
			this.changeFrame = 0;
			this.mAction[0] = new sbyte[]{
				0,
				0,
				0,
				0,
				0,
				1,
				1,
				1,
				1,
				1,
				2,
				2,
				2,
				2,
				2,
				1,
				1,
				1,
				1,
				1
			};
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		} else {
			this.changeFrame++;
			if (this.changeFrame >= 200) {
				// The lie-down row is installed only at exactly 200, so it is not restarted on
				// later ticks while it plays.
				if (this.changeFrame == 200) {
					this.f = 0;
					this.mAction[0] = new sbyte[]{
						4,
						4,
						6,
						6,
						6,
						7,
						7,
						7,
						8,
						8,
						9,
						9
					};
				}
				if (this.f >= this.mAction[0].Length - 1) {
					this.mAction[0] = new sbyte[]{
						9
					};
					this.isSleep = true;
					this.resetAction();
				}
			}
		}
	}

	/// <summary>
	/// Adds the hit once f passes 8 in action 2 (typeAtk 0) or 6 in action 9 (typeAtk 1). After the
	/// hit phase it returns to action 0 at the end of the row, and setFrame restores every table
	/// when the sleep flag is still set.
	/// </summary>
	private void atk_snail() {
		if (this.isAtk) {
			this.isSleep = false;
			this.vx = 0;
			this.vy = 0;
			if (this.typeAtk == 0) {
				if (this.Action != 2) {
					this.setAction(2, 80);
				}
				int num = 8;
				if (this.isSleep) {
					num = 18;
				}
				if (this.f > num) {
					GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
					this.isAtk = false;
					return;
				}
			} else {
				if (this.Action != 9) {
					this.setAction(9, 81);
				}
				int num2 = 6;
				if (this.isSleep) {
					num2 = 18;
				}
				if (this.f > num2) {
					GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
					this.isAtk = false;
					return;
				}
			}
		} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
			this.setAction(0, 82);
			this.resetIsAtk();
			if (this.isSleep) {
				this.isSleep = false;
				this.setFrame();
			}
		}
	}

	/// <summary>
	/// Overlay for a special attack, drawn only in the charge and attack states. For id 27, frame 1
	/// or 2 alternates every three steps of f (f % 6 of 0-2 gives 1, so f 4 gives 2), 35 px ahead
	/// at about mid-height. For id 67 the frame is f / 3 modulo the effect's frame count, 90 px
	/// ahead. The other ids draw nothing.
	/// </summary>
	public void paint_Special_atk(mGraphics g) {
		if (this.isSpecAtk()) {
			if (this.isAtk_Special_Charge == 2) {
				return;
			}
			switch (this.idCatMonster) {
				case 6:
				case 13:
				case 20:
				case 88:
					break;
				default:
					return;
				case 27:
					if (this.fraSpecATK == null) {
						this.fraSpecATK = new FrameImage(70);
						return;
					}
					int x = this.x + 35;
					if (this.Direction == 2) {
						x = this.x - 35;
					}
					int y = this.y - this.h / 2 + this.dy + 2;
					this.fraSpecATK.drawFrameEffectSkill((this.f % 6 <= 2) ? 1 : 2, x, y, 0, 3, g);
					return;
				case 67: {
					if (this.fraSpecATK == null) {
						this.fraSpecATK = new FrameImage(123);
						return;
					}
					int num = this.x + 90;
					if (this.Direction == 2) {
						num = this.x - 90;
					}
					int num2 = this.y - this.h / 2 + this.dy + 3;
					this.fraSpecATK.drawFrameEffectSkill(this.f / 3 % (int)this.fraSpecATK.nFrame, num, num2, 0, 3, g);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Chooses which special row and bounds are used: typeAtk 1 (row 13, the _2 bounds) only for id
	/// 34 with skill 123 and id 108 with skill 139; every other case gets typeAtk 0.
	/// </summary>
	public void setTypeSpecAtk(short idSkill) {
		this.typeAtk = 0;
		switch (this.idCatMonster) {
			case 34:
				if (idSkill == 123) {
					this.typeAtk = 1;
					return;
				}
				return;
			case 108:
				if (idSkill == 139) {
					this.typeAtk = 1;
					return;
				}
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Switches to the charge action (12, or 13 for typeAtk 1) only while isSpecAtk is false, so
	/// repeated calls each tick do not restart it.
	/// </summary>
	public void setAcCharge() {
		if (!this.isSpecAtk()) {
			this.setTypeSpecAtk(this.idSpecSkill);
			if (this.typeAtk == 0) {
				this.setAction(12, 83);
				return;
			}
			if (this.typeAtk == 1) {
				this.setAction(13, 84);
			}
		}
	}

	/// <summary>
	/// Starts a special attack. removeSpecAtk runs first because it sets idSpecSkill to -1 and the
	/// state to -1, and both are then set for the new attack. When no moves are queued, charging
	/// begins at once; otherwise update_Special_atk walks the path at speed 10 first.
	/// </summary>
	public void set_Special_atk(short idskill, int x, short w) {
		this.isSleep = false;
		this.isEndSpec = false;
		this.removeSpecAtk();
		this.isSpeedUp = true;
		this.idSpecSkill = idskill;
		this.setTypeSpecAtk(idskill);
		this.xSpecTo = x;
		this.wSpecSkill = w;
		this.isAtk_Special_Charge = 0;
		if (this.vecMove.size() <= 0) {
			this.setCharge();
		}
	}

	/// <summary>
	/// Stops the boss and turns it toward the first map effect object (ids 42 and 43 keep their
	/// facing). The first time it runs outside a special action, it starts the charge action, ends
	/// the speed-up and restores the vMax saved in vTam.
	/// </summary>
	private void setCharge() {
		this.vx = 0;
		this.vy = 0;
		MapObjEff mapObjEff = (MapObjEff)MapObjEff.vecMapObj_eff.elementAt(0);
		if (this.idCatMonster != 42 && this.idCatMonster != 43 && mapObjEff != null) {
			if (this.x > mapObjEff.x) {
				this.setDir(2);
			} else if (this.x < mapObjEff.x) {
				this.setDir(0);
			}
		}
		if (!this.isSpecAtk()) {
			this.setAcCharge();
			this.isSpeedUp = false;
			if (this.vTam > 0) {
				this.vMax = (sbyte)this.vTam;
			}
			this.vTam = -1;
		}
	}

	/// <summary>
	/// setCharge runs before state 1 so a boss still moving is stopped and faced before the attack
	/// loop.
	/// </summary>
	public void end_charge_Special_atk() {
		this.setCharge();
		this.isAtk_Special_Charge = 1;
	}

	/// <summary>
	/// Moves to state 2 only when isEndSpec allows it. Skill 123 also needs the boss within 5 px of
	/// xSpecTo, so it finishes only after its run arrives; other skills finish at once.
	/// </summary>
	public void end_atking_Special_atk() {
		if (this.isEndSpec) {
			if (this.idSpecSkill == 123) {
				if (CRes.abs(this.xSpecTo - this.x) <= 5) {
					this.isAtk_Special_Charge = 2;
				}
			} else {
				this.isAtk_Special_Charge = 2;
			}
		}
	}

	/// <summary>
	/// Per-tick special attack. In state 0 the boss either walks to its spot at speed 10 (saving
	/// its vMax once) or loops the charge frames between the start and end loop bounds. In state 1
	/// f loops between end loop and end attack while end_atking_Special_atk checks for completion.
	/// In state 2 the row plays out and the attack is removed at its length - 3, with a screen
	/// shake and three ground effects for ids 42 and 43.
	/// </summary>
	public void update_Special_atk() {
		if (this.isAtk_Special_Charge == 0) {
			if (this.isSpeedUp) {
				this.move_toX_toY(false, false);
				if (this.vTam == -1) {
					this.vTam = (sbyte)this.vMax;
				}
				this.vMax = 10;
				if (this.vecMove.size() <= 0) {
					this.setCharge();
				}
			} else {
				this.setAcCharge();
				int num = this.special_atk_end_loop;
				int num2 = this.special_atk_start_loop;
				if (this.typeAtk == 1) {
					num = this.special_atk_end_loop_2;
					num2 = this.special_atk_start_loop_2;
				}
				// For id 6 this sends f from 15 back to 8, holding the charge pose until state 1
				// starts.
				if (this.f >= num) {
					this.f = (sbyte)num2;
				}
			}
			if (this.idSpecSkill == 120) {
				this.updDamChan_voi();
				return;
			}
		} else if (this.isAtk_Special_Charge == 1) {
			this.setAcCharge();
			int num3 = this.special_atk_end_atk;
			int num4 = this.special_atk_end_loop;
			if (this.typeAtk == 1) {
				num3 = this.special_atk_end_atk_2;
				num4 = this.special_atk_end_loop_2;
			}
			if (this.f >= num3) {
				this.f = (sbyte)num4;
			}
			this.end_atking_Special_atk();
			if (this.idSpecSkill == 123) {
				this.updRun_ngua();
				return;
			}
		} else if (this.isAtk_Special_Charge == 2) {
			if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 3) {
				if (this.idCatMonster == 43 || this.idCatMonster == 42) {
					GameCanvas.loadmap.timeVibrateScreen = 130;
					GameScreen.addEffectEnd(52, this.x - 10, this.y, 0, 0);
					GameScreen.addEffectEnd(52, this.x, this.y, 0, 0);
					GameScreen.addEffectEnd(52, this.x + 10, this.y, 0, 0);
				}
				this.removeSpecAtk();
			}
			// Second stop point in case f is already past length - 3 when state 2 begins.
			if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
				this.removeSpecAtk();
			}
		}
	}

	/// <summary>
	/// Cancels any special attack: sets the state to -1 and the skill to -1, returns to action 0
	/// and resets the normal attack flags. Death and the start of each special attack both call it.
	/// </summary>
	public void removeSpecAtk() {
		this.isAtk_Special_Charge = -1;
		this.idSpecSkill = -1;
		this.setAction(0, 85);
		this.resetIsAtk();
	}

	/// <summary>
	/// On every twelfth f while charging skill 120, two ground effects 20 px ahead of the boss, one
	/// 10 px to each side, with opposite last arguments.
	/// </summary>
	private void updDamChan_voi() {
		if (this.f % 12 == 0) {
			int num = (this.Direction == 2) ? (this.x - 20) : (this.x + 20);
			GameScreen.addEffectEnd(5, num - 10, this.y, 0, 2);
			GameScreen.addEffectEnd(5, num + 10, this.y, 0, 0);
		}
	}

	/// <summary>
	/// Run for skill 123: steps toward xSpecTo at the current vMax with a trail effect on even
	/// frames. Within 5 px it turns to face the destination, which lets end_atking_Special_atk
	/// finish the attack.
	/// </summary>
	private void updRun_ngua() {
		this.vx = 0;
		this.vy = 0;
		int num = this.xSpecTo - this.x;
		if (this.f % 2 == 0) {
			if (this.Direction == 2) {
				GameScreen.addEffectEnd(5, this.x, this.y, 0, 0);
			} else if (this.Direction == 0) {
				GameScreen.addEffectEnd(5, this.x, this.y, 0, 2);
			}
		}
		this.setXY_with_dxdy(this.xSpecTo, this.y, 5, 50, 50, this.vMax);
		if (CRes.abs(num) < 5) {
			this.vx = 0;
			this.vy = 0;
			if (this.xSpecTo < this.x) {
				this.setDir(2);
				return;
			}
			this.setDir(0);
		}
	}

	private void update_quyrong() {
		if (!this.inFire) {
			this.not_infire_quyrong();
			return;
		}
		this.atk_quyrong();
	}

	/// <summary>
	/// This id never walks; only the action is updated from its state.
	/// </summary>
	private void not_infire_quyrong() {
		this.setActionPlayer();
	}

	/// <summary>
	/// Releases one projectile per target: after f passes 8, each even frame takes the first
	/// target, adds a skill effect for it alone 90 px below the top of the 180 px body (about
	/// mid-height), and removes it from the vector. With three targets, shots go out on f 10, 12
	/// and 14, and the hit phase ends when the vector is empty.
	/// </summary>
	private void atk_quyrong() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			if (this.Action != 2) {
				this.setAction(2, 86);
			}
			if (this.f > 8) {
				if (this.f % 2 == 0) {
					mVector mVector = new mVector();
					Object_Effect_Skill o = (Object_Effect_Skill)this.vecObjBeFire.elementAt(0);
					mVector.addElement(o);
					GameScreen.addEffectSkill(-1, this.skillDefault, (MainObject)this, mVector, this.x, this.y - this.h + 90, (int)this.wSpecSkill);
					this.vecObjBeFire.removeElementAt(0);
				}
				if (this.vecObjBeFire.size() <= 0) {
					this.isAtk = false;
				}
			}
		} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
			this.setAction(0, 87);
			this.resetIsAtk();
		}
	}

	private void update_quyrong_tay() {
		if (!this.inFire) {
			this.not_infire_quyrong();
			return;
		}
		this.atk_quyrong_tay();
	}

	/// <summary>
	/// Single slam: once f passes 10, it hits all targets at once, shakes the screen for 130 and
	/// adds three ground effects at x - 10, x and x + 10. With h 70, y - h + 90 places the skill
	/// effect 20 px below the feet.
	/// </summary>
	private void atk_quyrong_tay() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			if (this.Action != 2) {
				this.setAction(2, 88);
			}
			if (this.f > 10) {
				GameCanvas.loadmap.timeVibrateScreen = 130;
				GameScreen.addEffectSkill(-1, this.skillDefault, (MainObject)this, this.vecObjBeFire, this.x, this.y - this.h + 90, (int)this.wSpecSkill);
				GameScreen.addEffectEnd(52, this.x - 10, this.y, 0, 0);
				GameScreen.addEffectEnd(52, this.x, this.y, 0, 0);
				GameScreen.addEffectEnd(52, this.x + 10, this.y, 0, 0);
				this.isAtk = false;
				return;
			}
		} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
			this.setAction(0, 89);
			this.resetIsAtk();
		}
	}

	private void update_rua() {
		if (!this.inFire) {
			this.not_infire_rua();
		} else {
			this.atk_update_rua();
		}
		this.updateInWater();
	}

	private void not_infire_rua() {
		if (!this.inFire) {
			this.move_toX_toY(false, false);
		}
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
	}

	/// <summary>
	/// Same dash pattern as the other walking bosses, but it stops 50 px short of the target and
	/// adds the hit once f reaches 6.
	/// </summary>
	private void atk_update_rua() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			int num = 0;
			if (this.obj_focus != null) {
				num = this.obj_focus.x - this.x;
			}
			if (!this.isAddxLast) {
				this.isAddxLast = true;
				this.xLast = this.x;
				this.yLast = this.y;
			}
			if (this.Action != 2) {
				if (this.obj_focus != null) {
					if (CRes.abs(num) < 50 || !this.setXY_with_dxdyNew(this.obj_focus.x, this.y, this.obj_focus.w, this.obj_focus.h, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
						this.isAddFire = true;
						this.vx = 0;
						this.vy = 0;
						this.setAction(2, 71);
						this.f = 0;
					}
				}
			} else {
				int x = this.x + ((this.Direction != 0) ? -35 : 35);
				int y = this.y - 5;
				if (this.f >= 6) {
					GameScreen.addEffectSkill(-1, this.skillDefault, (MainObject)this, this.vecObjBeFire, x, y, (int)this.wSpecSkill);
					this.isAtk = false;
					this.isAddxLast = false;
				}
			}
			if (!this.isAddFire && this.f % 2 == 0) {
				if (this.Direction == 2) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 0);
					return;
				}
				if (this.Direction == 0) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 2);
					return;
				}
			}
		} else {
			this.isAddFire = false;
			if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
				this.setAction(1, 72);
				this.isAddxLast = true;
			}
			int num2 = this.xLast - this.x;
			if (this.isAddxLast) {
				if (CRes.abs(num2) < 20 || !this.setXY_with_dxdyNew(this.xLast, this.yLast, 1, 1, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
					this.x = this.xLast;
					this.y = this.yLast;
					this.isAddxLast = false;
					this.setAction(0, 76);
					this.resetIsAtk();
				}
			}
		}
	}

	private void update_giaolong() {
		if (!this.inFire) {
			this.not_infire_giaolong();
		} else {
			this.atk_update_giaolong();
		}
		this.updateInWater();
	}

	private void not_infire_giaolong() {
		if (!this.inFire) {
			this.move_toX_toY(false, false);
		}
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
	}

	/// <summary>
	/// Dash pattern that stops 30 px from the target and adds the hit 25 px ahead once f reaches 6.
	/// </summary>
	private void atk_update_giaolong() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			int num = 0;
			if (this.obj_focus != null) {
				num = this.obj_focus.x - this.x;
			}
			if (!this.isAddxLast) {
				this.isAddxLast = true;
				this.xLast = this.x;
				this.yLast = this.y;
			}
			if (this.Action != 2) {
				if (this.obj_focus != null) {
					if (CRes.abs(num) < 30 || !this.setXY_with_dxdyNew(this.obj_focus.x, this.y, this.obj_focus.w, this.obj_focus.h, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
						this.isAddFire = true;
						this.vx = 0;
						this.vy = 0;
						this.setAction(2, 71);
						this.f = 0;
					}
				}
			} else {
				int x = this.x + ((this.Direction != 0) ? -25 : 25);
				int y = this.y - 5;
				if (this.f >= 6) {
					GameScreen.addEffectSkill(-1, this.skillDefault, (MainObject)this, this.vecObjBeFire, x, y, (int)this.wSpecSkill);
					this.isAtk = false;
					this.isAddxLast = false;
				}
			}
			if (!this.isAddFire && this.f % 2 == 0) {
				if (this.Direction == 2) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 0);
					return;
				}
				if (this.Direction == 0) {
					GameScreen.addEffectEnd(5, this.x, this.y, 0, 2);
					return;
				}
			}
		} else {
			this.isAddFire = false;
			if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
				this.setAction(1, 72);
				this.isAddxLast = true;
			}
			int num2 = this.xLast - this.x;
			if (this.isAddxLast) {
				if (CRes.abs(num2) < 20 || !this.setXY_with_dxdyNew(this.xLast, this.yLast, 1, 1, 100, 100, (sbyte)((int)this.obj_focus.vMax + 2), 5, true)) {
					this.x = this.xLast;
					this.y = this.yLast;
					this.isAddxLast = false;
					this.setAction(0, 76);
					this.resetIsAtk();
				}
			}
		}
	}

	private void update_khi() {
		if (!this.inFire) {
			this.not_infire_khi();
		} else {
			this.atk_update_khi();
		}
		this.updateInWater();
	}

	private void not_infire_khi() {
		if (!this.inFire) {
			this.move_toX_toY(false, false);
		}
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
	}

	/// <summary>
	/// Stays in place: there is no dash, and velocity is not zeroed. Action 2 plays and a single
	/// hit is added on exactly f 8.
	/// </summary>
	private void atk_update_khi() {
		if (this.isAtk) {
			if (this.Action != 2) {
				this.setAction(2, 108);
			}
			if (this.f == 8) {
				GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
				this.isAtk = false;
				return;
			}
		} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
			this.setAction(0, 79);
			this.resetIsAtk();
		}
	}

	private void update_matquy() {
		if (!this.inFire) {
			this.not_infire_matquy();
		} else {
			this.atk_update_matquy();
		}
		this.updateInWater();
	}

	private void not_infire_matquy() {
		if (!this.inFire) {
			this.move_toX_toY(false, false);
		}
		this.set_Collides_Left_Right(this.x, this.y, this.w, this.h);
		this.setActionPlayer();
		if (this.Action == 6) {
			this.updatePlayerFall();
		}
		if (this.obj_focus != null) {
			if (this.obj_focus.isDie) {
				this.obj_focus = null;
				return;
			}
			MainObject.setDir_ObjFocus(this.obj_focus, this);
		}
	}

	/// <summary>
	/// Acts only for typeAtk 1, which setTypeAtk always sets for this id: action 2 plays and the
	/// hit is added once f passes 6.
	/// </summary>
	private void atk_update_matquy() {
		if (this.isAtk) {
			this.vx = 0;
			this.vy = 0;
			if (this.typeAtk == 1) {
				if (this.Action != 2) {
					this.setAction(2, 88);
				}
				int num = 6;
				if (this.f > (sbyte)num) {
					GameScreen.addEffectSkill(this.skillDefault, (MainObject)this, this.vecObjBeFire);
					this.isAtk = false;
					return;
				}
			}
		} else if (this.f >= this.mAction[(int)((sbyte)this.Action)].Length - 1) {
			this.setAction(0, 89);
			this.resetIsAtk();
		}
	}
}
