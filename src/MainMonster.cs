/// <summary>
/// Client-side monster that is built from a shared catalog entry, updated once per tick, drawn from
/// a stacked sprite sheet, and given death and elite effects. createMonster looks up the entry and
/// picks MonsterBoss, MonsterFly or MonsterWalk. update runs updateAction (frame step, skill queue,
/// death motion), then elite upkeep, then moves by vx/vy. Queued skills wait in vecSkillFires:
/// setNextSkill takes the head only while skillCurrent is null, and beginDie flushes the whole
/// queue. setEliteEff(-1, -1) clears every elite field and is called both at construction and on
/// death.
/// </summary>
public class MainMonster : MainObject
{
	public MainMonster(int ID, int x, int y)
	{
		// typeObject 1 is the value isMonCayKhe checks to recognise a monster. Anchor, stand and
		// last positions all start at the spawn point, so resetGetHit later returns the monster
		// there.
		typeObject = 1;
		this.ID = ID;
		// yAnchor briefly takes x here, and the next line replaces it with y, so both anchors end
		// at the spawn point.
		xAnchor = (yAnchor = (this.x = x));
		yAnchor = (this.y = y);
		xStand = x;
		yStand = y;
		xLast = x;
		yLast = y;
		colorName = 1;
		// The starting frame comes from CRes.random(5), so it varies per monster; paint wraps f
		// back to 0 if it is past the action's frame count.
		f = CRes.random(5);
		setEliteEff(-1, -1);
	}

	public override sbyte setSpeed()
	{
		return 2;
	}

	/// <summary>
	/// Linear scan of the shared catalog in which the first entry with a matching idCat wins, and
	/// null is returned when none matches. paint calls this on every frame.
	/// </summary>
	public static CatalogyMonster getCatalogyMonster(int idCatMonster)
	{
		CatalogyMonster result;
		for (int i = 0; i < MainObject.VecCatalogyMonSter.size(); i++)
		{
			CatalogyMonster catalogyMonster = (CatalogyMonster)MainObject.VecCatalogyMonSter.elementAt(i);
			if (catalogyMonster.idCat == idCatMonster)
			{
				result = catalogyMonster;
				return result;
			}
		}
		result = null;
		return result;
	}

	/// <summary>
	/// Returns null for an unknown catalog id, so callers must check. maxHp 0 means the catalog
	/// maxHp is used, and curLv of 0 or less falls back to the catalog level; for example, maxHp 0
	/// with a catalog value of 500 gives a max of 500 with the current hp passed through. typeBoss
	/// 2 is tested first, so a boss whose typeMove flies still becomes a MonsterBoss.
	/// </summary>
	public static MainMonster createMonster(int id, short idCatMonster, int x, int y, int hp, int maxHp, sbyte typePk, short curLv, sbyte typeAdd)
	{
		CatalogyMonster catalogyMonster = getCatalogyMonster(idCatMonster);
		if (catalogyMonster == null)
		{
			return null;
		}
		int num = catalogyMonster.maxHp;
		if (maxHp != 0)
		{
			num = maxHp;
		}
		if (curLv <= 0)
		{
			curLv = catalogyMonster.level;
		}
		if (catalogyMonster.typeBoss == 2)
		{
			MonsterBoss monsterBoss = new MonsterBoss((short)catalogyMonster.idCat, id, catalogyMonster.typeBoss, catalogyMonster.typeMove, catalogyMonster.name, x, y, num, hp, 10, (short)curLv, typePk);
			monsterBoss.set_repspawn(typeAdd);
			return monsterBoss;
		}
		if (CatalogyMonster.isMon_Fly(catalogyMonster.typeMove))
		{
			MonsterFly monsterFly = new MonsterFly((short)catalogyMonster.idCat, id, catalogyMonster.typeBoss, catalogyMonster.typeMove, catalogyMonster.name, x, y, num, hp, 10, (short)curLv, typePk);
			monsterFly.set_repspawn(typeAdd);
			return monsterFly;
		}
		MonsterWalk monsterWalk = new MonsterWalk((short)catalogyMonster.idCat, id, catalogyMonster.typeBoss, catalogyMonster.typeMove, catalogyMonster.name, x, y, num, hp, 10, (short)curLv, typePk);
		monsterWalk.set_repspawn(typeAdd);
		return monsterWalk;
	}

	public override void update()
	{
		base.update();
		updateAction();
		updateEliteMon();
		setDx_Dy();
		updateElite();
		// Movement comes last, so velocities that updateDie set on this tick take effect at once.
		base.move(vx, vy);
	}

	public void resetIsAtk()
	{
		// Setting typeAtk to -1 makes setTypeATK choose melee or range again on its next call.
		typeAtk = -1;
		inFire = false;
		isAtk = false;
	}

	public override void updateActionFire()
	{
	}

	public override void setTouchPoint()
	{
		// Touches are ignored while the focused object is in Action 4, the action updateDie
		// assigns.
		if (GameScreen.objFocus.Action == 4)
		{
			return;
		}
		GameScreen.player.beginPlayerFirePoint();
	}

	/// <summary>
	/// Pops the head of the skill queue, aims at its objBefire and keeps its skill as skillDefault,
	/// which beginDie reuses for any leftover effects. setDataBeginSkill is empty in this class.
	/// </summary>
	public void setNextSkill()
	{
		if (vecSkillFires.size() > 0)
		{
			skillCurrent = (Start_Skill)vecSkillFires.elementAt(0);
			obj_focus = skillCurrent.objBefire;
			resetAction();
			vecSkillFires.removeElementAt(0);
			skillDefault = skillCurrent.skill;
			setDataBeginSkill(skillDefault, skillCurrent.vecObjBeFire);
		}
	}

	public override void addSkillFire(MainSkill skill_v, mVector vecObjsBeFire)
	{
		// A skill still in progress is started with beginSkill before the new one is queued behind
		// it.
		if (skillCurrent != null)
		{
			skillCurrent.beginSkill();
		}
		// The queue stores a new MainSkill built from the template id and effect type, not skill_v
		// itself.
		MainSkill skill = new MainSkill(skill_v.idTemplate, skill_v.typeEffSkill);
		vecSkillFires.addElement(new Start_Skill(this, vecObjsBeFire, skill));
	}

	public override void setFireObject(int value)
	{
		// On a focus in Action 4, the focus is dropped instead of firing.
		if (GameScreen.objFocus.Action == 4)
		{
			GameScreen.setObjFocus(null);
			return;
		}
		GameScreen.player.beginPlayerFire(value);
	}

	public override void setDataBeginSkill(MainSkill skill, mVector vec)
	{
	}

	public void setBegin_EffSpec(Effect_Spec eff_spec)
	{
		GameScreen.addEffectSpec(eff_spec, GameScreen.vecplayers);
	}

	public virtual void beginFire()
	{
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		if (isPaint)
		{
			// The image comes from the catalog's id_paint, or from idCatMonster itself when no
			// entry exists.
			CatalogyMonster catalogyMonster = getCatalogyMonster(idCatMonster);
			if (catalogyMonster == null)
			{
				img = ObjectData.getImageAll(1, idCatMonster, ObjectData.hashImageMonster);
			}
			else
			{
				img = ObjectData.getImageAll(1, catalogyMonster.id_paint, ObjectData.hashImageMonster);
			}
			// Out-of-range Action or f is reset to 0 so that mAction is never indexed past its
			// end.
			int num = Action;
			if (num > mAction.Length - 1)
			{
				num = 0;
				f = 0;
			}
			if (f > mAction[num].Length - 1)
			{
				f = 0;
			}
			if (img.img != null)
			{
				if (w != mImage.getImageWidth(img.img.image))
				{
					w = mImage.getImageWidth(img.img.image);
				}
				// The sheet stacks n_frame frames vertically: h is the image height divided by
				// n_frame, and the source y is mAction[num][f] * h. For example, height 240 with
				// n_frame 6 gives h 40, and table value 3 starts at y 120.
				if (h != mImage.getImageHeight(img.img.image) / n_frame)
				{
					h = mImage.getImageHeight(img.img.image) / n_frame;
				}
				if (GameScreen.setIsInScreen(x, y, w, h) || isNotSetScreen)
				{
					base.paintBottomDataEff(g, x, y, 0);
					int hPaint = h;
					int anchor = mGraphics.BOTTOM | mGraphics.HCENTER;
					int num2 = 0;
					// Respawn type 1 draws only hRespawn pixels of the frame, anchored at the top
					// and shifted down by yRep.
					if (inRespawn && typeRespawn == 1)
					{
						hPaint = hRespawn;
						anchor = mGraphics.TOP | mGraphics.HCENTER;
						num2 = yRep;
					}
					// Direction 2 passes transform 2 instead of 0.
					g.drawRegion(img.img, 0, mAction[num][f] * h, w, hPaint, (Direction == 2) ? 2 : 0, x + dx, y + dy + num2 + 1, anchor);
					paintName(g, colorName);
					paintElite(g);
					base.paintTopDataEff(g, x, y, 0);
				}
				// For fish types hFish is added to h after drawing. The check above resets h each
				// frame, so drawing uses the plain frame height, while the screen test, elite
				// offset and death limit see the taller value.
				if (CatalogyMonster.isMon_Fish(typeMove) && h != mImage.getImageHeight(img.img.image) / n_frame + hFish)
				{
					h = mImage.getImageHeight(img.img.image) / n_frame + hFish;
				}
			}
		}
	}

	public void updateAction()
	{
		f++;
		// f advances every tick. Action 3 returns to reAct once it runs past its last frame, and
		// other actions are left to paint's wraparound.
		if (f > mAction[Action].Length - 1 && Action == 3)
		{
			base.setAction(reAct, 118);
		}
		if (skillCurrent == null)
		{
			setNextSkill();
		}
		// Death motion is skipped for typeBoss 2.
		if (typeBoss != 2)
		{
			updateDie();
		}
	}

	public void setTypeATK(MainObject obj_Focus, MainSkill skill)
	{
		if (obj_focus == null)
		{
			return;
		}
		int num = obj_Focus.x - x;
		int num2 = obj_Focus.y - y;
		// typeAtk is chosen only while it is -1. Stationary types and skills flagged by
		// isSkill_MonWalk_DontMove get range (1). Otherwise melee (0) needs |dx| < 200 and |dy|
		// below 20, or below 200 for fliers. For example, a walker with its target 150 across and
		// 30 up gets range.
		if (typeAtk == -1)
		{
			if (CatalogyMonster.isMon_DontMove(typeMove) || CatalogyMonster.isMon_DontMove_Tree(typeMove))
			{
				typeAtk = 1;
			}
			else if (Effect_Skill.isSkill_MonWalk_DontMove(skill.typeEffSkill))
			{
				typeAtk = 1;
			}
			else
			{
				int num3 = 20;
				if (CatalogyMonster.isMon_Fly(typeMove))
				{
					num3 = 200;
				}
				if (CRes.abs(num) < 200 && CRes.abs(num2) < num3)
				{
					typeAtk = 0;
				}
				else
				{
					typeAtk = 1;
				}
			}
		}
	}

	public override void repspawn(int hpObj)
	{
		// Makes the monster visible again and sends it back to its anchor.
		base.repspawn(hpObj);
		isPaint = true;
		resetGetHit();
	}

	public override void resetGetHit()
	{
		base.resetGetHit();
		isFly = false;
		xStand = xAnchor;
		yStand = yAnchor;
		base.resetMove();
	}

	/// <summary>
	/// Runs only while isDie is set. On the first tick, non-tree types are launched with vx from
	/// CRes.random(3, 5), positive when Direction is 2, and with an upward vy. After that, vy grows
	/// by 1 per tick.
	/// </summary>
	private void updateDie()
	{
		if (!isDie)
		{
			return;
		}
		base.setAction(4, 13);
		if (!CatalogyMonster.isMon_DontMove_Tree(typeMove))
		{
			if (!isSetDir)
			{
				setEliteEff(-1, -1);
				if (Direction == 2)
				{
					vx = CRes.random(3, 5);
				}
				else
				{
					vx = -CRes.random(3, 5);
				}
				vy = -CRes.random(5, 10);
				isSetDir = true;
				isDieFly = true;
			}
			else
			{
				vy++;
				if (isDieFly)
				{
					// Hitting tile type 1 or 2 while falling bounces the monster at half speed, so
					// vy 8 becomes -4. Tile checks then pause for 500 ms so it can leave the tile.
					if (GameCanvas.loadmap.checkTile(x, y, 1) || GameCanvas.loadmap.checkTile(x, y, 2))
					{
						vy = -(vy / 2);
						isDieFly = false;
						timeDieFly = GameCanvas.timeNow + 500L;
					}
				}
				else if (GameCanvas.timeNow - timeDieFly > 0L)
				{
					isDieFly = true;
				}
			}
			// The bottom limit is maxHMap + h, or 256 + MotherCanvas.hh when maxHMap is 0. Past
			// it, the monster stops being painted.
			int num = (GameCanvas.loadmap.maxHMap != 0) ? (GameCanvas.loadmap.maxHMap + h) : (256 + MotherCanvas.hh);
			if (y > num)
			{
				vy = 0;
				isPaint = false;
				return;
			}
		}
	}

	public override void beginDie()
	{
		base.beginDie();
		// The current skill and every queued one play their effects at once with skillDefault.
		// Index 0 is read on each pass, because each pass removes that element.
		if (skillCurrent != null && skillCurrent.vecObjBeFire != null && skillDefault != null)
		{
			GameScreen.addEffectSkill(skillDefault, this, skillCurrent.vecObjBeFire);
		}
		int num = 0;
		while (num < vecSkillFires.size())
		{
			skillCurrent = (Start_Skill)vecSkillFires.elementAt(num);
			if (skillCurrent != null && skillCurrent.vecObjBeFire != null && skillDefault != null)
			{
				GameScreen.addEffectSkill(skillDefault, this, skillCurrent.vecObjBeFire);
			}
			vecSkillFires.removeElement(skillCurrent);
		}
		skillCurrent = null;
		// Clearing isSetDir lets updateDie launch the monster again on its next death.
		isSetDir = false;
	}

	private void updateElite()
	{
		if (isElite)
		{
			f_Elite += 1;
			// f_Elite counts up to 101 and then wraps to 0. paintElite shows frame f_Elite / 3 %
			// nFrame.
			if (f_Elite > 100)
			{
				f_Elite = 0;
			}
		}
	}

	public void paintElite(mGraphics g)
	{
		if (inTeleport)
		{
			return;
		}
		if (!isPaint)
		{
			return;
		}
		if (base.checkTangHinh_not_Me())
		{
			return;
		}
		if (inRespawn)
		{
			return;
		}
		if (isElite && fraEff_Elite != null)
		{
			// Four copies of the same frame form a 2x2 block, centred on x + dx and placed above
			// the middle of the body. Each copy has its own transform (0, 2, 1 or 3).
			int num = x + dx - fraEff_Elite.frameWidth;
			int num2 = y + dy - fraEff_Elite.frameHeight - h / 2 + 2;
			fraEff_Elite.drawFrameEffectSkill((int)(f_Elite / 3 % fraEff_Elite.nFrame), num, num2, 0, 0, g);
			fraEff_Elite.drawFrameEffectSkill((int)(f_Elite / 3 % fraEff_Elite.nFrame), num + fraEff_Elite.frameWidth, num2, 2, 0, g);
			fraEff_Elite.drawFrameEffectSkill((int)(f_Elite / 3 % fraEff_Elite.nFrame), num, num2 + fraEff_Elite.frameHeight, 1, 0, g);
			fraEff_Elite.drawFrameEffectSkill((int)(f_Elite / 3 % fraEff_Elite.nFrame), num + fraEff_Elite.frameWidth, num2 + fraEff_Elite.frameHeight, 3, 0, g);
		}
	}

	public void updateEliteMon()
	{
		// Applies below half health, so hp 40 of 100 gives 40, which qualifies. The icon loads on
		// the first qualifying tick and is then shown as a chat bubble on every 100th gameTick.
		if (isElite && idIconSkill >= 0 && !isDie && hp * 100 / maxHp < 50)
		{
			if (imgEliteSkill != null)
			{
				if (GameCanvas.gameTick % 100 == 0)
				{
					addChat(" ", imgEliteSkill, 0);
					return;
				}
			}
			else
			{
				imgEliteSkill = Skill_Info.getImage(4, (short)idIconSkill).img;
			}
		}
	}

	public void setEliteEff(sbyte typeElite, short idIconSkill)
	{
		// -1 clears all elite state. 2 sets the icon without turning isElite on. 0 and 1 pick a
		// frame set by width, using the smaller set under 50 px. Any other value only records the
		// icon id.
		f_Elite = (short)CRes.random(2);
		if (typeElite == -1)
		{
			chat = null;
			isElite = false;
			this.idIconSkill = -1;
			imgEliteSkill = null;
			fraEff_Elite = null;
			return;
		}
		if (typeElite != 2)
		{
			isElite = true;
		}
		this.idIconSkill = idIconSkill;
		int num = (int)typeElite;
		if (num != 0)
		{
			if (num != 1)
			{
				return;
			}
			if (w < 50)
			{
				fraEff_Elite = new FrameImage(178);
				return;
			}
			fraEff_Elite = new FrameImage(176);
			return;
		}
		else
		{
			if (w < 50)
			{
				fraEff_Elite = new FrameImage(179);
				return;
			}
			fraEff_Elite = new FrameImage(177);
			return;
		}
	}

	public override void setMonServerMove()
	{
		base.setMonServerMove();
	}

	public static bool isMonCayKhe(MainObject obj)
	{
		// True only for monster objects whose catalog id is 62.
		return obj.typeObject == 1 && (int)obj.idCatMonster == 62;
	}

	public const sbyte TYPE_ATK_MELEE = 0;

	public const sbyte TYPE_ATK_RANGE = 1;

	public const sbyte TYPE_ATK_SPEC_1 = 0;

	public const sbyte TYPE_ATK_SPEC_2 = 1;

	public bool isAddxLast;

	public bool isAtk;

	public MainImage img;

	private FrameImage fraWave;

	private bool isSetDir;

	private int setvx;

	private int xBlock;

	public bool isFly;

	private bool isDieFly;

	private long timeDieFly;

	public const sbyte TYPE_ELITE_SONTINH = 0;

	public const sbyte TYPE_ELITE_THUYTINH = 1;

	public const sbyte TYPE_ELITE_MONSTER = 2;

	public bool isElite;

	/// <summary>
	/// Loaded lazily by updateEliteMon.
	/// </summary>
	private mImage imgEliteSkill;

	private short idIconSkill;

	/// <summary>
	/// Elite animation counter, started by setEliteEff from CRes.random(2).
	/// </summary>
	private short f_Elite;

	public FrameImage fraEff_Elite;

	public static mHashtable HashImageMonster = new mHashtable();

	public mVector vecObjBeFire = new mVector("mainmonster vecObjBeFire");
}
