/// <summary>
/// A flying monster whose constructor copies catalogue and server values, spawning dead when hp is
/// at or below zero. While alive, update follows queued vecMove points, idles near its anchor or
/// stand point, or runs an attack. beginFire consumes a pending skillCurrent and sets inFire, and
/// update_atk then picks the melee or ranged routine by typeAtk. Each routine fires the skill
/// effect at a set frame and hands control back through resetIsAtk.
/// </summary>
public class MonsterFly : MainMonster
{
	public MonsterFly(short idCat, int ID, sbyte typeBoss, sbyte typeMove, string name, int x, int y, int maxhp, int hp, short rangeMove, short lv, sbyte typePk)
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
			updateMonFly();
		}
	}

	private void updateMonFly()
	{
		if (obj_focus != null)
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
				updateStand_whileFly(rangeMove);
				if (!isDontMove && !isMonAutoMove)
				{
					// Without isFly, a monster more than 30 px from its anchor on either axis is
					// pulled back; for example, x 150 with xAnchor 100 is pulled. Closer than
					// that, it wanders within rangeMove. With isFly, it first returns to yStand
					// and then wanders within 10 px of the stand point.
					if (!isFly)
					{
						if (CRes.abs(x - xAnchor) > 30 || CRes.abs(y - yAnchor) > 30)
						{
							setXY_with_dxdy(xAnchor, yAnchor, 3, 100, 100, 5);
							toX = xAnchor;
							toY = yAnchor;
						}
						else
						{
							fly_in_Range(xAnchor, yAnchor, rangeMove);
						}
					}
					else if (y != yStand)
					{
						setXY_with_dxdy(xStand, yStand, 3, 100, 15, 7);
					}
					else
					{
						fly_in_Range(xStand, yStand, 10);
					}
				}
			}
			setActionPlayer();
		}
		else
		{
			update_atk();
		}
	}

	public override void setDataBeginSkill(MainSkill skill, mVector vec)
	{
		beginFire();
	}

	public override void beginFire()
	{
		if (skillCurrent != null && skillCurrent.skill != null && skillCurrent.vecObjBeFire != null)
		{
			vecObjBeFire = skillCurrent.vecObjBeFire;
			setTypeATK(skillCurrent.objBefire, skillCurrent.skill);
			skillCurrent = null;
			inFire = true;
			isAtk = true;
			// Start point that the melee return phase flies back to.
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
		// The strike begins once the monster is within 10 px on both axes of obj_focus, or once
		// setXY_with_dxdyNew returns false. Action 2 then restarts at frame 0, and the effect
		// fires from frame 1 on.
		if (isAtk)
		{
			vx = 0;
			vy = 0;
			int num = 0;
			int num2 = 0;
			if (obj_focus != null)
			{
				num = obj_focus.x - x;
				num2 = obj_focus.y - y;
			}
			if (!isAddxLast)
			{
				// Records the start point once per strike; isAddxLast stays set until the effect
				// fires.
				isAddxLast = true;
				xLast = x;
				yLast = y;
			}
			if (Action != 2)
			{
				if (obj_focus != null && ((CRes.abs(num) < 10 && CRes.abs(num2) < 10) || !setXY_with_dxdyNew(obj_focus.x, obj_focus.y, obj_focus.w, obj_focus.h, 100, 100, obj_focus.vMax + 2, 5, false)))
				{
					vx = 0;
					vy = 0;
					setAction(2, 94);
					f = 0;
				}
			}
			else if (f >= 1)
			{
				GameScreen.addEffectSkill(skillDefault, this, vecObjBeFire);
				isAtk = false;
				isAddxLast = false;
			}
		}
		else
		{
			// After the last frame, it flies back to xLast/yLast, snaps there once within 10 px,
			// and goes idle.
			if (f >= mAction[Action].Length - 1)
			{
				setAction(1, 95);
				isAddxLast = true;
			}
			int num3 = xLast - x;
			int num4 = yLast - y;
			if (isAddxLast && ((CRes.abs(num3) < 10 && CRes.abs(num4) < 10) || !setXY_with_dxdyNew(xLast, yLast, 1, 1, 100, 100, vMax, 8, false)))
			{
				x = xLast;
				y = yLast;
				isAddxLast = false;
				setAction(0, 96);
				resetIsAtk();
			}
		}
	}

	/// <summary>
	/// Ranged attacks stay still, fire when frame 1 has passed, and go idle after the last frame.
	/// The return point here is the anchor, not the current position.
	/// </summary>
	private void atk_range()
	{
		if (isAtk)
		{
			vx = 0;
			vy = 0;
			if (Action != 2)
			{
				setAction(2, 97);
				xLast = xAnchor;
				yLast = yAnchor;
			}
			if (f > 1)
			{
				GameScreen.addEffectSkill(skillDefault, this, vecObjBeFire);
				isAtk = false;
			}
		}
		else if (f >= mAction[Action].Length - 1)
		{
			setAction(0, 98);
			resetIsAtk();
		}
	}
}
