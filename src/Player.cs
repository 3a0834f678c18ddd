/*
 * Runs the locally controlled character. Each frame, update() advances the pending skill, steps
 * click-to-move and auto-fire, eases the displayed counters, counts down cooldowns and calls
 * sendMove, which sends a move packet through GlobalService once a distance or time threshold is
 * crossed. Key, touch and captcha input go through updatekey, setActionHotKey and
 * setActionCaptcha, which check state flags and then call beginPlayerFire. That method picks
 * targets with setSkillLan and its line, sweep or area helpers, and stores a Start_Skill that
 * update() keeps advancing. Static fields hold account-wide data read by other screens, and the
 * hotkey helpers must keep hotkeyPlayer, the btn_Skill buttons and Hotkey.indexHotKey in step.
 */
using System;

/// <summary>
/// Instance fields hold this character's movement, auto-play and captcha state. Static fields hold
/// account data such as wallets, hotkeys, cooldowns and rank; they outlive any one Player, and the
/// constructor resets part of them.
/// </summary>
public class Player:MainObject
{

	/// <summary>
	/// Created on the first addMonCaptCha and reused after that; update() and paint() only touch it
	/// while it is non-null.
	/// </summary>
	public MonsterCaptcha objCaptcha;

	/// <summary>
	/// While isCaptcha or isJarSplitting is set, setActionHotKey, beginPlayerFirePoint and the
	/// hotkey keys stop working, and updAutoFire forces auto-fire off; input goes to the captcha
	/// buttons instead.
	/// </summary>
	public bool isCaptcha;
	public bool isJarSplitting;
	public const sbyte EQUIP_SLOT_WEAPON = 0;
	public const sbyte EQUIP_SLOT_BODY = 1;
	public const sbyte EQUIP_SLOT_HAT = 2;
	public const sbyte EQUIP_SLOT_CLOAK = 3;
	public const sbyte EQUIP_SLOT_RING = 4;
	public const sbyte EQUIP_SLOT_NECKLACE = 5;
	public const sbyte EQUIP_SLOT_ORNAMENT = 6;
	public const sbyte EQUIP_SLOT_PET = 7;
	
	/// <summary>
	/// Time of the last move packet. sendMove treats 250 or more since this value as enough to
	/// report a position change, however small.
	/// </summary>
	public long timeSendmove;
	public long timeSendObjFocus;
	
	public static bool isLockKey = false;
	/// <summary>
	/// Static flag raised by isSend_TypeMove and cleared by sendMove when the packet goes out, so
	/// one request produces at most one packet.
	/// </summary>
	public static bool isSendMove = true;
	
	public static bool isDoneQuest_0 = true;//kiem tra quest mo dau

	public static mVector vecSkill_Active = new mVector("vecSkill_Active");

	public static mVector vecSkill_Passive = new mVector("vecSkill_Passive");

	public static mVector vecInventory = new mVector("vecInventory");

	public static mVector vecChest = new mVector("vecChest");

	public static mVector vecEquip = new mVector("vecEquip");

	public static mVector vecQuest = new mVector("vecQuest");

	public static mVector vecInvenClan = new mVector("vecInvenClan");

	public static mVector vecFashion = new mVector("vecFashion");

	public static mVector vecFriend = new mVector("vecFriend");

	public static mVector vecChatInbox = new mVector("vecChatInbox");

	public static mVector vecChatSystem = new mVector("vecChatSystem");

	public static mVector vecWeekInfo = new mVector("vecWeekInfo");
	

	public static int maxInventory = 100;
	public static int maxChest = 100;
	public static int skillPoint_active = 0;
	public static int skillPoint_passive = 0;
	
	//** gold
	public static int Chestgem = 0;
	public static int Chestcoin = 0;
	public static int ChestgemPaint = 0;
	public static int ChestcoinPaint = 0;

	public static int Clangem = 0;
	public static int Clancoin = 0;
	public static int ClangemPaint = 0;
	public static int ClancoinPaint = 0;

	public static int ChestSellcoin = 0;
	
	public static int ChestbattlePoint  = 0;
	public static int ChestbattlePointPaint  = 0;

	/// <summary>
	/// Hotkey slots. Each index pairs with PaintInfoGameScreen.btn_Skill[index], and
	/// Hotkey.indexHotKey counts how many slots the helpers below have filled.
	/// </summary>
	public static Hotkey[] hotkeyPlayer;
	//*** CAPTCHA
	public static Hotkey[] captchaPlayer;


	/// <summary>
	/// Table of DelaySkill entries; updateDelay counts every entry down each frame, and
	/// setDelaySkill and setDelayItem restart them.
	/// </summary>
	public static mHashtable delaySkill = new mHashtable();
	
	public static MainQuest curQuest = null;
	public static short idNPCQuestCur = 0;
	
	/// <summary>
	/// Potions chosen for automatic use, one per kind (HP, MP, mount); set_auto_mp_hp keeps at most
	/// one of each and mirrors the choice into ServerBuff and the inventory isAutoUse flags.
	/// </summary>
	public static MainItem potion_hp_autouse;
	public static MainItem potion_mp_autouse;
	public static MainItem potion_mount_autouse;
	public static int hpItem = 0;
	public static int mpItem = 0;
	/// <summary>
	/// Timed Point records whose remaining values are summed into hpItem and mpItem by
	/// updateVecTamItem; the constructor replaces the list with an empty one.
	/// </summary>
	public static mVector vecTamItem = new mVector("vecTamItem");
	public static sbyte levelMe_InClan = 0;
	
	public static sbyte levelMainStory = 1;
	
	public bool isHaveBuaDietMa = false;
	public bool isAutoFire = false; //danh quai goi y
	public int rangeAutoFire = 0;
	/// <summary>
	/// Counts frames spent standing still (vx and vy both zero); any movement sets it back to zero,
	/// and auto-fire cannot turn on until it passes maxtickAuto.
	/// </summary>
	private int tickAuto = 0;
	private int maxtickAuto  = 20;//1000/50
	
	
	/// <summary>
	/// Target of click-to-move; updateAutoMove walks toward xAutoMove and uses yAutoMove for the
	/// final climb.
	/// </summary>
	public int xAutoMove = 0;
	public int yAutoMove = 0;
	public bool isAutoMove = false;
	/// <summary>
	/// Used as a "jump already done or not needed" latch: false means updateAutoMove still owes a
	/// jump when it meets an obstacle.
	/// </summary>
	public bool isAutoJump = false;
	public bool isAutoClimb = false;
	public bool isAutoDoubleJump = false;
	/// <summary>
	/// Game tick after which a pending double jump is given up; set 5 ticks ahead after each
	/// automatic jump.
	/// </summary>
	private int timeAutoJump = 0;
	/// <summary>
	/// Set when an attack starts in the air and cleared by update() on landing, so only one attack
	/// is allowed per airborne period.
	/// </summary>
	private bool isatkInair = false;
	
	/// <summary>
	/// Reused as the interaction hotkey index, as the cap on captcha item drops, as the name offset
	/// yLech, and as a tick delay in setAutoMove.
	/// </summary>
	public const int indexGiaoTiep = 10;

	/// <summary>
	/// Remembers that the last grounded frame was moving, so sendMove can send one extra packet
	/// when the character comes to rest.
	/// </summary>
	private bool sendMoveLast = false;

	/// <summary>
	/// Starting offset of the round-robin scan in setFocus, so repeated scans do not always favour
	/// the same list entry.
	/// </summary>
	private int indexFocus = 0;
	
	//** he thong reset thoi gian skill + buff
	public static short cooldownReduction = 0;
	/// <summary>
	/// The skill and buff parts are summed into cooldownReduction by SetGiamCountDown;
	/// setDelaySkill scales cooldowns by that sum in thousandths.
	/// </summary>
	public static short cooldownReduction_Skill = 0;
	public static short cooldownReduction_Buff = 0;
	/// <summary>
	/// Added to the raw cooldown before the reduction is applied in setDelaySkill.
	/// </summary>
	public static short cooldownIncrease = 0;
	//*captcha
	public static mVector vecCaptchaRight = new mVector();

	//hp+mp+mount
	public static long timeHP;
	/// <summary>
	/// timeHP, timeMP and timeMOUNT are the earliest times at which update_auto_mp_hp may drink the
	/// next potion of each kind.
	/// </summary>
	public static long timeMP;
	public static long timeMOUNT;

	//cant change
	public bool iscantchangemap = false;
	/// <summary>
	/// Deadline after which updateCantChangeMap gives up walking back to toX.
	/// </summary>
	private long timecantchangemap;


	//rank
	public static bool rank_isKhieuChien = false;
	/// <summary>
	/// The rank fields are written together by setRankInfo; only rank_curPointPaint changes each
	/// frame, through updRankInfo.
	/// </summary>
	public static int rank_curRank;
	public static short rank_curPoint;
	/// <summary>
	/// Displayed value that updRankInfo moves halfway toward rank_curPoint on each call.
	/// </summary>
	public static short rank_curPointPaint;
	public static short rank_nextPoint = 1;
	public static short rank_LV;
	public static short rank_curWin;
	public static short rank_lientram;

	public static sbyte RANK_WOOD = 0;
	public static sbyte RANK_COPPER = 1;
	public static sbyte RANK_SILVER = 2;
	public static sbyte RANK_GOLD = 3;
	public static sbyte RANK_DIAMOND = 4;

	/// <summary>
	/// Ticket fields come from setRankTicketInfo, which also stamps ticket_TimeStartCount so that
	/// elapsed time can be measured from it.
	/// </summary>
	public static int ticket_second;
	public static sbyte ticketCur;
	public static sbyte ticketCanbuy;
	public static sbyte ticketGemBuy;
	public static long ticket_TimeStartCount;

	/// <summary>
	/// Starts the character standing and facing direction 0 at (x, y), with 1000 HP and MP until
	/// setInfo brings real values.
	/// </summary>
	public Player(int ID , string name, sbyte idClass , sbyte gender , int x , int y):base(ID , 0 , name , idClass , gender  , x, y , 5, 16)
	{
		
		vMax = setSpeed();
		setDir(0);
		
		vx = 0;
		vy = 0;
		inAir = false;
		inWater = false;
		inClimb = false;
		inFire = false;
		setAction(A_Stand, 106);
		
		me = true;
		
		maxHp = 1000;
		hp = 1000;
		
		maxMp = 1000;
		mp = 1000;
		
		Lv = 0;
		phantramLv = 0;

		yLech = indexGiaoTiep;

		colorName = MainObject.CYAN;

		objCaptcha = null;
		
		// Both timers are pushed into the future. The first time-based move packet cannot go out
		// sooner than 750 after creation (500 here plus the 250 threshold), and mount auto-use
		// waits 1000.
		timeSendmove = GameCanvas.timeNow+500;
		timeMOUNT = GameCanvas.timeNow+1000;
		// These statics survive between Player objects, so a new character must zero the previous
		// wallet, chest and battle-point values.
		Chestgem = Chestcoin = ChestgemPaint = ChestcoinPaint = Clangem = Clancoin = ClangemPaint = ClancoinPaint = ChestSellcoin = ChestbattlePointPaint = (ChestbattlePoint = 0);
		
		levelMe_InClan = 0;
		levelMainStory = 1;
		vecTamItem        = new mVector("vecTamItem");
		clan = null;
	}

	/// <summary>
	/// Eases the displayed overpower value halfway toward the real one each frame and snaps it when
	/// the gap drops below 2. From 0 toward 100 it shows 50, 75, 87, 93, 96, 98, 99, then 100.
	/// Nothing changes while isOverPower is set.
	/// </summary>
	private void updateOverPower()
	{
		if(!isOverPower)
		{
			overpowerPaint = (short) ((overpowerPoint+overpowerPaint)/2);
			if(CRes.abs(overpowerPaint-overpowerPoint)<2)
				overpowerPaint = overpowerPoint;
		}
	}

	/// <summary>
	/// The order matters: the pending skill is advanced before movement, auto-move runs before
	/// base.update(), and sendMove runs after the position for this frame is settled.
	/// </summary>
	public override void update()
	{
		// With isCheat_XuyenTuong set, collision checks are off; the move methods then shift x or
		// y by vMax directly, and updateActionPerson is skipped.
		if(isCheat_XuyenTuong)
			isNot_Check_Collides = true;
		else
			isNot_Check_Collides = false;
		// A finished Start_Skill is dropped here; otherwise it gets one beginSkill step per frame
		// until it marks itself removed.
		if(skillCurrent!=null)
		{
			if(skillCurrent.isRemove)
			{
				skillCurrent = null;
			}
			else
				skillCurrent.beginSkill();
		}
			
		updateAutoMove();
		updateCantChangeMap();
		base.update();
		
		if(!isCheat_XuyenTuong)
			updateActionPerson();
		
		updateDelay();
		sendMove();
		// While dead, isUpdateHp is cleared on effects aimed at this player.
		if(isDie)
			update_add_hp_eff();

		// Passing false keeps objects under a white flag out of automatic focus.
		setFocus(false);
		
		if(objCaptcha!=null)
		{
			objCaptcha.update();
		}

		// MsgConfig.perHP and perMP are the percentage thresholds below which auto potions are
		// drunk.
		update_auto_mp_hp(MsgConfig.perHP,MsgConfig.perMP);

		updateOverPower();

		// Landing re-enables attacking that was locked by isatkInair.
		if(!inAir)
			isatkInair = false;
		
		updateVecTamItem();
		
		updAutoFire();
		
		updateAutoCollect();
	}
	/// <summary>
	/// Auto-fire can only be switched on while the game's auto mode (PaintInfoGameScreen.isAuto) is
	/// active; any request to turn it on outside that mode is stored as off.
	/// </summary>
	public void setAutoFire(bool iss,int k)
	{
		if(iss && !PaintInfoGameScreen.isAuto)
		{
			iss = false;
		}
		isAutoFire = iss;
	}
	public void updRangeAutoFire(int rangeAutoFire)
	{
	}
	/// <summary>
	/// Each frame this checks whether auto-fire may act, works out the longest reach among ready
	/// skills, and then either fires a hotkey, turns auto-fire on, or moves focus to the next
	/// object.
	/// </summary>
	public void updAutoFire()
	{
		// Auto-fire does nothing on maps where mapLang() is true.
		if(mapLoad.mapLang()){return;}
		if(!PaintInfoGameScreen.isAuto)
		{
			if(isAutoFire)
				setAutoFire(false,9);
				
			return;
		}
		// A moving character has its idle counter reset, so auto-fire only starts after about
		// maxtickAuto frames of standing still.
		if(vx != 0 || vy != 0)
		{
			tickAuto = 0;
		}
		if(vx == 0 && vy == 0)
		{
			tickAuto++;
		}
		
		// This runs before the firing logic below, so in captcha, jar or still-counting states the
		// isAutoFire check further down sees false.
		if(isCaptcha || isJarSplitting || tickAuto < maxtickAuto)
		{
			setAutoFire(false,1);
		}
		// The focus is only evaluated when Action is not 2 and something is focused.
		if(Action != 2 && GameScreen.objFocus!=null)
		{
			bool isHaveskill = true;
			int df = CRes.distance(GameScreen.objFocus.x,GameScreen.objFocus.y,x,y);

			// Reach starts at 40 and grows to the largest range among auto-use hotkey skills that
			// are off cooldown and affordable. If the focus is 60 away and the only ready skill
			// has range 50, reach is 50, the target is out of reach and focus moves on.
			int maxx = 40;
			for (int i = 0; i < hotkeyPlayer.Length; i++)
			{
				Hotkey h = hotkeyPlayer[i];
				if (h.skill == null)
				{
					continue;
				}
				if(!h.skill.isAutoUse)
				{
					continue;
				}
				Skill_Info skill = Skill_Info.getSkill_idTem(h.skill.idTemplate,MainSkill.SKILL_NORMAL_PAINT,Skill_Info.vec_Active_Skill);
				DelaySkill delay = DelaySkill.getDelay(skill.idTemplate);

				if (delay.isCoolDown() && mp >= skill.getSkill_manaCost())
				{
					if (skill.getSkill_range() > maxx)
					{
						maxx = skill.getSkill_range();
					}										
				}
			}

			// Targets beyond every ready skill's reach, and monsters for which isMonCayKhe is
			// true, are not attacked; nextFocus is called instead.
			if(df > maxx)
			{
				isHaveskill = false;
			}
			if(MainMonster.isMonCayKhe(GameScreen.objFocus))
			{
				isHaveskill = false;
			}
			// setFightPk decides whether the focused object may be attacked at all; if not, focus
			// moves on as well.
			if(isHaveskill && setFightPk(GameScreen.objFocus))
			{
				if(isAutoFire)
				{
					if(!isDie && !isCC() && !inTeleport)
					{
						// Picks the first ready, affordable auto-use hotkey whose range covers the
						// distance. A range under 5 is accepted at any distance. If no slot
						// qualifies, index stays 0 and slot 0 is tried.
						int index = 0;
						
						for (int i = 0; i < hotkeyPlayer.Length; i++)
						{
							Hotkey h = hotkeyPlayer[i];
							if (h.skill == null)
							{
								continue;
							}
							if(!h.skill.isAutoUse)
							{
								continue;
							}
							Skill_Info skill = Skill_Info.getSkill_idTem(h.skill.idTemplate,MainSkill.SKILL_NORMAL_PAINT,Skill_Info.vec_Active_Skill);
							DelaySkill delay = DelaySkill.getDelay(skill.idTemplate);
							if (delay.isCoolDown() && mp >= skill.getSkill_manaCost())
							{
								// Ranges below 5 skip the distance test.
								if (skill.getSkill_range()<5)
								{
									index = i;
									break;
								}
								else if (skill.getSkill_range() >= df)
								{
									index = i;
									break;
								}
							}
						}
						setActionHotKey(index);
					}
					else
					{
						setAutoFire(false,2);
					}
				}
				else if(tickAuto > maxtickAuto)
				{
					// Turns auto-fire on only once the idle count is strictly above maxtickAuto;
					// at exactly maxtickAuto it is neither forced off nor turned on.
					setAutoFire(true,8);
				}
			}
			else
			{
				// Unreachable or unattackable focus is replaced so auto-fire does not stall on it.
				nextFocus();
			}
		}
	}
	/// <summary>
	/// Starts click-to-move toward (xp, yp). Auto-fire is cancelled, and the jump plan is set from
	/// how far the target is above the character.
	/// </summary>
	public void setAutoMove(int xp , int yp)
	{
		if(inBenTau||inTeleport){return;}
		if(isChatSell || isCC())
			return;
		setAutoFire(false,3);
		xAutoMove = xp;
		yAutoMove = yp;
		
		isAutoMove = true;
		isAutoJump = true;
		isAutoClimb = false;
		isAutoDoubleJump = false;

		// Sets the double-jump deadline indexGiaoTiep (10) ticks ahead.
		timeAutoJump = GameCanvas.gameTick+indexGiaoTiep;
		// A smaller y is higher up, so y - yAutoMove is the height to gain. From y=200 to 150 the
		// gain is 50, which is over 35, so a double jump is planned (only on the game screen). A
		// gain of 20 arms a single jump. A gain of 16 or less needs no jump.
		if(y - yAutoMove> 35)
		{
			isAutoJump = false;
			if(GameCanvas.currentScreen == GameCanvas.game)
				isAutoDoubleJump = true;
		}
		else if(y - yAutoMove> 16)
		{
			isAutoJump = false;
		}
	}

	//** tu di chuyen
	public void updateAutoMove()
	{
		// Movement is frozen while inFire. If isCantMove is true, velocity is zeroed and auto-move
		// is ended.
		if(!inFire && isAutoMove)
		{
			if(isCantMove())
			{
				vx = 0;
				vy = 0;
				isAutoMove = false;
			}
			// Tiles are probed 5 pixels ahead in the direction of the target, at the feet (y), at
			// y-5 and near the head (y-h+5), to find obstacles before walking into them.
			int xTemp = (x>xAutoMove)?x-5:x+5;
			
			toX = xAutoMove;
			int tileX = GameCanvas.loadmap.getTile(xTemp, y);
			int tileY = GameCanvas.loadmap.getTile(xTemp, y-5);
			int tilex_h = GameCanvas.loadmap.getTile(xTemp, y-h+5);
			
			moveX();
			// Any of these tile values counts as an obstacle to jump over. A planned double jump
			// fires its first jump here, and clears itself once timeAutoJump has passed.
			if(tileX == 0 || tileY == 2 || tilex_h == 1)//tilex=0 la highland
			{
				if(isAutoDoubleJump)
				{
					if(!isAutoJump)
					{
						update_moveUp();
						isAutoJump = true;
						timeAutoJump = GameCanvas.gameTick+5;
					}
					else if(GameCanvas.gameTick- timeAutoJump>0)
					{
						isAutoDoubleJump = false;
						isAutoJump = false;
					}
				}
				else if(!isAutoJump)
				{
					update_moveUp();
					isAutoJump = true;
				}
			}
			// Close to the target (under 10 pixels) and on a tile other than 0, the character
			// either climbs, finishes an owed jump, or stops.
			if(CRes.abs(x - xAutoMove) < 10 && tileX != 0)
			{
				// Tile value 4 at y-5 switches to climbing, with the jump latch set so that no
				// jump is owed.
				if(tileY == 4)
				{
					isAutoClimb = true;
					isAutoJump = true;
				}
				
				if(isAutoClimb)
				{
					// Within 5 pixels of the target on a tile 4, x is snapped to the centre of its
					// tile column. With a tile width of 24, x=53 is in column 2 and snaps to
					// 48+12=60. Clearing the latch then lets climbing start.
					if (CRes.abs(x - xAutoMove)<5)
					{
						int tilex = GameCanvas.loadmap.getTile(x, y-5);
						if (tilex == 4)
						{
							int u = x/LoadMap.wTile;
							int xTemp2 =  u * LoadMap.wTile +LoadMap.wTile/2;
							x = xAutoMove = xTemp2;
							isAutoJump = false;
						}
					}
					// Climbing continues through update_moveUp until the vertical gap to yAutoMove
					// is 5 or less, then auto-move ends.
					if(!isAutoJump)
					{
						if(CRes.abs(y-yAutoMove)>5)
						{
							update_moveUp();
						}
						else
						{
							isAutoMove = false;
						}
					}
					
				}
				
				else if(isAutoDoubleJump)
				{
					// Same two-stage double jump as above, except that running out of time ends
					// auto-move altogether.
					if(!isAutoJump)
					{
						update_moveUp();
						isAutoJump = true;
						timeAutoJump = GameCanvas.gameTick+5;
					}
					else if(GameCanvas.gameTick - timeAutoJump > 0)
					{
						isAutoDoubleJump = false;
						isAutoMove = false;
					}
				}
				else if(!isAutoJump)
				{
					update_moveUp();
					isAutoJump = true;
				}
				else
				{
					isAutoMove = false;
				}
			}
		}
	}
	
	//** check danh
	public void setPointerTabSkill()
	{
		// Shows the on-screen up or down button only when standing on the ground with a tile value
		// 4 just above or below the feet. Both are hidden while airborne.
		if(!inAir)
		{
			int tilex_down = GameCanvas.loadmap.getTile(x, y + 1);
			if(tilex_down == 4)
			{
				PaintInfoGameScreen.isPaintDownBtn = true;
			}
			else
			{
				PaintInfoGameScreen.isPaintDownBtn = false;
			}
			int tilex_up = GameCanvas.loadmap.getTile(x, y - 1);
			if(tilex_up == 4)
			{
				PaintInfoGameScreen.isPaintUpBtn = true;
			}
			else
			{
				PaintInfoGameScreen.isPaintUpBtn = false;
			}
		}
		else
		{
			PaintInfoGameScreen.isPaintUpBtn = false;
			PaintInfoGameScreen.isPaintDownBtn = false;
		}
	}
	
	/// <summary>
	/// Draws the character and then, during a captcha, the captcha monster and a row of chosen
	/// images centred on the player, 20 pixels apart. With 3 images, the x offsets from x+dx are
	/// -30, -10 and 10.
	/// </summary>
	public override void paint(mGraphics g)
	{
		base.paint(g);
		paintPlayer(g, colorName);		
		if(objCaptcha!=null)
		{
			objCaptcha.paint(g);
			for (int i = 0; i < vecCaptchaRight.size(); i++) {
				mImage img = (mImage)vecCaptchaRight.elementAt(i);
				int x1 = x - vecCaptchaRight.size()*20/2+i*20+dx;
				int y1 = y+dy;
				g.drawImage(img, x1, y1,0);
			}
		}
	}
	
	/// <summary>
	/// Manual move left. Any key movement cancels auto-fire and auto-move first. Sell chat, respawn
	/// and crowd control (isCC) block it.
	/// </summary>
	public void update_moveLeft()
	{
		setAutoFire(false,4);
		if(isChatSell)
			return;
		if(inRespawn)
			return;
		if(isAutoMove)
		{
			isAutoMove = false;
		}
		if (isCC())
		{
			return;
		}
		// With collisions on, the move is refused while inFire, goes through update_moveCliff on a
		// cliff, and otherwise goes through set_Collides_Move with direction 2. The walking
		// animation is only set on the ground and off ladders.
		if(!isNot_Check_Collides)
		{
			if(inFire){return;}
			if(!inCliff)
			{
				if(!inAir && !inClimb)
					setAction(A_Move_Left, 107);
			
				set_Collides_Move(x , y , w , h , 2);
			}
			else
			{
				update_moveCliff();
			}
		}
		else
		{
			// With collisions off, the character slides by vMax with no tile checks.
			x-=vMax;
		}
	}
	
	//player
	public void update_moveRight()
	{
		// Mirror of update_moveLeft, using direction 0 and the right-walk animation.
		setAutoFire(false,5);
		if(isChatSell)
			return;
		if(inRespawn)
			return;
		if(isAutoMove)
		{
			isAutoMove = false;
		}
		if (isCC()) {
			return;
		}
		if(!isNot_Check_Collides)
		{
			if(inFire){return;}
			if(!inCliff)
			{
				if(!inAir && !inClimb)
					setAction(A_Move_Right, 108);
			
				set_Collides_Move(x , y , w , h , 0);
			}
			else
			{
				update_moveCliff();
			}
		}
		else
		{
			x+=vMax;
		}		
	}
	
	//** nhay + leo
	public void update_moveUp()
	{
		// Handles both climbing up and jumping: on the ground it climbs when the tile at head
		// height is Tile.CLIMB and jumps otherwise; in the air it allows one double jump.
		if (mapLoad == null) {
			return;
		}
		setAutoFire(false,6);
		if(isChatSell)
			return;
		if(inRespawn)
			return;
		if (isCC()) {
			return;
		}
		if(!isNot_Check_Collides)
		{
			// Any pending countJump value is cancelled by setting it to -1 before a new climb or
			// jump starts.
			if(countJump!=-1)
			{
				countJump = -1;
			}
			
			if (!inAir) {
				// The tile at head height (y-h) decides between climbing and jumping.
				int tilex = mapLoad.getTile(x , y-h);
				if(tilex == Tile.CLIMB)
				{
					inClimb = true;

					// Centre of the current tile column: column x/wTile times wTile, plus half a
					// tile.
					int f2 = x / LoadMap.wTile;
					int xTemp = (f2 * LoadMap.wTile + LoadMap.wTile / 2);
					int abs = CRes.abs(x - xTemp);
					f++;
					if(x!= xTemp)
					{
						// Farther than one step (vMax) from the centre, the character walks toward
						// it; once within a step it snaps onto the centre and sends move type 3.
						if(abs > vMax)
						{
							setAction(A_Move_Left, 109);
							if(x > xTemp)
							{
								setDir(2);
								vx = -vMax;
							}
							else if(x< xTemp)
							{
								setDir(0);
								vx = vMax;
							}
						}
						else
						{
							vx = 0;
							if(x > xTemp)
							{
								setDir(2);
							}
							else if(x< xTemp)
							{
								setDir(0);
							}
							x= xTemp;
							
							isSend_TypeMove(typeSentMove = 3);
						}
					}
					else
					{
						if (Action != A_Climb0)
						{
							setAction(A_Climb0, 110);
							inClimb = true;
						}
						vx = 0;
						// Once centred, the climb rises at half speed.
						vy = -vMax / 2;
					}
				}
				else
				{
					setAction(A_Jump, 111);
					// The jump clears doubleJump so one mid-air jump stays available, consumes the
					// held up key and the jump pointer so the press is not repeated, and sets
					// inAir.
					vy= setYjump();
					doubleJump= false;
					GameCanvas.clearKeyMove(1);
					GameCanvas.clearPointer(GameScreen.infoGame.transJump);
					isaddEffMove = true;
					inAir = true;
					inClimb = false;
					addEffect_Move(1, 7);
					if(me)
						mSound.playSound(x,y,44,mSound.volumeSound);
				}
			}
			else if(inAir && !doubleJump){
				vy= setYjump();
				doubleJump= true;
				isaddEffMove = true;
				addEffect_Move(1, 8);
				isSend_TypeMove(typeSentMove = 5);
				if(me)
					mSound.playSound(x,y,44,mSound.volumeSound);
			}
		}
		else
		{
			// With collisions off, the character moves up by vMax with no tile checks.
			y-=vMax;
		}
	}
	
	//player
	public void update_moveDown()
	{
		// Climbs down when the tile at the feet is Tile.CLIMB, with the same centring steps as
		// update_moveUp; otherwise it stops and, on keyboard devices, uses the down key to cycle
		// the selected fire slot.
		if (mapLoad == null)
		{
			return ;
		}
		setAutoFire(false,7);
		if(isChatSell)
			return;
		if(inRespawn)
			return;
		if(isAutoMove)
		{
			isAutoMove = false;
		}
		if(isCC())
		{
			return;
		}
		if(!isNot_Check_Collides)
		{
			if(countJump!=-1)
			{
				countJump = -1;
			}
			
			if (!inAir) {
				// Climbing down tests the tile at the feet (y) rather than at head height.
				int tilex = mapLoad.getTile(x, y);
				if (tilex == Tile.CLIMB)
				{
					int f2 = x / LoadMap.wTile;
					int xTemp = (f2 * LoadMap.wTile + LoadMap.wTile / 2);
					int abs = CRes.abs(x - xTemp);
					f++;
					if(x!= xTemp)
					{
						if(abs > vMax)
						{
							setAction(A_Move_Right, 112);
							if(x > xTemp)
							{
								setDir(2);
								vx = -vMax;
							}
							else if(x< xTemp)
							{
								setDir(0);
								vx = vMax;
							}
						}
						else
						{
							vx = 0;
							if(x > xTemp)
							{
								setDir(2);
							}
							else if(x< xTemp)
							{
								setDir(0);
							}
							x= xTemp;
							
							isSend_TypeMove(typeSentMove = 3);
						}
						
					}
					else
					{
						if (Action != A_Climb0)
						{
							setAction(A_Climb0, 113);
							inClimb = true;
						}
						vx = 0;
						// Descends at half speed once centred on the ladder.
						vy = vMax / 2;
					}
				}
				else
				{
					// Pressing down on plain ground stops the character, takes it off any ladder
					// and returns it to standing.
					vx = 0;
					vy = 0;
					inClimb = false;
					if(Action != A_Stand)
						setAction(A_Stand, 114);
					
					// Without touch input, down cycles idkeyFire through 0..indexMaxFire-1. With 3
					// filled hotkeys it goes 0, 1, 2, 0. In captcha or jar mode it cycles over the
					// captcha buttons instead. The key is cleared so one press moves one step.
					if(!GameCanvas.isTouch && GameCanvas.keyMove(3))
					{
						PaintInfoGameScreen.idkeyFire++;
						int indexMaxFire = Hotkey.indexHotKey;
						if(GameScreen.player.isCaptcha || GameScreen.player.isJarSplitting)
						{
							indexMaxFire = PaintInfoGameScreen.maxCaptchaPaint;
						}
						if(PaintInfoGameScreen.idkeyFire>=indexMaxFire)
							PaintInfoGameScreen.idkeyFire = 0;
						GameCanvas.clearKeyMove(3);
					}
				}
			}
		}
		else
		{
			y+=vMax;
		}
	}
	
	/// <summary>
	/// Reads held keys each frame. Horizontal speed is reset every time, but vertical speed is kept
	/// during jump and jump-attack animations so an ongoing jump is not cut short.
	/// </summary>
	public override void updatekey()
	{
		vx = 0;
		if(Action!=PaintCharImg.ACTION_JUMP_ATTACK && Action != PaintCharImg.ACTION_JUMP)
			vy = 0;

		// On the ferry (inBenTau) or while teleporting, all input is ignored after the reset.
		if(inBenTau||inTeleport){return;}

		if(!isCaptcha && !isJarSplitting)
		{
			// On PC, keys PC5 through PC1 map to slots 0 through 6. The else-if chain means only
			// one hotkey fires per frame, and the first key in the chain wins.
			if (GameCanvas.isPc()) {
				if (GameCanvas.keyMyHold[PC5]) {
					setActionHotKey(0);
				} else if (GameCanvas.keyMyHold[PC6]) {
					setActionHotKey(1);
				} else if (GameCanvas.keyMyHold[PC7]) {
					setActionHotKey(2);
				} else if (GameCanvas.keyMyHold[PC8]) {
					setActionHotKey(3);
				} else if (GameCanvas.keyMyHold[PC9]) {
					setActionHotKey(4);
				} else if (GameCanvas.keyMyHold[PC0]) {
					setActionHotKey(5);
				} else if (GameCanvas.keyMyHold[PC1]) {
					setActionHotKey(6);
				}
			} else {
				// Without a PC keyboard, the fire key uses the slot picked with the down key on
				// non-touch devices and slot 0 on touch devices.
				if(GameCanvas.keyMyHold[21])
				{
					setActionHotKey(1);
				}
				else if(GameCanvas.keyMyHold[PC7])
				{
					setActionHotKey(2);
				}
				else if(GameCanvas.keyFire())
				{
					if(!GameCanvas.isTouch)
					{
						setActionHotKey(PaintInfoGameScreen.idkeyFire);
					}
					else
					{
						setActionHotKey(0);
					}
				}
				else if(GameCanvas.keyMyHold[29] )
				{
					setActionHotKey(3);
				}
				else if(GameCanvas.keyMyHold[27])
				{
					setActionHotKey(4);
				}
				else if(GameCanvas.keyMyHold[10])
				{
					setActionHotKey(5);
				}
				else if(GameCanvas.keyMyHold[11])
				{
					setActionHotKey(6);
				}
				// The overpower key starts an interaction when the focus pointer is shown;
				// otherwise it asks the server to activate overpower, but only when the gauge is
				// full. All held keys are cleared afterwards so it triggers once.
				if(GameCanvas.keyMyHold[KEY_OVERPOWER])
				{
					if(PaintInfoGameScreen.isPaint_PointerFocus)
					{
						setActionHotKey(indexGiaoTiep);
					}
					else if(overpowerPoint >= overpowerMax)
					{
						GlobalService.gI().activeOverpower();
					}
					GameCanvas.clearKeyHold();
				}
			}
		}
		// Movement keys are read even in captcha mode, but not while dead. Left wins over right
		// and up wins over down.
		if(!isDie)
		{
			if(GameCanvas.keyMove(2))
			{
				update_moveLeft();
			}
			else if(GameCanvas.keyMove(0))
			{
				update_moveRight();
			}
			
			if(GameCanvas.keyMove(1))
			{
				update_moveUp();
			}
			else if(GameCanvas.keyMove(3))
			{
				update_moveDown();
			}
		}
	}

	/// <summary>
	/// Decides whether a buff hotkey can fire without a target. HP, MP and damage buffs always
	/// qualify, a debuff qualifies only when the focus may be attacked, and any other skill returns
	/// false.
	/// </summary>
	private bool setSkillBuff(int index)
	{
		Hotkey hPaint = hotkeyPlayer[index];
		Skill_Info skill = Skill_Info.getSkill_idTem(hPaint.skill.idTemplate,MainSkill.SKILL_NORMAL_PAINT,Skill_Info.vec_Active_Skill);
		if(skill.typeSkill == SkillTemplate.TYPE_BUFF || skill.isSkillBuff_SUB())
		{
			if(skill.typeBuff == SkillTemplate.T_BUFF_HP || skill.typeBuff == SkillTemplate.T_BUFF_MP || skill.typeBuff == SkillTemplate.T_BUFF_DAME)
			{
				return true;
			}
			else if (skill.typeBuff == SkillTemplate.T_BUFF_DEBUFF)
			{
				return setFightPk(GameScreen.objFocus);
			}
		}
		return false;
	}
	
	/// <summary>
	/// Entry point for firing a hotkey slot. Each guard writes its reason to GameCanvas.errAtk
	/// before returning. Item slots are used directly, buffs may fire on their own, and attacks go
	/// through the focused object or beginPlayerFire. Any exception is logged, not rethrown.
	/// </summary>
	public void setActionHotKey(int index)
	{
		try {
						
			// Pending input is cleared first so the same press is not handled again next frame.
			GameCanvas.clearAll();
			if(isChatSell)
			{
				GameCanvas.errAtk = "return isChatSell";
				return;
			}
			if(inRespawn)
			{
				GameCanvas.errAtk = "return inRespawn";
				return;
			}
			if(isCaptcha)
			{
				GameCanvas.errAtk = "return isCaptcha";
				return;
			}
			if(isJarSplitting)
			{
				GameCanvas.errAtk = "return isQuaySo";
				return;
			}
			if(isDie || Action == A_Attack || Action == A_Die)
			{
				GameCanvas.errAtk = "return 2: action:"+Action+":  hp="+hp;
				return;
			}
			// For ordinary slots (not the potion or interaction index), a focus of type 7 is
			// replaced by the result of find_objFocus(3, 7) before attacking.
			if(index!=indexHotPotion && index!=indexGiaoTiep)
			{
				if(GameScreen.objFocus!=null)
				{
					if(GameScreen.objFocus.typeObject == 7)
						GameScreen.objFocus = find_objFocus(3,7);
				}
				
			}
			if(isCC())
			{
				GameCanvas.errAtk = "return stun:"+isChoang+": dongbang:"+isDongBang;
				return;
			}
			// Only one attack per jump; isatkInair is set below and cleared on landing.
			if(inAir && isatkInair)
			{
				GameCanvas.errAtk = "return inair";
				return;
			}
			// Indexes past the slot array, such as indexGiaoTiep (10), skip the item, mana and
			// buff checks and go straight to the attack path.
			if(index < hotkeyPlayer.Length)
			{
				Hotkey hPaint = hotkeyPlayer[index];
				if(hPaint.itemcur!=null)
				{
					hPaint.itemcur.Use_Item(0);
					GameCanvas.errAtk = "return useitem";
					return;
				}
				else if(hPaint.skill == null)
				{
					// An empty slot only records the reason and does not return;
					// beginPlayerFire(int) later returns on its own when the slot has no skill.
					GameCanvas.errAtk = "return skill null";
				}
				if (hPaint.skill!=null && GameScreen.player.mp<hPaint.skill.mana)
				{
					GameCanvas.errAtk = "return mp"+GameScreen.player.mp+"<"+hPaint.skill.mana;
					return;
				}
				// A buff that setSkillBuff accepts fires at once without involving the focus;
				// other buffs fall through to the attack path.
				if(hPaint.skill!=null && hPaint.skill.isBuff)
				{
					if(setSkillBuff(index))
					{
						beginPlayerFire(index);
						GameCanvas.errAtk = "return isbuff";
						return;
					}
				}
			}
			
			// Attacking cancels click-to-move and drops the character off a ladder into the air.
			if(isAutoMove)
			{
				isAutoMove = false;
			}
			if (inClimb == true)
			{
				inClimb = false;
				inAir = true;
			}
			//** danh quai
			if(GameScreen.objFocus!=null)
			{
				// With a focus, the focused object decides how to handle the attack through
				// setFireObject; otherwise the skill fires with whatever targets setSkillLan
				// finds.
				GameScreen.objFocus.setFireObject(index);
			}
			else
			{
				beginPlayerFire(index);
			}
			if(inAir)
			{
				isatkInair = true;
			}
		} catch(Exception e) {
			mSystem.printlnErr("Err setActionHotKey:");
			mSystem.printlnErr(e.StackTrace);
		}
	}

	/// <summary>
	/// Handles a press on a captcha button. In captcha mode, an item button drops an item toward
	/// the captcha monster. In jar mode, it strikes the jar, and the last button closes the jar. A
	/// negative index is treated as 0.
	/// </summary>
	public void setActionCaptcha(int index)
	{
		try
		{
			if(index < 0)
			{
				index = 0;
			}
			GameCanvas.clearAll();
			if(isCaptcha)
			{
				Hotkey hPaint = captchaPlayer[index];
				if(hPaint.itemcur!=null)
				{
					// The drop is tagged BAN_GIAI_TRU_THU and keeps the button index, so the
					// chosen image can be matched to it.
					Item_Drop itemDrop = new Item_Drop(ReadMessenge.BAN_GIAI_TRU_THU, (short) index, "", x, y, -1, -1, hPaint.itemcur.idIcon, hPaint.itemcur.typeItem, 0, (sbyte)Direction, hPaint.itemcur.idIcon_DaKham);
					itemDrop.setImgPaint(hPaint.itemcur.imgPaint);
					// Once more than indexGiaoTiep drops exist, no new drop is added; the oldest
					// one is marked picked instead.
					if(objCaptcha.vecItemDrop.size() > indexGiaoTiep)//chinh la so mon quai ma bua + hp
					{
						Item_Drop item_Drop = (Item_Drop) objCaptcha.vecItemDrop.elementAt(0);
						item_Drop.isPick = true;
					}
					else
					{
						objCaptcha.vecItemDrop.addElement(itemDrop);
						vecCaptchaRight.addElement(hPaint.itemcur.imgPaint);
					}
				}
				setAction(A_GiaiCuu, 115);
			}
			else if(PaintInfoGameScreen.luckyJar != null)
			{
				// Buttons still cooling down are ignored. The buttons are hidden for 1000 after
				// each strike.
				if(!PaintInfoGameScreen.btn_Captcha[index].isCooldown)
				{
					LuckyJar.timeShowBtn = GameCanvas.timeNow+1000;
					// The last button (maxCaptchaPaint-1) removes the jar. Any other button lifts
					// a grounded character 20 pixels and into the air before the strike.
					if(index == PaintInfoGameScreen.maxCaptchaPaint-1)
					{
						PaintInfoGameScreen.luckyJar.removeLuckyJar();
					}
					else
					{
						if (!inAir) {
							inAir = true;
							y-= 20;
						}
					}
					// Every accepted jar press casts LuckyJar._ID_SKILL and sends
					// LUCKYJAR_SPLITTING with the button index, whether it was a strike or the
					// close button.
					Skill_Info skill_info = Skill_Info.getSkill_idTem(LuckyJar._ID_SKILL,MainSkill.SKILL_NORMAL_PAINT,Skill_Info.vec_Active_Skill);
					beginPlayerFire(skill_info);
			
					GlobalService.gI().luckyJar(ReadMessenge.LUCKYJAR_SPLITTING, (sbyte)index);
				}
			}
		}
		catch(Exception e) {
			mSystem.printlnErr("Err setActionCaptcha:");
			mSystem.printlnErr(e.StackTrace);
		}
	}	
		
	/// <summary>
	/// Callers often pass typeSentMove = n, which sets the field, and this method sets it again
	/// along with the send flag, so the next sendMove reports that type.
	/// </summary>
	public void isSend_TypeMove(sbyte typemove)
	{
		isSendMove = true;
		typeSentMove = typemove;
	}
	//player
	public void sendMove()
	{
		// Nothing is sent on the ferry, during character creation, while message reading is
		// paused, while movement is blocked, or during a map load.
		if(inBenTau){return;}
		if(CreateChar.isCreate){return;}
		if(GlobalMessageHandler.isStopReadMess)
			return;
		if(isCantMove())
			return;
		if(GameCanvas.loadmap.isLoadMap)
			return;

		// A change in position counts as reportable once 250 has passed since the last packet, or
		// once it reaches 16 pixels across or 20 pixels down or up. Moving from xStand=100 to 116
		// within 100 is reportable because 16 >= 16.
		int removex = 16, removey = 20;
		int absx = CRes.abs(xStand - x);
		int absy = CRes.abs(yStand - y);
		
		bool IsMoveIdle = false;
		if (absx > 0 || absy > 0) {
			if (GameCanvas.timeNow - timeSendmove >= 250 || absx >= removex || absy >= removey ) {
				IsMoveIdle = true;
			}
		}
		
		if (inAir) {
			// In the air with no vertical speed, type 1 is requested on every frame, with no
			// distance or time check. Rising or travelling far gives type 7, and a small fall
			// gives type 2.
			if (vy == 0) {
				isSend_TypeMove(typeSentMove = 1);
			} else if(IsMoveIdle) {
				// Negative vy means rising.
				if (vy < 0) {
					isSend_TypeMove(typeSentMove = 7);
				}else if (absx >= removex || absy >= removey) {
					isSend_TypeMove(typeSentMove = 7);
				} else {
					isSend_TypeMove(typeSentMove = 2);
				}
			}
		} else {
			if (inClimb) {
				if(IsMoveIdle)
				{
					isSend_TypeMove(typeSentMove = 3);
				}
			} else if(IsMoveIdle) {
				isSend_TypeMove(typeSentMove = 0);
			}
			// When a grounded character stops after moving, one extra packet goes out with
			// PlayerFake.WALK, or IN_CLIMB on a ladder, so the stop itself is reported.
			if (vx == 0 && vy == 0) {
				if(sendMoveLast){
					sendMoveLast = false;

					sbyte typeAction = PlayerFake.WALK ;
					if (inClimb) {
						typeAction = PlayerFake.IN_CLIMB;
					}
					
					isSend_TypeMove(typeAction);
				}
			} else {
				sendMoveLast = true;
			}
		}
		if(isSendMove)
		{
			//vi khi load map 
			if(GameCanvas.loadmap.isLoadMap)
				return;
			// After sending, the current position becomes the new xStand/yStand reference and the
			// timer restarts.
			isSendMove = false;
			timeSendmove = GameCanvas.timeNow;
			GlobalService.gI().player_move((short) x, (short) y, typeSentMove);
			xStand = x;
			yStand = y;
		}
	}

	/// <summary>
	/// True for the local player's own class, and for CLASS_ALL.
	/// </summary>
	public static bool isClass(sbyte type)
	{
		if(GameScreen.player.idClass == type || type == CLASS_ALL)
			return true;
		return false;
	}
	/// <summary>
	/// Builds the target list (Object_Effect_Skill entries) for a skill, capped at
	/// getSkill_nTarget(). Buffs are handled here; attack skills are handed to the line, sweep or
	/// area helper that matches their parent skill.
	/// </summary>
	public mVector setSkillLan(Skill_Info skill)
	{
		mVector vec = new mVector("setSkillLan");
		
		//skill buff all
		if (skill.typeSkill == SkillTemplate.TYPE_BUFF || skill.isSkillBuff_SUB())
		{
			mVector vecnearFocus = new mVector("objnear");
			vecnearFocus = findVecNearFocus(skill.getSkill_range());
			// HP, MP and damage buffs put the caster first, then the focus if the skill takes more
			// than one target and the focus is in range. With nTarget 3, that leaves room for one
			// more nearby ally.
			if(skill.typeBuff == SkillTemplate.T_BUFF_HP || skill.typeBuff == SkillTemplate.T_BUFF_MP || skill.typeBuff == SkillTemplate.T_BUFF_DAME)
			{
				Object_Effect_Skill ef = new Object_Effect_Skill(ID, typeObject);
				vec.addElement(ef);
				if(skill.getSkill_nTarget()>1 && GameScreen.objFocus!=null)
				{
					if(getDistance(x, y, GameScreen.objFocus.x, GameScreen.objFocus.y) <= skill.getSkill_range())
					{
						Object_Effect_Skill ef1 = new Object_Effect_Skill(GameScreen.objFocus.ID, GameScreen.objFocus.typeObject);
						vec.addElement(ef1);
					}
				}
			}
			else
			{
				// Other buffs, such as debuffs, start from the focus when it is in range, and look
				// for more targets around the focus instead of around the caster.
				if(GameScreen.objFocus!=null)
				{
					if(getDistance(x, y, GameScreen.objFocus.x, GameScreen.objFocus.y) <= skill.getSkill_range())
					{
						Object_Effect_Skill ef1 = new Object_Effect_Skill(GameScreen.objFocus.ID, GameScreen.objFocus.typeObject);
						vec.addElement(ef1);
					}
					vecnearFocus = GameScreen.objFocus.findVecNearFocus(skill.getSkill_range());
				}
			}
			// The caster and the focus are skipped here because they may already be in the list.
			// Every candidate must also be within skill range of the caster.
			for(int i=0;i<vecnearFocus.size();i++)
			{
				if(vec.size() >= skill.getSkill_nTarget())
				{
					break;
				}
				MainObject ob  = (MainObject) vecnearFocus.elementAt(i);
				if(ob.me)
				{
					continue;
				}
				if(GameScreen.objFocus!=null && ob == GameScreen.objFocus)
				{
					continue;
				}
				if(getDistance(x, y, ob.x, ob.y) <= skill.getSkill_range())
				{
					// Debuffs only land on objects that setFightPk allows to be attacked; friendly
					// buffs need no such check.
					if(skill.typeBuff == SkillTemplate.T_BUFF_DEBUFF)
					{
						if(setFightPk(ob))
						{
							Object_Effect_Skill ef1 = new Object_Effect_Skill(ob.ID, ob.typeObject);
							vec.addElement(ef1);
						}
					}
					else
					{
						Object_Effect_Skill ef1 = new Object_Effect_Skill(ob.ID, ob.typeObject);
						vec.addElement(ef1);
					}
				}
			}
		}
		if(skill.typeSkill != SkillTemplate.TYPE_BUFF && !skill.isSkillBuff_SUB())
		{
			// Sweep skills pass a start offset of (9, -10), their damage range divided by the tile
			// width as the hit box size, and their full damage range as the sweep length.
			if(Skill_Info.isSkill_sword_loankiem(skill.id_Skill_Parent))//mac ma
			{
				short rr = skill.getSkill_rangeDame();
				int rangeDame =(int) skill.getSkill_rangeDame()/LoadMap.wTile;
				vec = setLan_Skill_bayngang(skill,rangeDame,9,-10,rr);
			}
			else if(Skill_Info.isSkill_arrow_ngudoctien(skill.id_Skill_Parent) || Skill_Info.isSkill_sword_kiemxuyenthung(skill.id_Skill_Parent))
			{
				// Line skills start 8 pixels below the feet, or 8 above for ngudoctien, or 6 above
				// for kiemxuyenthung, with no horizontal offset.
				int rangeDame =(int) skill.getSkill_rangeDame()/LoadMap.wTile;
				int dxSkill = 0;
				int dySkill = 8;
				if(Skill_Info.isSkill_arrow_ngudoctien(skill.id_Skill_Parent))
				{
					dySkill = -8;
				}
				if(Skill_Info.isSkill_sword_kiemxuyenthung(skill.id_Skill_Parent))
				{
					dxSkill = 0;
					dySkill = -6;
				}
				vec = setLan_ShotSkill(skill,rangeDame,dxSkill,dySkill);
			}
			else
			{
				// All other attack skills use the square area check in setLan_RangeSkill.
				short range = skill.getSkill_range();
				vec = setLan_RangeSkill(skill, range);
			}
		}
		return vec;
	}

	
	/// <summary>
	/// Finds targets along a straight shot. The shot starts at an offset from the caster, runs
	/// skill-range pixels in the facing direction and is tilted toward the focus's height. Points
	/// about 10 pixels apart are checked for hits until nTarget is reached.
	/// </summary>
	private mVector setLan_ShotSkill(Skill_Info skill , int rangeDame , int dxSkill , int dySkill)
	{
		//ban dan
		mVector vec = new mVector("setLan_ShotSkill");
		mVector vecnearFocus = new mVector("objnear");
		vecnearFocus = findVecNearFocus(skill.getSkill_range());
		// A focus in range becomes the first target, turns the caster toward it, and makes the
		// nearby search centre on it.
		if(GameScreen.objFocus!=null)
		{
			if(getDistance(x, y, GameScreen.objFocus.x, GameScreen.objFocus.y) <= skill.getSkill_range())
			{
				Object_Effect_Skill ef = new Object_Effect_Skill(GameScreen.objFocus.ID, GameScreen.objFocus.typeObject);
				vec.addElement(ef);
				MainObject.setDir_ObjFocus(GameScreen.objFocus, this);
				vecnearFocus = GameScreen.objFocus.findVecNearFocus(skill.getSkill_range());
			}
		}

		// The horizontal offset is mirrored when Direction is 2, the value the climb code sets
		// while moving toward smaller x.
		int xThi = x + (Direction == 2 ? - dxSkill : dxSkill);
		int yThi = y + dySkill;
		
		int xTarget = x - xThi;
		int yTarget = yThi -  h/2 - yThi;
		
		int yTargetNew = 0;
		// With a focus, the aim vector goes from the shot start to the focus's mid-height, shifted
		// by the same vertical offset.
		if((GameScreen.objFocus!=null))
		{
			yTargetNew = GameScreen.objFocus.y + dySkill;
			xTarget = GameScreen.objFocus.x - xThi;
			yTarget = yTargetNew -  GameScreen.objFocus.h/2 - yThi;
		}
		
		int anlge = CRes.angle(xTarget, yTarget);
		anlge = CRes.fixangle(anlge%360);

		// The vertical drift over the full range comes from the aim angle's tan value times the
		// range, divided by 1000 and made positive. Its sign is chosen below from whether the
		// focus is above or below.
		int cgLech = skill.getSkill_range()*CRes.tan(anlge);
		
		int xOverTarget = 0;
		int yOverTarget = 0;
		
		cgLech = CRes.abs(cgLech/1000);
		if((GameScreen.objFocus!=null))
		{
			
			if(y > yTargetNew)
			{
				yOverTarget = yThi - cgLech;
			}
			else if(y < yTargetNew)
			{
				yOverTarget = yThi + cgLech;
			}
			else
			{
				yOverTarget = yThi;
			}
		}
		else
		{
			yOverTarget = yThi;
		}
		
		// The end point is always a full skill range ahead horizontally, whatever the distance to
		// the focus.
		xOverTarget = xThi + (Direction == 2 ? - skill.getSkill_range() : skill.getSkill_range());
		
		int dxOverT = xOverTarget - xThi;
		int dyOverT = yOverTarget - yThi;
		int dxTemp = 0;
		int dyTemp = 0;
		// Number of check points: distance to the end point / 10, at least 1. A range of 120 with
		// no drift gives 12 steps of 12 pixels; 5 pixels gives 1 step.
		int countTemp = MainObject.getDistance(dxOverT, dyOverT)/10;
		if(countTemp == 0)
		{
			countTemp = 1;
		}
		dxTemp = dxOverT/countTemp;
		dyTemp = dyOverT/countTemp;
		if(CRes.abs(dxTemp)>CRes.abs(dxOverT))
			dxTemp = dxOverT;
		if(CRes.abs(dyTemp)>CRes.abs(dyOverT))
			dyTemp = dyOverT;
		
		// Every step moves the check point, tests each nearby object not already hit against a
		// square of side rangeDame there, and stops once nTarget entries exist.
		for(int j=0;j<countTemp;j++)
		{
			xThi += dxTemp;
			yThi += dyTemp;
			for(int i=0;i<vecnearFocus.size();i++)
			{
				if(vec.size() >= skill.getSkill_nTarget())
				{
					break;
				}
				MainObject ob  = (MainObject) vecnearFocus.elementAt(i);
				if(ob.me)
				{
					continue;
				}
				// Objects already in the list, matched by ID, are not added twice even though many
				// steps may touch them.
				bool check = true;
				for (int k = 0; k < vec.size(); k++) {
					Object_Effect_Skill ef = (Object_Effect_Skill)vec.elementAt(k);
					if(ob.ID == ef.id)
					{
						check = false;
						break;
					}
				}
				if(!check)
				{
					continue;
				}
				if(setFightPk(ob) && CRes.checkCollides(xThi, yThi, rangeDame, rangeDame, ob.x,ob.y, ob.w, ob.h))
				{
					
					Object_Effect_Skill ef = new Object_Effect_Skill(ob.ID, ob.typeObject);
					vec.addElement(ef);
				}
			}
			if(vec.size() >= skill.getSkill_nTarget())
			{
				break;
			}
		}
		return vec;
		
	}
	
	/// <summary>
	/// Horizontal sweep: like setLan_ShotSkill but with no vertical drift. Objects near the caster
	/// are searched within rangebay, and the sweep is checked every 2 pixels.
	/// </summary>
	private mVector setLan_Skill_bayngang(Skill_Info skill , int rangeDame , int dxSkill , int dySkill , short rangebay)//mac ma
	{
		mVector vec = new mVector("setLan_Skill_bayngang");
		mVector vecnearFocus = new mVector("objnear");
		vecnearFocus = findVecNearFocus(rangebay);
		if(GameScreen.objFocus!=null)
		{
			// The focus qualifies on horizontal distance alone, with no height check.
			if (CRes.abs(x - GameScreen.objFocus.x)<=skill.getSkill_range())
			{
				Object_Effect_Skill ef = new Object_Effect_Skill(GameScreen.objFocus.ID, GameScreen.objFocus.typeObject);
				vec.addElement(ef);
				MainObject.setDir_ObjFocus(GameScreen.objFocus, this);
			}
		}


		//rangebay : khoang cach current vs target 

		int xThi = x + (Direction == 2 ? - dxSkill : dxSkill);
		// The aim angle and drift below are computed, but the sweep's end stays level with its
		// start.
		int yThi = y + dySkill;
		
		int xTarget = x - xThi;
		int yTarget = 0;
		
		if((GameScreen.objFocus!=null))
		{
			xTarget = GameScreen.objFocus.x - xThi;
		}
		
		int anlge = CRes.angle(xTarget, yTarget);
		anlge = CRes.fixangle(anlge%360);

		int cgLech = rangebay*CRes.tan(anlge);
		
		int xOverTarget = 0;
		int yOverTarget = 0;
		
		cgLech = CRes.abs(cgLech/1000);
		yOverTarget = yThi;
		xOverTarget = xThi + (Direction == 2 ? - rangebay : rangebay);
		
		int dxOverT = xOverTarget - xThi;
		int dyOverT = yOverTarget - yThi;
		int dxTemp = 0;
		int dyTemp = 0;
		// Sweeps are sampled more finely, every 2 pixels: a 60-pixel sweep gives 30 checks.
		int countTemp = MainObject.getDistance(dxOverT, dyOverT)/2;
		if(countTemp == 0)
		{
			countTemp = 1;
		}
		dxTemp = dxOverT/countTemp;
		dyTemp = dyOverT/countTemp;
		if(CRes.abs(dxTemp)>CRes.abs(dxOverT))
			dxTemp = dxOverT;
		if(CRes.abs(dyTemp)>CRes.abs(dyOverT))
			dyTemp = dyOverT;
		
		for(int j=0;j<countTemp;j++)
		{
			xThi += dxTemp;
			yThi += dyTemp;
			for(int i=0;i<vecnearFocus.size();i++)
			{
				if(vec.size() >= skill.getSkill_nTarget())
				{
					break;
				}
				MainObject ob  = (MainObject) vecnearFocus.elementAt(i);
				if(ob.me)
				{
					continue;
				}
				bool check = true;

				for (int k = 0; k < vec.size(); k++) {
					Object_Effect_Skill ef = (Object_Effect_Skill)vec.elementAt(k);
					if(ob.ID == ef.id)
					{
						check = false;
						break;
					}
				}
				if(!check)
					continue;
				if(setFightPk(ob) && CRes.checkCollides(xThi, yThi, rangeDame, rangeDame, ob.x,ob.y, ob.w, ob.h))
				{
					Object_Effect_Skill ef = new Object_Effect_Skill(ob.ID, ob.typeObject);
					vec.addElement(ef);
				}
			}
			if(vec.size() >= skill.getSkill_nTarget())
			{
				break;
			}
		}
		return vec;
	}
	
	/// <summary>
	/// Area attack: the focus is taken first when isCollides_range accepts it, then nearby objects
	/// inside a square of half-size range around (x, y+dy) fill the rest.
	/// </summary>
	private mVector setLan_RangeSkill(Skill_Info skill, short range)
	{
		mVector vec = new mVector("setLan_RangeSkill");
		mVector vecnearFocus = new mVector("objnear");
		vecnearFocus = findVecNearFocus(range);
		bool check = true;

		if(GameScreen.objFocus!=null)
		{
			if(isCollides_range(GameScreen.objFocus, range))
			{
				// Basic melee skills reject a focus whose top edge (y - h) is greater than the
				// caster's y - 5; in that case the nearby search stays centred on the caster.
				if(Skill_Info.isSkill_basic_meele_skill(skill.id_Skill_Parent))
				{
					int yFocus = GameScreen.objFocus.y - GameScreen.objFocus.h;
					int y1Focus = y - 5;// giam do dai yheight
					
					if(yFocus > y1Focus)
					{
						check = false;
					}
					else
					{
						check = true;
					}
				}
				if (check)
				{
					Object_Effect_Skill ef = new Object_Effect_Skill(GameScreen.objFocus.ID, GameScreen.objFocus.typeObject);
					vec.addElement(ef);
					MainObject.setDir_ObjFocus(GameScreen.objFocus, this);
					vecnearFocus = GameScreen.objFocus.findVecNearFocus(skill.getSkill_range());
				}
			}
		}
			
		// The focus is skipped in this loop so it is not counted twice. Basic melee also skips
		// objects whose top edge, with dy, is greater than the caster's y+dy-5.
		for(int i=0;i<vecnearFocus.size();i++)
		{
			if(vec.size() >= skill.getSkill_nTarget())
			{
				break;
			}
			MainObject ob  = (MainObject) vecnearFocus.elementAt(i);
			if(ob.me)
			{
				continue;
			}
			
			if(GameScreen.objFocus!=null && ob == GameScreen.objFocus)
			{
				continue;
			}
			if(Skill_Info.isSkill_basic_meele_skill(skill.id_Skill_Parent) && (ob.y+ob.dy-ob.h > y+dy - 5))
			{
				continue;
			}
			int x1 = x;
			int y1 = y+dy;
			// Square test. With range 50 and the caster at (100, 200), an object at (140, 230)
			// with dy 0 is hit, since 40 <= 50 and 30 <= 50.
			if(setFightPk(ob) && (CRes.abs(x1-ob.x) <= range && CRes.abs(y1-(ob.y+ob.dy)) <= range))
			{
				Object_Effect_Skill ef = new Object_Effect_Skill(ob.ID, ob.typeObject);
				// When the list is still empty, the first hit turns the caster toward it.
				if(vec.size()==0)
				{
					if(ob.x < x)
					{
						setDir(2);
					}
					else if(ob.x > x)
					{
						setDir(0);
					}
				}
				vec.addElement(ef);
			}
		}
		return vec;
	}
	
	/// <summary>
	/// Moves filled slots (item or skill) ahead of empty ones, keeping their order, and keeps the
	/// buttons matching. [empty, A, empty, B] becomes [A, B, empty, empty].
	/// </summary>
	public static void sortHotKey()
	{
		for (int i = 0; i < hotkeyPlayer.Length; i++) {
			for (int j = i+1; j < hotkeyPlayer.Length; j++) {
				// After a swap, slot i is filled, so later j values no longer match; each empty
				// slot takes only the first filled slot after it.
				if(hotkeyPlayer[i].itemcur == null && hotkeyPlayer[i].skill==null)
				{
					if(hotkeyPlayer[j].itemcur != null || hotkeyPlayer[j].skill!=null)
					{
						Hotkey h = hotkeyPlayer[i];
						hotkeyPlayer[i] = hotkeyPlayer[j];
						hotkeyPlayer[j] = h;
						if(hotkeyPlayer[i].itemcur != null)
							PaintInfoGameScreen.btn_Skill[i].setBtn(hotkeyPlayer[i]);
						else if(hotkeyPlayer[i].skill!=null)
							PaintInfoGameScreen.btn_Skill[i].setBtn(hotkeyPlayer[i]);
						// Slot j now holds the empty Hotkey, so its button is cleared rather than
						// refreshed.
						PaintInfoGameScreen.btn_Skill[j].removeBtn();
					}
				}
			}
		}
	}
	/// <summary>
	/// Moves slots that hold a skill ahead of slots without one (items or empty), refreshing both
	/// buttons on every swap. [item, skill] becomes [skill, item].
	/// </summary>
	public static void sortHotKeySkill()
	{
		for (int i = 0; i < hotkeyPlayer.Length; i++) {
			for (int j = i+1; j < hotkeyPlayer.Length; j++) {
				if(hotkeyPlayer[i].skill == null && hotkeyPlayer[j].skill!=null)
				{
					
					Hotkey h = hotkeyPlayer[i];
					hotkeyPlayer[i] = hotkeyPlayer[j];
					hotkeyPlayer[j] = h;
					PaintInfoGameScreen.btn_Skill[i].setBtn(hotkeyPlayer[i]);
					PaintInfoGameScreen.btn_Skill[j].setBtn(hotkeyPlayer[j]);
				}
			}
		}
		// Button focus is recomputed because slot contents may have moved.
		GameScreen.infoGame.set_btnFocus();
	}
	/// <summary>
	/// Puts a skill, or else an item, into slot index. Slots are compacted first, filled only while
	/// fewer than hotkeyPlayer.Length are in use, and sorted with skills first afterwards.
	/// </summary>
	public static void setHotKey(int index, MainSkill skill,MainItem item)
	{
		sortHotKey();
		if(Hotkey.indexHotKey < hotkeyPlayer.Length)
		{
			if (skill != null) {
				hotkeyPlayer[index].setSkill(skill, skill.idIcon);
				PaintInfoGameScreen.btn_Skill[index].setBtn(hotkeyPlayer[index]);
			}
			else if (item!=null)
			{
				hotkeyPlayer[index].setPotion(item);
				PaintInfoGameScreen.btn_Skill[index].setBtn(hotkeyPlayer[index]);
				item.isSetHotKey = true;
			}
			// The count grows even when both skill and item are null.
			Hotkey.indexHotKey++;
			sortHotKeySkill();
		}
	}
	/// <summary>
	/// Clears every slot and button and resets the filled-slot count to 0; setListSkill_createChar
	/// calls this before assigning starting skills.
	/// </summary>
	public static void removeHotKey()
	{
		Hotkey.indexHotKey = 0;
		for (int i = 0; i < hotkeyPlayer.Length; i++) {
			hotkeyPlayer[i].remove_hotItem();
			PaintInfoGameScreen.btn_Skill[i].removeBtn();
		}
	}
	public static void removeHotKey_Skill()
	{
		for (int i = 0; i < hotkeyPlayer.Length; i++) {
			if(hotkeyPlayer[i].skill!=null)
			{
				hotkeyPlayer[i].remove_hotItem();
				PaintInfoGameScreen.btn_Skill[i].removeBtn();
				// The count drops by one for each cleared slot so it keeps matching the remaining
				// filled slots; removeHotKey_Item does the same for items.
				Hotkey.indexHotKey--;
			}
		}
	}
	public static void removeHotKey_Item()
	{
		for (int i = 0; i < hotkeyPlayer.Length; i++) {
			if(hotkeyPlayer[i].itemcur !=null)
			{
				hotkeyPlayer[i].remove_hotItem();
				PaintInfoGameScreen.btn_Skill[i].removeBtn();
				Hotkey.indexHotKey--;
			}
		}
	}
	/// <summary>
	/// Captcha slots are filled by index with no count and no sorting; a null item changes nothing.
	/// </summary>
	public static void setHotKeyCaptcha(int index, MainItem item)
	{
		if(item!=null)
		{
			captchaPlayer[index].setPotion(item);
			PaintInfoGameScreen.btn_Captcha[index].setBtn(captchaPlayer[index]);
		}
	}
	
	/// <summary>
	/// Empties every captcha slot and refreshes each button from its now-empty Hotkey.
	/// </summary>
	public static void removeCaptcha()
	{
		for (int i = 0; i < captchaPlayer.Length; i++) {
			captchaPlayer[i].remove_hotItem();
			PaintInfoGameScreen.btn_Captcha[i].setBtn(captchaPlayer[i]);
		}
	}
	/// <summary>
	/// Ranks object kinds for auto focus: pickups, boxes, NPC effects and event objects 0; monsters
	/// 1; NPCs 2, or 3 when iconBoard is above -1; players 4; player objects 5; anything else -1.
	/// </summary>
	public static int setTypeFocus(MainObject obj)
	{
		int TypeFocus = -1;
		switch(obj.typeObject)
		{
			case TYPE_ITEM:
			case TYPE_ITEM_BOX:
			case TYPE_NPC_EFFECT:
			case TYPE_OBJEVENT:
				TypeFocus = 0;
				break;
			case TYPE_MONSTER:
				TypeFocus = 1;
				break;
			case TYPE_NPC:
				if(obj.iconBoard <= -1)
					TypeFocus = 2;
				else
					TypeFocus = 3;
				break;
			case TYPE_PLAYER:
				TypeFocus = 4;
				break;
			case TYPE_PLAYER_OBJ:
				TypeFocus = 5;
				break;
		}
		return TypeFocus;
	}
	/// <summary>
	/// Drops a focus that is a dead monster or farther than wFocus+20. When nothing is focused, it
	/// scans nearby objects and focuses the best candidate. The 20-pixel margin keeps a target that
	/// was picked within wFocus from flickering off at the edge.
	/// </summary>
	public void setFocus(bool allFocus)
	{
		if(GameScreen.objFocus !=null)
		{
			if((GameScreen.objFocus.typeObject == TYPE_MONSTER && (GameScreen.objFocus.Action == A_Die || GameScreen.objFocus.isDie))
					|| getDistance(GameScreen.objFocus.x, GameScreen.objFocus.y, x, y) > wFocus + 20)
			{
				GameScreen.setObjFocus(null);
			}
		}
		// No new focus is chosen while attacking or dying.
		if(Action == PaintCharImg.ACTION_ATTACK || Action == A_Die)
			return;
		int arrLen = GameScreen.vecplayers.size();
		// An empty list leaves indexFocus at -1 and the scan loop does not run.
		if(indexFocus>arrLen-1)
			indexFocus = arrLen-1;
		int fo = -1;
		//kiem tra focus moi
		//neu gameScreen objFocus khong null thi focus da co
		if(GameScreen.objFocus == null)
		{		
			// A higher focus rank always wins; within the same rank the closer object wins. A
			// monster at 50 loses to a player at 80 because 4 > 1.
			int minDis = 1000;
			MainObject winObj = null;
			for(int i = 0; i < arrLen; i++)
			{
				// The scan starts at indexFocus and wraps around the list.
				MainObject obj = (MainObject)GameScreen.vecplayers.elementAt((i+indexFocus)%arrLen);
				int distance = getDistance(obj.x,obj.y , x,y);
				if(distance > wFocus)
					continue;
				
				int typefocus = setTypeFocus(obj);
				// Objects ranked below the current best, or rejected by CheckSkipFocus, are passed
				// over.
				if(typefocus < fo || CheckSkipFocus(obj))
					continue;
				// While auto-fire is on, only monsters can become the focus.
				if(isAutoFire && obj.typeObject!= Player.TYPE_MONSTER)
				{
					continue;
				}
				if(CheckSkipWhiteFlag(obj) && !allFocus)
					continue;
				if(distance < minDis || typefocus > fo)
				{
					winObj = obj;
					minDis = distance;
					indexFocus = i;
					fo = typefocus;
				}
			}
			if(winObj!=null)
			{
				GameScreen.setObjFocus(winObj);
			}
		}
	}
	//** check add hinh effect len player
	public override void addSkillFire(MainSkill skill,mVector vec)
	{
		// Hands a hit list to an effect of the same type that the local player fired and that has
		// not yet received its HP data. The first match found is used and marked isAddHP so it is
		// not reused. check stays true when none matched and is passed on to Effect_Skill.setHP.
		bool check = true;
		for (int j = 0; j < EffectManager.hiEffects.size(); j++)
		{
			MainEffect h1 = (MainEffect) EffectManager.hiEffects.elementAt(j);
			if(h1 != null && h1.typeEffect == skill.typeEffSkill && !h1.isAddHP && !h1.isRemove && h1.objFire!=null && h1.objFire == GameScreen.player)
			{
				h1.replaceHP(vec);
				h1.isEff = false;
				h1.isAddHP = true;
				check = false;
				break;
			}
		}
		// The later searches only run while no earlier one has claimed the list, so the low layer
		// and the special effects are searched only when the high layer has no match.
		if(check)
		{
			for (int j = 0; j < EffectManager.lowEffects.size(); j++)
			{
				MainEffect h1 = (MainEffect) EffectManager.lowEffects.elementAt(j);
				if(h1 != null && !h1.isAddHP && !h1.isRemove && h1.typeEffect == skill.typeEffSkill && h1.objFire!=null && h1.objFire == GameScreen.player)
				{
					h1.replaceHP(vec);
					h1.isEff = false;
					h1.isAddHP = true;
					check = false;
					break;
				}
			}
		}
		if(check)
		{
			for (int j = 0; j < vecEffects_spec.size(); j++)
			{
				MainEffect h1 = (MainEffect) vecEffects_spec.elementAt(j);
				if(h1 != null && !h1.isAddHP && !h1.isRemove && h1.typeEffect == skill.typeEffSkill && h1.objFire!=null && h1.objFire == GameScreen.player)
				{
					h1.replaceHP(vec);
					h1.isEff = false;
					h1.isAddHP = true;
					check = false;
					break;
				}
			}
		}
		// Called in every case; check tells setHP whether any existing effect took the list.
		Effect_Skill.setHP(vec,this,check);

	}
	/// <summary>
	/// Fires the first slot, in slot order, whose skill is off cooldown and affordable. A skill
	/// that checkSkill_TangHinh blocks ends the whole search rather than moving on to the next
	/// slot.
	/// </summary>
	public void beginPlayerFirePoint()
	{
		if(isCaptcha)
		{
			return;
		}
		if(isJarSplitting)
		{
			return;
		}
		if (isCC())
		{
			return;
		}
		if (isDie || Action == PaintCharImg.ACTION_ATTACK || Action == A_Die)
		{
			return;
		}
		for (int i = 0; i < hotkeyPlayer.Length; i++)
		{
			int j = i;
			Hotkey h = hotkeyPlayer[j];
			if (h.skill == null)
			{
				continue;
			}
			if(GameScreen.player.checkSkill_TangHinh(h.skill))
			{
				return;
			}
			Skill_Info skill = Skill_Info.getSkill_idTem(h.skill.idTemplate,MainSkill.SKILL_NORMAL_PAINT,Skill_Info.vec_Active_Skill);
			DelaySkill delay = DelaySkill.getDelay(skill.idTemplate);
			bool isCoolDown = delay.isCoolDown();
			
			if(isCoolDown && mp >= skill.getSkill_manaCost())
			{
				beginPlayerFire(j);
				return;
			}
		}
	}
	//**Start list skill lan//
	public bool beginPlayerFire(Skill_Info skill_info)
	{
		// Returns false without side effects when the skill is null, still cooling down, or cannot
		// be turned into a MainSkill; otherwise it stores the new Start_Skill and returns true.
		if(skill_info == null)
		{
			return false;
		}
		DelaySkill delay = DelaySkill.getDelay(skill_info.idTemplate);
		if(!delay.isCoolDown())
		{
			return false;
		}
		
		mVector vec = new mVector("player beginPlayerFire");
		// Targets are fixed now, at cast time; the started skill works from this list.
		vec = setSkillLan(skill_info);
		

		MainSkill pSkill = MainSkill.createSkill(skill_info);
		if(pSkill == null)
		{
			return false;
		}

		// update() calls beginSkill on this each frame until it reports isRemove.
		skillCurrent = new Start_Skill(this,vec,pSkill);	
			
		updRangeAutoFire(skill_info.getSkill_range());
		return true;
	}
	/// <summary>
	/// Fires the skill in a hotkey slot. Any index at or past the last slot is treated as the last
	/// slot. Empty slots and skills blocked by camouflage or invisibility return without effect.
	/// </summary>
	public void beginPlayerFire(int index)
	{
		if(isCC())
		{
			return;
		}
		if(index >= hotkeyPlayer.Length-1)
		{
			index = hotkeyPlayer.Length-1;
		}
		Hotkey h = hotkeyPlayer[index];
		
		if (h.skill == null)
		{
			return;
		}
		if(GameScreen.player.checkSkill_TangHinh(h.skill))
		{
			return;
		}
		Skill_Info skill = Skill_Info.getSkill_idTem(h.skill.idTemplate,MainSkill.SKILL_NORMAL_PAINT,Skill_Info.vec_Active_Skill);
		beginPlayerFire(skill);
	}
	//**set skill danh
	public override void setDataBeginSkill(MainSkill skill,mVector vec)
	{
		// Starting the attack animation also sets inFire, which stops manual left and right moves
		// and click-to-move.
		plashNow = new Plash(skill, this, vec);
		resetAction();
		setAction(A_Attack, 116);
		inFire = true;
	}
	/// <summary>
	/// Stores level, percent and the extra digits field mili_lv that getStringMili formats.
	/// </summary>
	public void setLV(short lv, short percent, sbyte mili_lv)
	{
		Lv = lv;
		precent_lv = percent;
		this.mili_lv = mili_lv;
	}
	
	/// <summary>
	/// Formats the absolute value as a two-digit fraction: 5 gives ".05" and 42 gives ".42".
	/// </summary>
	public string getStringMili(sbyte mili_lv)
	{
		int a = CRes.abs(mili_lv);
		string strMili = "."+a;
		if(a < 10)
		{
			strMili = ".0"+a;
		}
		if(a < 0)
		{
			strMili = "";
		}
		return strMili;
	}
	
	/// <summary>
	/// Takes HP and MP values. Any positive HP clears isDie, while 0 HP leaves isDie unchanged.
	/// </summary>
	public void setInfo(int hp,int maxhp,int mp, int maxmp)
	{
		this.hp = hp;
		maxHp = maxhp;
		
		this.mp = mp;		
		maxMp = maxmp;
		
		if(hp>0)
		{
			isDie = false;
		}
	}
	
	//countdown
	public static void SetGiamCountDown()
	{
		// Recomputes the total reduction whenever either part changes.
		cooldownReduction = (short) (cooldownReduction_Skill + cooldownReduction_Buff);
	}
	
	//skill delay
	public static void setDelaySkill(int index, int time)
	{
		// Starts a skill cooldown. The raw time plus cooldownIncrease is scaled by
		// cooldownReduction thousandths and multiplied by 100, and anything at or below 1000
		// becomes 700. With time 30 and reduction 100: 30+3=33, giving 3300. With time 10 and
		// reduction -200: 10-2=8, 800, which becomes 700.
		DelaySkill delay = DelaySkill.getDelay(index);
		time += cooldownIncrease;
		time = (int) (time + (time*cooldownReduction)/1000);
		time = time*100;
		if(time <= 1000)
		{
			time = 700;
		}
		delay.timebegin = GameCanvas.timeNow;
		delay.value = delay.limit = time;
	}
	
	/// <summary>
	/// Item cooldowns skip the increase and reduction; values at or below 1000 after the
	/// multiplication by 100 become 1100, so time 5 gives 1100 and time 20 gives 2000.
	/// </summary>
	public static void setDelayItem(int index, int time)
	{
		DelaySkill delay = DelaySkill.getDelay(index);
		time = time*100;
		if(time <= 1000)
		{
			time = 1100;
		}
		delay.timebegin = GameCanvas.timeNow;
		delay.value = delay.limit = time;
	}

	/// <summary>
	/// Counts every cooldown down by the time since its last update and restamps it. A value of 700
	/// in 50-step frames reaches 0 after 14 frames.
	/// </summary>
	private void updateDelay()
	{
		foreach(System.Collections.DictionaryEntry item in delaySkill)
		{
			DelaySkill delay = (DelaySkill) item.Value;
			// Counting stops once a value falls to -150 or below, so idle entries stop changing.
			if(delay.value > - 150)
			{
				delay.value -= (int) (GameCanvas.timeNow - delay.timebegin);
				delay.timebegin = GameCanvas.timeNow;
			}
		}
	}

	//SKill+passive
	public void setListSkill_createChar()
	{
		// A new character gets the first 5 template skills of its class; templates not found are
		// skipped.
		if(vecSkill_Active.size()>0) vecSkill_Active.removeAllElements();
		sbyte length = 5;
		
		for (int i = 0; i < length; i++)
		{
			short id = Skill_Info.listSkill_template[idClass][i];
			Skill_Info skill = Skill_Info.getSkill_idTem(id,MainSkill.SKILL_NORMAL_PAINT,Skill_Info.vec_Active_Skill);
			if(skill!=null)
				vecSkill_Active.addElement(skill);
		}
		// All slots are cleared before the starting skills are assigned, so the filled-slot count
		// starts from 0.
		removeHotKey();
		PaintInfoGameScreen.maxSkillPaint = PaintInfoGameScreen.mPosKillCur.Length;
		for (int i = 0; i < vecSkill_Active.size(); i++)
		{
			Skill_Info idSkill = (Skill_Info) vecSkill_Active.elementAt(i);
			MainSkill skill = MainSkill.createSkill(idSkill);
			// Skills beyond the number of slots are not assigned.
			if(skill!=null && i < hotkeyPlayer.Length)
			{
				skill.setSkill_Buff(idSkill);
				setHotKey(i, skill, null);
			}
		}
	}

	/// <summary>
	/// Clears isUpdateHp on live high-layer effects aimed at the local player; update() calls this
	/// only while the player is dead.
	/// </summary>
	public void update_add_hp_eff()
	{
		for (int i = 0; i < EffectManager.hiEffects.size(); i++)
		{
			MainEffect h = (MainEffect) EffectManager.hiEffects.elementAt(i);
			if(h != null && !h.isRemove && h.obj_BeFire!=null && h.obj_BeFire == GameScreen.player && h.isUpdateHp)
			{
				h.isUpdateHp=false;
			}
		}
	}
	//** neu chua xong queset 0, hoi lai hoai chua ok thi xuong mapthang1
	public void checkQuest_0()
	{
		// Starts quest 10, or quest 21 for CLASS_SARMIN and C_QUY_NHAN. The flag is only set when
		// the quest exists, so a missing quest is tried again on the next call.
		if(!isDoneQuest_0)
		{
			MainQuest q1 = MainQuest.getQuest(10);
			if(GameScreen.player.idClass == CLASS_SARMIN || GameScreen.player.idClass == C_QUY_NHAN)
			{
				q1 = MainQuest.getQuest(21);
				
			}
			if(q1!=null)
			{
				q1.beginQuest(q1.idNPC);
				isDoneQuest_0 = true;
			}
		}
	}
	
	/// <summary>
	/// Returns true, meaning the skill is blocked, while isCamlang or isTangHinh is set and the
	/// skill is neither the class's first parent skill nor a follow-up of it.
	/// </summary>
	public bool checkSkill_TangHinh(MainSkill skill)
	{
		bool a = false;
		if (isCamlang || isTangHinh)
		{
			if (skill.idParent_skillfollow == -1)
			{
				if (skill.idParent != Skill_Info.listSkill_parent[idClass][0])
				{
					a = true;
				}
			}
			else if (skill.idParent_skillfollow != Skill_Info.listSkill_parent[idClass][0])
			{
				a = true;
			}
		}
		return a;
	}
	/// <summary>
	/// Ends captcha mode: the weapon and skill pointer are shown again, and the captcha monster, if
	/// any, is told to die through SetDieBua.
	/// </summary>
	public void removeMonCaptCha()
	{
		isCaptcha = false;
		isPaintWeapon = true;
		PaintInfoGameScreen.isPaint_PointerSkill = true;
		if (objCaptcha!=null)
		{
			objCaptcha.SetDieBua();
		}
	}
	/// <summary>
	/// Enters captcha mode with one button per image in vecImg. The weapon and skill pointer are
	/// hidden, and the captcha monster is created at the camera position or revived with the new
	/// image.
	/// </summary>
	public void addMonCaptCha(mImage imgCaptcha,mVector vecImg)
	{
		isCaptcha  = true;
		isPaintWeapon = false;
		PaintInfoGameScreen.isPaint_PointerSkill = false;
		PaintInfoGameScreen.maxCaptchaPaint = vecImg.size();
		
		if(objCaptcha == null)
		{
			objCaptcha = new MonsterCaptcha(ID, MainScreen.cameraMain.xCam, MainScreen.cameraMain.yCam, imgCaptcha);
		}
		else
		{
			objCaptcha.isDie = false;
			objCaptcha.updateImgCaptcha(imgCaptcha);
		}
		// Old captcha slots are cleared before the new buttons are filled.
		removeCaptcha();
		for (int i = 0; i < PaintInfoGameScreen.maxCaptchaPaint; i++) {
			Potion p = new Potion(MainItem.TYPE_POTION, (short) 0, (short) 0);
			p.idIcon = (short) (i+1);
			p.numPotion = -1;
			p.setImgPaint((mImage) vecImg.elementAt(i));
			if(p!=null && i < captchaPlayer.Length)
			{
				setHotKeyCaptcha(i, p);
			}
		}
	}
	/// <summary>
	/// Turns off auto-use for a potion, but only when it is the currently chosen potion of its kind
	/// (same template). The matching ServerBuff is stopped, and the inventory flags for that
	/// template are cleared in every case.
	/// </summary>
	public static void remove_auto_mp_hp(MainItem potion)
	{
		if(potion!=null && potion.typeObject == MainItem.TYPE_POTION)
		{
			if(Potion.isPotionHP(potion.typePotion))
			{
				if(potion_hp_autouse!= null && potion_hp_autouse.idTemplate == potion.idTemplate)
				{
					ServerBuff.setStop(ServerBuff.ID_AUTO_HP, true);
					potion_hp_autouse = null;
					potion.isAutoUse = false;
				}
			}
			else if(Potion.isPotionMP(potion.typePotion))
			{
				if(potion_mp_autouse!= null && potion_mp_autouse.idTemplate == potion.idTemplate)
				{
					ServerBuff.setStop(ServerBuff.ID_AUTO_MP, true);
					potion_mp_autouse = null;
					potion.isAutoUse = false;
				}
			}
			else if(Potion.isPotionMount(potion.typePotion))
			{
				if(potion_mount_autouse!= null && potion_mount_autouse.idTemplate == potion.idTemplate)
				{
					ServerBuff.setStop(ServerBuff.ID_AUTO_MOUNT, true);
					potion_mount_autouse = null;
					potion.isAutoUse = false;
				}
			}
			//-- remove vec invent
			set_false_auto_mp_hp_vecInvent(potion);
		}
	}
	/// <summary>
	/// Marks the chosen auto-use potion as empty (numPotion 0) when the given potion matches it by
	/// template, which stops update_auto_mp_hp from using it.
	/// </summary>
	public static void outOf_auto_mp_hp(MainItem potion)
	{
		if(potion!=null && potion.typeObject == MainItem.TYPE_POTION)
		{
			if(Potion.isPotionHP(potion.typePotion))
			{
				if(potion_hp_autouse!= null && potion_hp_autouse.idTemplate == potion.idTemplate)
				{
					potion_hp_autouse.numPotion = 0;
				}
			}
			else if(Potion.isPotionMP(potion.typePotion))
			{
				if(potion_mp_autouse!= null && potion_mp_autouse.idTemplate == potion.idTemplate)
				{
					potion_mp_autouse.numPotion = 0;
				}
			}
			else if(Potion.isPotionMount(potion.typePotion))
			{
				if(potion_mount_autouse!= null && potion_mount_autouse.idTemplate == potion.idTemplate)
				{
					potion_mount_autouse.numPotion = 0;
				}
			}
		}
	}
	/// <summary>
	/// Clears isAutoUse on every inventory potion sharing the given template.
	/// </summary>
	public static void set_false_auto_mp_hp_vecInvent(MainItem potion)
	{
		if(potion == null)
			return;
		for (int i = 0; i < vecInventory.size(); i++) {
			MainItem i1 = (MainItem) vecInventory.elementAt(i);
			if(i1 !=null && i1.typeObject == MainItem.TYPE_POTION && i1.idTemplate == potion.idTemplate)
			{
				i1.isAutoUse = false;
			}
			
		}
	}
	/// <summary>
	/// Returns false when any inventory potion of the same template is already marked for auto-use,
	/// and true otherwise, including when the inventory is empty.
	/// </summary>
	public static bool check_true_auto_mp_hp_vecInvent(MainItem potion)
	{
		if(potion == null)
			return false;
		for (int i = 0; i < vecInventory.size(); i++) {
			MainItem i1 = (MainItem) vecInventory.elementAt(i);
			if(i1 !=null && i1.typeObject == MainItem.TYPE_POTION && i1.idTemplate == potion.idTemplate)
			{
				if(i1.isAutoUse)
				{
					return false;
				}
			}
			
		}
		return true;
	}
	/// <summary>
	/// Chooses a potion for auto-use. Any previous choice of the same kind is cleared in the
	/// inventory and its ServerBuff stopped, then the new potion is registered with ServerBuff and
	/// flagged. The setting is saved through SaveRms even when the item is not a potion.
	/// </summary>
	public static void set_auto_mp_hp(MainItem potion)
	{
		if (potion != null)
		{
			if (potion.typeObject == MainItem.TYPE_POTION)
			{
				if (Potion.isPotionHP(potion.typePotion)) {
					if (potion_hp_autouse != null)
					{
						MainItem old_autouse = MainItem.getItem_Template_Vec(MainItem.TYPE_POTION, potion_hp_autouse.idTemplate, potion_hp_autouse.idSlot, vecInventory);
						if(old_autouse != null)
						{
							old_autouse.isAutoUse = false;
							set_false_auto_mp_hp_vecInvent(old_autouse);
						}
						ServerBuff.setStop(ServerBuff.ID_AUTO_HP, true);
					}
					// Because the old flags were cleared just above, choosing the same template
					// again passes this check.
					if(check_true_auto_mp_hp_vecInvent(potion))
					{
						potion_hp_autouse = potion;
						ServerBuff.addServerBuff(ServerBuff.ID_AUTO_HP, potion_hp_autouse, GameCanvas.timeNow, -1);
						potion.isAutoUse = true;
					}
				} else if (Potion.isPotionMP(potion.typePotion)) {
					if (potion_mp_autouse != null)
					{
						MainItem old_autouse = MainItem.getItem_Template_Vec(MainItem.TYPE_POTION, potion_mp_autouse.idTemplate, potion_mp_autouse.idSlot, vecInventory);
						if(old_autouse != null)
						{
							old_autouse.isAutoUse = false;
							set_false_auto_mp_hp_vecInvent(old_autouse);
						}
						ServerBuff.setStop(ServerBuff.ID_AUTO_MP, true);
					}
					if(check_true_auto_mp_hp_vecInvent(potion))
					{
						potion_mp_autouse = potion;
						ServerBuff.addServerBuff(ServerBuff.ID_AUTO_MP, potion_mp_autouse, GameCanvas.timeNow, -1);
						potion.isAutoUse = true;
					}
				} else if (Potion.isPotionMount(potion.typePotion)) {
					if (potion_mount_autouse != null)
					{
						MainItem old_autouse = MainItem.getItem_Template_Vec(MainItem.TYPE_POTION, potion_mount_autouse.idTemplate, potion_mount_autouse.idSlot, vecInventory);
						if(old_autouse != null)
						{
							old_autouse.isAutoUse = false;
							set_false_auto_mp_hp_vecInvent(old_autouse);
						}
						ServerBuff.setStop(ServerBuff.ID_AUTO_MOUNT, true);
					}
					if(check_true_auto_mp_hp_vecInvent(potion))
					{
						potion_mount_autouse = potion;
						ServerBuff.addServerBuff(ServerBuff.ID_AUTO_MOUNT, potion_mount_autouse, GameCanvas.timeNow, -1);
						potion.isAutoUse = true;
					}
				}
			}
			SaveRms.saveRMS_auto_mp_hp();
		}
	}
	
	/// <summary>
	/// Replaces the stored auto-use item with a new stack of the same template, for example after
	/// the inventory changes, while keeping the ServerBuff pointed at the current object.
	/// </summary>
	public static void upd_auto_mp_hp(MainItem potion)
	{
		if(potion != null)
		{
			if(check_true_auto_mp_hp_vecInvent(potion))
			{
				if(potion.typeObject == MainItem.TYPE_POTION)
				{
					if(Potion.isPotionHP(potion.typePotion))
					{
						if(potion_hp_autouse!= null && potion_hp_autouse.idTemplate == potion.idTemplate)
						{
							ServerBuff.setItem(ServerBuff.ID_AUTO_HP, potion);
							potion_hp_autouse = potion;
							potion.isAutoUse = true;
						}
					}
					else if(Potion.isPotionMP(potion.typePotion))
					{
						if(potion_mp_autouse!= null && potion_mp_autouse.idTemplate == potion.idTemplate)
						{
							ServerBuff.setItem(ServerBuff.ID_AUTO_MP, potion);
							potion_mp_autouse = potion;
							potion.isAutoUse = true;
						}
					}
					else if(Potion.isPotionMount(potion.typePotion))
					{
						if(potion_mount_autouse!= null && potion_mount_autouse.idTemplate == potion.idTemplate)
						{
							ServerBuff.setItem(ServerBuff.ID_AUTO_MOUNT, potion);
							potion_mount_autouse = potion;
							potion.isAutoUse = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Drinks the chosen HP or MP potion when the value falls below the given percentage of its
	/// maximum, at most once per 1000. With perHP 30 and maxHp 1000, it triggers at hp 299.
	/// </summary>
	public void update_auto_mp_hp(int percentHP,int percentMP)
	{
		if(potion_hp_autouse!=null)
		if(potion_hp_autouse.numPotion > 0 && GameCanvas.timeNow - timeHP > 0 && hp < percentHP*maxHp/100)
		{
			potion_hp_autouse.Use_Item(0);
			timeHP = GameCanvas.timeNow+1000;
		}
		if(potion_mp_autouse!=null)
		if(potion_mp_autouse.numPotion > 0 && GameCanvas.timeNow - timeMP > 0 && mp < percentMP*maxMp/100)
		{
			potion_mp_autouse.Use_Item(0);
			timeMP = GameCanvas.timeNow+1000;
		}
		//*** check time
		if(potion_mount_autouse!=null && GameCanvas.timeNow - timeMOUNT > 0 && potion_mount_autouse.numPotion > 0 && !GameScreen.player.isMount && !GameScreen.player.isDie)
		{
			// The mount potion is used when not mounted and not dead, with at most one use every
			// 2000.
			potion_mount_autouse.Use_Item(0);
			timeMOUNT = GameCanvas.timeNow+2000;
		}
	}
	
	public void setCantChangeMap()
	{
	}
	
	/// <summary>
	/// While iscantchangemap is set, walks toward toX and stops on arrival or once
	/// timecantchangemap has passed, closing the dialog either way.
	/// </summary>
	private void updateCantChangeMap()
	{
		if(iscantchangemap)
		{
			if(x!= toX)
			{
				moveX();
			}
			else
			{
				iscantchangemap = false;
				GameCanvas.end_Dialog("updateCantChangeMap 1");
			}
			if (GameCanvas.timeNow - timecantchangemap > 0) {
				iscantchangemap = false;
				GameCanvas.end_Dialog("updateCantChangeMap 2");
			}
		}
	}
	
	/// <summary>
	/// Rebuilds hpItem and mpItem every frame from the timed records. Each record loses va/(fRe/f)
	/// every f; with va 300, fRe 3000 and f 1000, that is 100 per step. Records whose value is used
	/// up or whose time has passed are dropped.
	/// </summary>
	private void updateVecTamItem()//hpItem,mpItem
	{
		if(vecTamItem!=null && vecTamItem.size()>0)
		{
			// The totals are rebuilt from zero, and each is capped at the HP or MP still missing.
			hpItem = 0;
			mpItem = 0;
			for (int i = 0; i < vecTamItem.size(); i++) {
				Point p = (Point)vecTamItem.elementAt(i);
				if (GameCanvas.timeNow >= p.timecount) {
					p.timecount = GameCanvas.timeNow + p.f;
					p.v -= p.va/(p.fRe/p.f);
				}
				if (GameCanvas.timeNow >= p.time || p.v < 0) {
					p.v = 0;
				}
				// The record's color field holds the potion type that decides whether it counts
				// toward HP or MP.
				if(Potion.isPotionHP((sbyte)p.color))
				{
					hpItem+=p.v;
					if(hpItem > maxHp - hp)
					{
						hpItem = maxHp - hp;
					}
				}
				else if(Potion.isPotionMP((sbyte)p.color))
				{
					mpItem+=p.v;
					if(mpItem > maxMp - mp)
					{
						mpItem = maxMp - mp;
					}
				}
				// Stepping i back after removal keeps the next record from being skipped.
				if (p.v <= 0) {vecTamItem.removeElementAt(i);i--;}
			}
		}
	}
	
	//** xu li click or press 
	public override void setTouchPoint()
	{
		// Opening the interaction also clears the pointer-select flag at indexHotPotion so the
		// same touch is not handled again.
		Giaotiep();
		GameCanvas.isPointerSelect[indexHotPotion] = false;
	}
	
	//** object player press touch, command xuat hien
	public override void Giaotiep()
	{
		// Opens the inventory tab on the game screen; nothing happens when isGiaoTiep is off or
		// the map is a mapThachDau map.
		if(!isGiaoTiep || GameCanvas.loadmap.mapThachDau())
		{
			return;
		}
		GameCanvas.tabInven.setTypeInven(Player.TYPE_INVEN_PLAYER);
		GameCanvas.tabAllScr.idSelect = Tab_All_Screen.INVENTORY;
		GameCanvas.tabAllScr.Show(GameCanvas.game);
	}

	/// <summary>
	/// Any action reset also ends click-to-move.
	/// </summary>
	public override void resetAction()
	{
		base.resetAction();
		isAutoMove = false;
	}
	
	/// <summary>
	/// Starts jar mode with num strike buttons plus one final close button. num is capped at
	/// LuckyJar.MAX_GOODJAR and 0 does nothing. A position of -1 on either axis means the player's
	/// own coordinate.
	/// </summary>
	public void addLuckyJar(int num, int xJar, int yJar)
	{
		if(num == 0)
			return;
		if(num > LuckyJar.MAX_GOODJAR)
			num = LuckyJar.MAX_GOODJAR;
		// The jar frame image is loaded once and then shared.
		if(LuckyJar.fraJar == null)
			LuckyJar.fraJar = new FrameImage(mImage.createImage(PATH_INTEFACE+"dapnieu_2.png"),21, 11);	
		GameScreen.player.isJarSplitting = true;
		PaintInfoGameScreen.isPaint_PointerSkill = false;
		// Reuses the captcha buttons: the last one gets the close icon and the others the jar
		// frame.
		PaintInfoGameScreen.maxCaptchaPaint = num + 1;
		removeCaptcha();
		for (int i = 0; i < PaintInfoGameScreen.maxCaptchaPaint; i++) {
			PaintInfoGameScreen.btn_Captcha[i].removeBtn();
			if(i == PaintInfoGameScreen.maxCaptchaPaint-1)
			{
				PaintInfoGameScreen.btn_Captcha[i].setIconPaint(3, PaintInfoGameScreen.imgBtn_icon[2], PaintInfoGameScreen.imgBtn_focus_icon[2]);
			}
			else
			{
				PaintInfoGameScreen.btn_Captcha[i].setIconPaint(0, LuckyJar.fraJar , LuckyJar.fraJar);
			}
			if(i < captchaPlayer.Length)
			{
				PaintInfoGameScreen.btn_Captcha[i].setBtn(captchaPlayer[i]);
			}
		}
		if(xJar == -1)
		{
			xJar = x;
		}
		if(yJar == -1)
		{
			yJar = y;
		}
		PaintInfoGameScreen.luckyJar = new LuckyJar(xJar, yJar, num);
	}
	
	/// <summary>
	/// Interacts on its own with a quest object in range while on a mapPhuBang map, Action is 0 and
	/// backpack is above -1.
	/// </summary>
	public void updateAutoCollect()
	{
		if(backpack>-1 && Action==0 && mapLoad!=null && mapLoad.mapPhuBang())
		{
			MainObjQuest obj = (MainObjQuest) findObjInRange(MainObjQuest.rangefocus, 7, 7);
			if(obj!=null)
			{
				obj.Giaotiep();
			}
		}
	}
	
	/// <summary>
	/// A new story level rebuilds the world map, which may depend on it.
	/// </summary>
	public static void update_levelMainStory(sbyte levelMainStory)
	{
		Player.levelMainStory = levelMainStory;
		GameCanvas.worldmap = new WorldMap();
	}
	
	/// <summary>
	/// Finds an inbox entry by id; entries with id -1 never match, and null means not found.
	/// </summary>
	public static InfoMemList getMemChatInbox(int Id)
	{
		for(int i = 0; i < vecChatInbox.size(); i++)
		{
			InfoMemList inforoom = (InfoMemList) vecChatInbox.elementAt(i);
			if(inforoom.id != -1 && inforoom.id == Id)
			{
				return inforoom;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Replaces all rank fields at once; the sbyte values are widened into the short fields.
	/// </summary>
	public static void setRankInfo(bool rank_isKhieuChien, int rank_curRank, sbyte rank_LV, short rank_curPoint, short rank_nextPoint, short rank_curWin, sbyte rank_lientram)
	{
		Player.rank_isKhieuChien = rank_isKhieuChien;
		Player.rank_curRank = rank_curRank;
		Player.rank_LV = rank_LV;
		Player.rank_curPoint = rank_curPoint;
		Player.rank_nextPoint = rank_nextPoint;
		Player.rank_curWin = rank_curWin;
		Player.rank_lientram = rank_lientram;
	}
	
	/// <summary>
	/// Eases the displayed rank points halfway toward the real value on each call and snaps once
	/// the gap is 2 or less; from 0 toward 10 it shows 5, 7, 8, then 10.
	/// </summary>
	public static void updRankInfo()
	{
		rank_curPointPaint = (short) ((rank_curPoint+rank_curPointPaint)/2);
		if(CRes.abs(rank_curPointPaint-rank_curPoint)<=2)
			rank_curPointPaint = rank_curPoint;
	}
	
	/// <summary>
	/// Stamps the current time as the start of the ticket countdown, then stores the server's
	/// ticket counters.
	/// </summary>
	public static void setRankTicketInfo(int ticket_second, sbyte ticketCur, sbyte ticketCanbuy, sbyte ticketGemBuy)
	{
		ticket_TimeStartCount = GameCanvas.timeNow;
		Player.ticket_second = ticket_second;
		Player.ticketCur = ticketCur;
		Player.ticketCanbuy = ticketCanbuy;
		Player.ticketGemBuy = ticketGemBuy;
	}
}
