/// <summary>
/// A ground monster that covers walking, stationary, tree and fish kinds chosen by typeMove, with
/// the same constructor pattern as the flying monster plus a random interval for turning around.
/// While alive, update either follows queued vecMove points or applies the idle rule for its kind.
/// In-water state is updated every living frame, including during attacks. Attacks follow the
/// flying monster's flow, but melee closes in along x only at the monster's own y, and the effect
/// fires at frame 3.
/// </summary>
public class MonsterWalk : MainMonster
{
	private int tickChangeDir;

	public MonsterWalk(short idCat, int ID, sbyte typeBoss, sbyte typeMove, string name, int x, int y, int maxhp, int hp, short rangeMove, short lv, sbyte typePk)
		: base(ID, x, y)
	{
		idCatMonster = idCat;
		this.typeBoss = typeBoss;
		this.typeMove = typeMove;
		this.name = name;
		Lv = lv;
		isMoveToPoint = false;
		mAction = CatalogyMonster.get_mAcMon(this.typeMove);
		n_frame = CatalogyMonster.nFrame_Mon[this.typeMove];
		// Fish get hFish 15; isPaintAfterTile ends up false for every kind.
		if (CatalogyMonster.isMon_Fish(typeMove))
		{
			isPaintAfterTile = false;
			hFish = 15;
		}
		else
		{
			isPaintAfterTile = false;
		}
		setDir(0);
		w = (h = -1);
		vMax = setSpeed();
		maxHp = maxhp;
		this.hp = hp;
		this.rangeMove = rangeMove;
		if (hp > 0)
		{
			isDie = false;
		}
		else
		{
			isDie = true;
		}
		inAir = false;
		inWater = false;
		inClimb = false;
		inFire = false;
		typeAtk = -1;
		// Gap in game ticks between idle turns for stationary kinds; the tick counter must be a
		// multiple of it.
		tickChangeDir = CRes.random(50, 150);
		typePK = typePk;
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
	}

	public override void update()
	{
		base.update();
		if (!isDie)
		{
			updateMonWalk();
		}
	}

	private void updateMonWalk()
	{
		if (!CatalogyMonster.isMon_DontMove_Tree(typeMove) && obj_focus != null)
		{
			setDir_ObjFocus(obj_focus, this);
		}
		if (!inFire)
		{
			if (vecMove.size() > 0)
			{
				move_toX_toY(false, false);
			}
			else
			{
				// On the game screen, a monster more than 50 px from its anchor is snapped back
				// onto it.
				if (GameCanvas.currentScreen == GameCanvas.game && CRes.distance(x, y, xAnchor, yAnchor) > 50)
				{
					x = xAnchor;
					y = yAnchor;
				}
				if (!isDontMove)
				{
					if (!isMonAutoMove)
					{
						if (CatalogyMonster.isMon_Walk(typeMove))
						{
							moveX_in_Range(xAnchor, rangeMove);
							set_Collides_Left_Right(x, y, w, h);
						}
						else if (CatalogyMonster.isMon_DontMove(typeMove))
						{
							// Stationary kinds walk back when 10 px or more off the anchor,
							// passing vMax as the range, and stop within 2 px. With no focus and
							// no isCC, they flip direction whenever gameTick is divisible by
							// tickChangeDir; with 100, ticks 100, 200 and so on turn it.
							if (CRes.abs(x - xAnchor) >= 10)
							{
								moveX_in_Range(xAnchor, vMax);
							}
							else if (CRes.abs(x - xAnchor) <= 2)
							{
								vx = 0;
							}
							if (obj_focus == null && !isCC() && GameCanvas.gameTick % tickChangeDir == 0)
							{
								setDir((Direction != 2) ? 2 : 0);
							}
						}
						else if (CatalogyMonster.isMon_DontMove_Tree(typeMove))
						{
							// Trees are pinned to their anchor x.
							x = xAnchor;
						}
						else if (CatalogyMonster.isMon_Fish(typeMove))
						{
							moveX_in_Range(xAnchor, rangeMove);
							set_Collides_Left_Right(x, y, w, h);
						}
					}
					setActionPlayer();
					// Action 6 is a fall, so falling physics run for it.
					if (Action == 6)
					{
						updatePlayerFall();
					}
				}
			}
		}
		else
		{
			update_atk();
		}
		updateInWater();
	}

	public override void setDataBeginSkill(MainSkill skill, mVector vec)
	{
		beginFire();
	}

	public override void beginFire()
	{
		if (skillCurrent != null && skillCurrent.skill != null && skillCurrent.vecObjBeFire != null)
		{
			// Resetting f here makes the attack frame counts start from zero.
			f = 0;
			vecObjBeFire = skillCurrent.vecObjBeFire;
			setTypeATK(skillCurrent.objBefire, skillCurrent.skill);
			skillCurrent = null;
			inFire = true;
			isAtk = true;
			xLast = x;
			yLast = y;
		}
	}

	private void update_atk()
	{
		if (typeAtk == 0)
		{
			atk_melee();
		}
		else if (typeAtk == 1)
		{
			atk_range();
		}
	}

	private void atk_melee()
	{
		if (isAtk)
		{
			vx = 0;
			vy = 0;
			int num = 0;
			if (obj_focus != null)
			{
				num = obj_focus.x - x;
			}
			if (!isAddxLast)
			{
				isAddxLast = true;
				xLast = x;
				yLast = y;
			}
			if (Action != 2)
			{
				// The last argument true, together with targeting the monster's own y, keeps the
				// approach horizontal; only x distance under 10 px starts the strike.
				if (obj_focus != null && (CRes.abs(num) < 10 || !setXY_with_dxdyNew(obj_focus.x, y, obj_focus.w, obj_focus.h, 100, 100, obj_focus.vMax + 2, 5, true)))
				{
					vx = 0;
					vy = 0;
					setAction(2, 99);
					f = 0;
				}
			}
			else if (f >= 3)
			{
				GameScreen.addEffectSkill(skillDefault, this, vecObjBeFire);
				isAtk = false;
				isAddxLast = false;
			}
		}
		else
		{
			if (f >= mAction[Action].Length - 1)
			{
				setAction(1, 100);
				isAddxLast = true;
			}
			int num2 = xLast - x;
			// The return phase also checks x distance only before snapping back to xLast/yLast.
			if (isAddxLast && (CRes.abs(num2) < 10 || !setXY_with_dxdyNew(xLast, yLast, 1, 1, 100, 100, vMax, 8, true)))
			{
				x = xLast;
				y = yLast;
				isAddxLast = false;
				setAction(0, 101);
				resetIsAtk();
			}
		}
	}

	/// <summary>
	/// Ranged attacks stand still, remember the current position, fire when frame 1 has passed, and
	/// go idle after the last frame.
	/// </summary>
	private void atk_range()
	{
		if (isAtk)
		{
			vx = 0;
			vy = 0;
			if (Action != 2)
			{
				setAction(2, 102);
				xLast = x;
				yLast = y;
			}
			if (f > 1)
			{
				GameScreen.addEffectSkill(skillDefault, this, vecObjBeFire);
				isAtk = false;
			}
		}
		else if (f >= mAction[Action].Length - 1)
		{
			setAction(0, 103);
			resetIsAtk();
		}
	}
}
