/// <summary>
/// Represents another character on the map, driven by queued skills rather than local input. update
/// moves the object, then takes the oldest queued Start_Skill from vecSkillFires when none is
/// current, runs it each frame and drops it once it reports isRemove. Touch and fire input either
/// starts a PK attack through the local player or opens interaction via Giaotiep.
/// </summary>
public class Other_Players : MainObject
{
	public Other_Players(int ID, string name, sbyte idClass, sbyte gender, int x, int y) : base(ID, 0, name, idClass, gender, x, y, 10, 16)
	{
		this.vMax = this.setSpeed();
		this.setDir(0);
		this.vx = 0;
		this.vy = 0;
		this.inAir = false;
		this.inWater = false;
		this.inClimb = false;
		this.inFire = false;
		this.me = false;
		this.setAction(0, 104);
		this.vecMove.removeAllElements();
		this.maxHp = (this.hp = 10);
		this.xAnchor = x;
		this.setPart(0, 4, 5, 6, 3, 1);
		this.yLech = 10;
		this.colorName = 0;
		this.setFriend();
	}

	public override void update()
	{
		base.update();
		this.move_toX_toY(false, false);
		this.updateActionPerson();
		if (!this.isDie)
		{
			// A new skill is taken only after the current one is cleared, so queued skills run one
			// at a time in arrival order.
			if (this.skillCurrent == null)
			{
				this.setNextSkill();
			}
			if (this.skillCurrent != null)
			{
				if (this.skillCurrent.isRemove)
				{
					this.skillCurrent = null;
				}
				else
				{
					this.skillCurrent.beginSkill();
				}
			}
		}
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		this.paintPlayer(g, this.colorName);
	}

	public override void setTouchPoint()
	{
		if (GameScreen.player.setFightPk(this))
		{
			GameCanvas.isPointerSelect[0] = false;
			GameScreen.player.beginPlayerFirePoint();
		}
		else
		{
			this.Giaotiep();
			GameCanvas.isPointerSelect[0] = false;
		}
	}

	public override void addSkillFire(MainSkill skill, mVector vecObjsBeFire)
	{
		// A pending move is cut short: the object snaps to the last queued point and stops so the
		// skill starts from there.
		if (this.vecMove.size() > 0)
		{
			this.movePoint = (MovePoint)this.vecMove.lastElement();
			this.x = this.movePoint.toX;
			this.y = this.movePoint.toY;
			if (!this.inAir && !this.inClimb)
			{
				this.setAction(0, 45);
			}
			this.vx = 0;
			this.vy = 0;
			this.isMoveToPoint = false;
			this.isRemoveVecMove = true;
			this.isNot_Check_Collides = false;
			this.vecMove.removeAllElements();
		}
		if (this.skillCurrent != null)
		{
			this.skillCurrent.beginSkill();
		}
		this.vecSkillFires.addElement(new Start_Skill(this, vecObjsBeFire, skill));
	}

	public override void setFireObject(int value)
	{
		if (GameScreen.player.setFightPk(this))
		{
			GameScreen.player.beginPlayerFire(value);
		}
		else if (value == 10)
		{
			this.Giaotiep();
		}
		else
		{
			GameScreen.player.nextFocus();
		}
	}

	public override void Giaotiep()
	{
		// Interaction is refused when disabled or on the two map kinds checked here; typeObject 2
		// gets NPC dialogue, others player dialogue.
		if (!this.isGiaoTiep || GameCanvas.loadmap.mapThachDau())
		{
			return;
		}
		if (GameCanvas.loadmap.mapPhuBang())
		{
			return;
		}
		base.Giaotiep();
		if (this.typeObject == 2)
		{
			this.GiaotiepNPC();
		}
		else
		{
			this.GiaotiepOtherPlayer();
		}
	}

	public override void setDataBeginSkill(MainSkill skill, mVector vec)
	{
		this.plashNow = new Plash(skill, this, vec);
		this.resetAction();
		this.setAction(2, 105);
		this.inFire = true;
	}

	public void setNextSkill()
	{
		// Removes the head of the queue after taking it, so each skill is started once.
		if (this.vecSkillFires.size() > 0)
		{
			this.skillCurrent = (Start_Skill)this.vecSkillFires.elementAt(0);
			this.resetAction();
			this.vecSkillFires.removeElementAt(0);
		}
	}
}
