/// <summary>
/// A monster that shows a captcha image in its chat bubble, hovers beside the local player, and
/// flies to settled items in vecItemDrop to report each one to the server. When a skill reaches it,
/// it dashes at its target and then leaves toward the camera corner. When the player's
/// isHaveBuaDietMa flag is set, the bubble shows text only and the kill is deferred through
/// addAtkBua until the monster is close. Once isDie is set, update calls SetDie every frame;
/// reaching the exit point clears GameScreen.player.objCaptcha. The static timeShowBtn controls
/// when the pointer skill button is painted.
/// </summary>
public class MonsterCaptcha : MainMonster
{
	public mImage imgCaptcha;

	private int iStr;

	public string[] strSplit;

	public string[] strChat;

	public static long timeShowBtn;

	private bool addAtkBua;

	public mVector vecItemDrop = new mVector();

	/// <summary>
	/// Catalogue id that the constructor looks up, so name, move type, max HP and idCatMonster come
	/// from that entry and not from arguments.
	/// </summary>
	private short idCatCapChar = 21;

	public MonsterCaptcha(int ID, int x, int y, mImage imgCaptcha)
		: base(ID, x, y)
	{
		this.imgCaptcha = imgCaptcha;
		CatalogyMonster catalogyMonster = getCatalogyMonster(idCatCapChar);
		idCatMonster = (short)catalogyMonster.idCat;
		typeBoss = 2;
		typeMove = catalogyMonster.typeMove;
		name = catalogyMonster.name;
		isMoveToPoint = false;
		mAction = CatalogyMonster.get_mAcMon(typeMove);
		n_frame = CatalogyMonster.nFrame_Mon[typeMove];
		setDir(0);
		w = (h = -1);
		vMax = setSpeed();
		hp = (maxHp = catalogyMonster.maxHp);
		rangeMove = 10;
		isDie = false;
		inAir = false;
		inWater = false;
		inClimb = false;
		inFire = false;
		typeAtk = -1;
		// A null image adds no bubble here, and update will not add one later either, because it
		// also requires imgCaptcha.
		if (imgCaptcha != null)
		{
			if (GameScreen.player.isHaveBuaDietMa)
			{
				addChat(Lang.captchaChat, null, 5);
			}
			else
			{
				addChat(Lang.captchaChat, imgCaptcha, 5);
			}
		}
		removeAllvecItemDrop();
		// Keeps the pointer skill button hidden for 2000 ms after spawning. The field is static,
		// so a newer captcha monster moves the time for all of them.
		timeShowBtn = GameCanvas.timeNow + 2000;
	}

	public void updateImgCaptcha(mImage img)
	{
		// Saves the bubble's iStr before addChat replaces the bubble, then writes it back so the
		// new bubble continues from the same value. With a null img only the save happens.
		if (chat != null)
		{
			iStr = chat.iStr;
		}
		if (img != null)
		{
			removeAllvecItemDrop();
			imgCaptcha = img;
			if (GameScreen.player.isHaveBuaDietMa)
			{
				addChat(Lang.captchaChat, null, 3);
			}
			else
			{
				addChat(Lang.captchaChat, imgCaptcha, 3);
			}
			if (chat != null)
			{
				chat.setiStr(iStr);
			}
		}
	}

	public override void update()
	{
		if (GameCanvas.timeNow - timeShowBtn > 0)
		{
			PaintInfoGameScreen.isPaint_PointerSkill = true;
		}
		else
		{
			PaintInfoGameScreen.isPaint_PointerSkill = false;
		}
		// Rebuilds a bubble that has been cleared, reusing the iStr saved by updateImgCaptcha.
		if (chat == null && imgCaptcha != null)
		{
			if (GameScreen.player.isHaveBuaDietMa)
			{
				addChat(Lang.captchaChat, null, 3);
			}
			else
			{
				addChat(Lang.captchaChat, imgCaptcha, 3);
			}
			if (chat != null)
			{
				chat.setiStr(iStr);
			}
		}
		base.update();
		if (!isDie)
		{
			if (GameScreen.player != null)
			{
				obj_focus = GameScreen.player;
			}
			updDieBua();
			if (!inFire)
			{
				// With no drops, the anchor is 20 px to one side of the player, chosen by
				// Direction, at the player's head height. For example, player x 100 with Direction
				// 0 gives xAnchor 80. Within 30 px it drifts slowly around the anchor; farther
				// away it chases at one more than the player's speed.
				if (vecItemDrop.size() == 0)
				{
					setDir_ObjFocus(GameScreen.player, this);
					MonsterCaptcha monsterCaptcha = this;
					int num = GameScreen.player.x;
					int num2;
					if (Direction == 0)
					{
						num2 = -20;
					}
					else
					{
						num2 = 20;
					}
					monsterCaptcha.xAnchor = num + num2;
					yAnchor = GameScreen.player.y - GameScreen.player.h;
					if (CRes.abs(x - GameScreen.player.x) < 30)
					{
						vMax = 2;
						fly_in_Range(xAnchor, yAnchor, rangeMove);
					}
					else
					{
						fly_follow(GameScreen.player, 30, GameScreen.player.vMax + 1);
					}
				}
				else
				{
					vMax = 5;
					for (int i = 0; i < vecItemDrop.size(); i++)
					{
						Item_Drop item_Drop = (Item_Drop)vecItemDrop.elementAt(i);
						// Drops still in motion are skipped. Within 5 px horizontally of a
						// settled, unpicked drop, the monster stops and tosses the drop upward
						// toward itself. isPick stops the same ID from being sent twice.
						if (item_Drop.vx != 0 || item_Drop.vy != 0)
						{
							continue;
						}
						toX = item_Drop.x;
						toY = item_Drop.y;
						int num3 = toX - x;
						int num4 = toY - y;
						fly_toX_toY(num3, num4, vMax);
						setDir_ObjFocus(item_Drop, this);
						if (CRes.abs(num3) < 5 && !item_Drop.isPick)
						{
							setAction(2, 90);
							toX = x;
							toY = y;
							vx = 0;
							vy = 0;
							item_Drop.obj_focus = this;
							item_Drop.vy = -10;
							item_Drop.isPick = true;
							GlobalService.gI().send_Captcha((sbyte)item_Drop.ID);
						}
					}
				}
			}
			else
			{
				update_atk();
			}
		}
		else
		{
			obj_focus = null;
			SetDie();
		}
		for (int j = 0; j < vecItemDrop.size(); j++)
		{
			Item_Drop item_Drop2 = (Item_Drop)vecItemDrop.elementAt(j);
			if (item_Drop2.isRemove)
			{
				// Decrementing j keeps the element that shifts into slot j from being skipped
				// after a removal.
				vecItemDrop.removeElement(item_Drop2);
				j--;
			}
			else
			{
				item_Drop2.update();
				// After death, settled drops are marked picked so they are not collected.
				if (isDie && item_Drop2.vx == 0 && item_Drop2.vy == 0)
				{
					item_Drop2.isPick = true;
				}
			}
		}
	}

	public override void paint(mGraphics g)
	{
		if (chat != null && chat.strChat != null)
		{
			chat.paint(g);
		}
		base.paint(g);
		for (int i = 0; i < vecItemDrop.size(); i++)
		{
			Item_Drop item_Drop = (Item_Drop)vecItemDrop.elementAt(i);
			item_Drop.paint(g);
		}
	}

	public override void setDataBeginSkill(MainSkill skill, mVector vec)
	{
		beginFire();
	}

	public override void beginFire()
	{
		// Acts only while a skill with targets is pending, and nulls skillCurrent so each skill
		// starts one strike. obj_focus is read without a check; update sets it to the player on
		// every living frame.
		if (skillCurrent != null && skillCurrent.skill != null && skillCurrent.vecObjBeFire != null)
		{
			setAction(2, 91);
			vecObjBeFire = skillCurrent.vecObjBeFire;
			typeAtk = 0;
			skillCurrent = null;
			inFire = true;
			isAtk = true;
			xLast = obj_focus.x + CRes.random_Am(10, 20);
			yLast = obj_focus.y + CRes.random_Am(10, 20);
			Player.vecCaptchaRight.removeAllElements();
			if (!GameScreen.player.isHaveBuaDietMa)
			{
				addChat(Lang.captchaChat_fire, null, 0);
			}
		}
	}

	private void update_atk()
	{
		atk_melee();
	}

	private void atk_melee()
	{
		// Dashes at obj_focus and strikes once within 30 px on both axes. If obj_focus is null,
		// both distances stay 0, so the strike fires at once. With the flag set, the strike also
		// sets isDie, which sends the next update into SetDie.
		if (isAtk)
		{
			if (Action != 2)
			{
				setAction(2, 92);
			}
			int num = 0;
			int num2 = 0;
			if (obj_focus != null)
			{
				num = obj_focus.x - x;
				num2 = obj_focus.y - y;
				setXY_with_dxdyNew(obj_focus.x, obj_focus.y, obj_focus.w, obj_focus.h, 50, 50, obj_focus.vMax + 3, 5, false);
			}
			if (CRes.abs(num) < 30 && CRes.abs(num2) < 30)
			{
				skillDefault.typeEffSkill = 48;
				GameScreen.addEffectSkill(skillDefault, this, vecObjBeFire);
				isAtk = false;
				if (GameScreen.player.isHaveBuaDietMa)
				{
					isDie = true;
				}
			}
		}
		else
		{
			setAction(1, 93);
			resetIsAtk();
		}
	}

	/// <summary>
	/// Hides the button and clears drops even when obj is null. Otherwise it queues a type-48
	/// strike on obj whose HP display goes from hp to hp minus hpLost; for example, hp 500 and
	/// hpLost 120 gives setHP(120, 380).
	/// </summary>
	public void setAtkMobCaptcha(Player obj, int hpLost)
	{
		PaintInfoGameScreen.isPaint_PointerSkill = false;
		vecItemDrop.removeAllElements();
		if (obj == null)
		{
			return;
		}
		mVector mVector2 = new mVector();
		sbyte b = obj.typeObject;
		int iD = obj.ID;
		Object_Effect_Skill object_Effect_Skill = new Object_Effect_Skill(iD, b);
		obj.setShowHp();
		object_Effect_Skill.setHP(hpLost, obj.hp - hpLost);
		mVector2.addElement(object_Effect_Skill);
		MainSkill mainSkill = new MainSkill(0);
		mainSkill.typeEffSkill = 48;
		addSkillFire(mainSkill, mVector2);
	}

	/// <summary>
	/// Same as setAtkMobCaptcha, but the target entry carries no HP change.
	/// </summary>
	public void setAtkRemoveMobCaptcha(Player obj)
	{
		PaintInfoGameScreen.isPaint_PointerSkill = false;
		vecItemDrop.removeAllElements();
		if (obj == null)
		{
			return;
		}
		mVector mVector2 = new mVector();
		sbyte b = obj.typeObject;
		int iD = obj.ID;
		Object_Effect_Skill o = new Object_Effect_Skill(iD, b);
		mVector2.addElement(o);
		MainSkill mainSkill = new MainSkill(0);
		mainSkill.typeEffSkill = 48;
		addSkillFire(mainSkill, mVector2);
	}

	public void removeAllvecItemDrop()
	{
		vecItemDrop.removeAllElements();
		Player.vecCaptchaRight.removeAllElements();
	}

	/// <summary>
	/// Runs every frame after death and flies toward 10 px inside the camera's top-left corner.
	/// Nulling imgCaptcha makes the end text and the drop clearing happen only on the first call.
	/// On arrival, the button is shown and the player drops its objCaptcha reference.
	/// </summary>
	public void SetDie()
	{
		vMax = 7;
		toX = MainScreen.cameraMain.xCam + 10;
		toY = MainScreen.cameraMain.yCam + 10;
		int num = toX - x;
		int num2 = toY - y;
		if (imgCaptcha != null)
		{
			imgCaptcha = null;
			string strChat = Lang.captchaChat_endBua[0];
			if (!GameScreen.player.isHaveBuaDietMa)
			{
				strChat = Lang.captchaChat_end;
			}
			addChat(strChat, null, 0);
			removeAllvecItemDrop();
		}
		if (num == 0 && num2 == 0)
		{
			PaintInfoGameScreen.isPaint_PointerSkill = true;
			GameScreen.player.objCaptcha = null;
		}
		else
		{
			fly_toX_toY(num, num2, vMax);
		}
		if (x > toX)
		{
			Direction = 2;
		}
		else if (x < toX)
		{
			Direction = 0;
		}
	}

	public void SetDieBua()
	{
		// With the flag set, death is deferred to updDieBua; without it, the monster dies on the
		// next update.
		if (GameScreen.player.isHaveBuaDietMa)
		{
			addAtkBua = true;
		}
		else
		{
			isDie = true;
		}
	}

	public void updDieBua()
	{
		// Within 70 px of obj_focus, plays effect 209 at the player and starts a zero-damage
		// strike through the player's objCaptcha. Clearing addAtkBua makes this happen once.
		if (GameScreen.player.isHaveBuaDietMa && addAtkBua && CRes.distance(x, y, obj_focus.x, obj_focus.y) < 70)
		{
			GameScreen.addEffectEnd(209, GameScreen.player.x, GameScreen.player.y - 25, 0, 0);
			GameScreen.player.objCaptcha.setAtkMobCaptcha(GameScreen.player, 0);
			addAtkBua = false;
		}
	}
}
