/*
 * Holds the data of one skill level and the static skill catalogues that the skill tab reads and
 * paints. Server streams fill vec_Active_Skill and vec_Passive_Skill through the read methods,
 * which replace any entry with the same idTemplate. getListSkill then builds per-class paint lists
 * from the level-1 entries, swaps in the player's own learned objects, sets learnability and
 * sorts. Left and right sub skills hang off a main skill through skill_Follow, and several getters
 * fall back to that main in Player.vecSkill_Active. Tooltips compare a learned level with the next
 * catalogue level and ask GlobalService for any template that is still missing.
 */
using System;
public class Skill_Info : MainItem {
	public const sbyte SKILL_TYPE_NULL = 0, SKILL_TYPE_ATTACK = 1, SKILL_TYPE_BUFF = 2, SKILL_TYPE_PASSIVE = 3, SKILL_TYPE_AURA = 4, SKILL_TYPE_SUB_LEFT = 5, SKILL_TYPE_SUB_RIGHT = 6;
	public const sbyte BUFF_ALL = 0, BUFF_ME = 1, BUFF_ME_FRIEND = 2, BUFF_ENEMY = 3;
	public const sbyte TYPE_SPECSKILL_POS = 0, TYPE_SPECSKILL_BOMB = 1, TYPE_SPECSKILL_XUNGQUANH = 2;

	/// <summary>
	/// Skills still waiting for full template data; CheckAddDataTemplate copies the data in and
	/// drops each entry once its catalogue match is fully loaded.
	/// </summary>
	public static mVector vecSkillDonotData = new mVector("Skill_Info.vecSkillDonotData");
	/// <summary>
	/// Catalogue of every active, buff and sub skill level read from the server, one Skill_Info per
	/// idTemplate.
	/// </summary>
	public static mVector vec_Active_Skill = new mVector("vec_Active_Skill");
	/// <summary>
	/// Catalogue of passive and aura skill levels, filled by LoadDataSkill_Passive.
	/// </summary>
	public static mVector vec_Passive_Skill = new mVector("vec_Passive_Skill");
	//chi dung cho tabskill
	public static mVector vecPaint_Active_Sk = new mVector("vecPaint_Active_Sk");
	/// <summary>
	/// Left sub skills whose skill_Follow matches a main skill in vecPaint_Active_Sk.
	/// </summary>
	public static mVector vecPaint_Active_Sk_Left = new mVector("vecPaint_Active_Sk_Left");
	public static mVector vecPaint_Active_Sk_Right = new mVector("vecPaint_Active_Sk_Right");
	public static mVector vecPaint_Passive_Sk = new mVector("vecPaint_Passive_Sk");
	//dung cho skill movestyle or mineskill
	public static short[][] listSkill_parent = new short[][]{
		new short[] {101, 201, 301, 401, 101},//foreach class skill type 0
		new short[] {101, 104, 107, 110, 113},//melee type 0
		new short[] {201, 204, 207, 210, 213},//arrow type 0
		new short[] {301, 304, 307, 310, 313},//sword type 0
		new short[] {401, 404, 407, 410, 413},//mace type 0
	};
	/// <summary>
	/// Rows are indexed by class 1 to 4 like listSkill_parent. Main skill k of a class
	/// (listSkill_parent[c][k], k from 0 to 4) sits just before its two subs at indices 2k and 2k+1
	/// of this row. For example, main 104 of row 1 is followed by subs 105 and 106.
	/// </summary>
	public static short[][] listSkill_parent_subSkill = new short[][]{
		new short[] {102, 103, 105, 106, 108, 109, 111, 112, 114, 115},//foreach class subskill
		new short[] {102, 103, 105, 106, 108, 109, 111, 112, 114, 115},//melee subskill
		new short[] {202, 203, 205, 206, 208, 209, 211, 212, 214, 215},//arrow subskill
		new short[] {302, 303, 305, 306, 308, 309, 311, 312, 314, 315},//sword subskill
		new short[] {402, 403, 405, 406, 408, 409, 411, 412, 414, 415},//mace subskill
	};
	/// <summary>
	/// Same row layout as listSkill_parent: row 0 holds the first entry of each class, rows 1 to 4
	/// step by 25 per skill.
	/// </summary>
	public static short[][] listSkill_template = new short[][]{
		new short[] {1000, 2000, 3000, 4000, 1000},
		new short[] {1000, 1025, 1050, 1075, 1100},//melee template
		new short[] {2000, 2025, 2050, 2075, 2100},//arrow template
		new short[] {3000, 3025, 3050, 3075, 3100},//sword template
		new short[] {4000, 4025, 4050, 4075, 4100}//mace template
	};
	/// <summary>
	/// Number of targets; a value above 1 shows a target row in the tooltip and, for buffs, selects
	/// BUFF_ME_FRIEND.
	/// </summary>
	public sbyte nTarget;
	public sbyte typeSkill;
	/// <summary>
	/// One of the BUFF_* constants, computed by setTypeBuff in setData and overwritten from the
	/// parent main by isSkillBuff_SUB.
	/// </summary>
	public sbyte typeBuff;
	public sbyte damage_Type;
	/// <summary>
	/// Groups every level of one skill; the next level is looked up by this id plus lv_upGradeItem
	/// + 1.
	/// </summary>
	public short id_Skill_Parent;
	public short manaCost;	
	/// <summary>
	/// Stored in tenths of a second, so 25 is shown as "2,5s" and 30 as "3s".
	/// </summary>
	public short skill_Cooldown;
	public short range;
	public short typeEffSkill;
	public short range_Dame;
	/// <summary>
	/// For a sub skill, the id_Skill_Parent of the main skill it belongs to.
	/// </summary>
	public short skill_Follow;
	
	public bool isLearned = false;
	/// <summary>
	/// Set by set_IsCanLearn; it drives the dimming overlay in paint and the learn command in
	/// getActionInven.
	/// </summary>
	public bool isCanLearn = false;
	public bool isCanAuto = false;
	
	public sbyte maxLv = 10;
	/// <summary>
	/// MainInfoItem entries holding attribute id and value.
	/// </summary>
	public mVector vecAtt = new mVector("vecAtt");
	/// <summary>
	/// MainInfoEff entries holding effect id, rate and time.
	/// </summary>
	public mVector vecEff = new mVector("vecEff");
	/// <summary>
	/// Builds a bare entry from a no-data record. setData is not called, so name, icon, typeSkill
	/// and lv_upGradeItem stay at their defaults and typeBuff stays BUFF_ALL.
	/// </summary>
	public Skill_Info(short idTemplate, short id_Skill_Parent, sbyte classUse, short typeEffSkill, short manaCost, short skill_Cooldown, short range, sbyte nTarget) {
		this.idTemplate = idTemplate;
		this.id_Skill_Parent = id_Skill_Parent;
		this.idClass = classUse;
		this.typeEffSkill = typeEffSkill;
		this.manaCost = manaCost;
		this.skill_Cooldown = skill_Cooldown;
		this.range = range;
		this.nTarget = nTarget;
		this.isLearned = false;
		this.isCanLearn = false;
	}
	public Skill_Info(short idTemplate, short id_Skill_Parent, string name, string description, short icon, sbyte type, short level_Require, sbyte classUse, short typeEffSkill,
				short skill_Level, short manaCost, short skill_Cooldown, short range, sbyte damage_Type, sbyte nTarget, short range_Dame,short skill_Follow) {
		this.idTemplate = idTemplate;
		this.id_Skill_Parent = id_Skill_Parent;
		// lv_upGradeItem and id_Skill_Parent must be set before setData, because setData uses the
		// level for namepaint and the parent id for setTypeBuff.
		this.lv_upGradeItem = skill_Level;
		this.skill_Follow = skill_Follow;
		setData(name, description, icon, type, level_Require, classUse, typeEffSkill, manaCost, skill_Cooldown, range, damage_Type, nTarget, range_Dame);
	}
	/// <summary>
	/// Copies display and combat values into this entry and resets the learned and can-learn flags.
	/// CheckAddDataTemplate also calls it to fill a placeholder, so it always recomputes the name
	/// suffix and buff type from this object's own level and parent id.
	/// </summary>
	public void setData(string name, string description, short icon, sbyte type, short level_Require, sbyte classUse, short typeEffSkill,
				short manaCost, short skill_Cooldown, short range, sbyte damage_Type, sbyte nTarget, short range_Dame) {

		this.name = name;
		this.description = description;
		this.idIcon = icon;
		this.typeSkill = type;
		this.lv_require = level_Require;
		this.idClass = classUse;
		this.typeEffSkill = typeEffSkill;
		this.manaCost = manaCost;
		this.skill_Cooldown = skill_Cooldown;
		this.range = range;
		this.damage_Type = damage_Type;
		this.nTarget = nTarget;
		this.range_Dame = range_Dame;
		this.isLearned = false;
		this.isCanLearn = false;
		// A positive level gets a suffix, so name "X" at level 3 becomes "X +3"; level 0 leaves
		// the plain name.
		this.namepaint = name + (lv_upGradeItem > 0 ? " +" + lv_upGradeItem : string.Empty);
		typeBuff = setTypeBuff(typeSkill, id_Skill_Parent, nTarget);
	}
	/// <summary>
	/// Only buff skills get a specific target group, and it is decided by which class's index-3
	/// main skill is the parent. For example, a buff with parent 110 and nTarget 3 gives
	/// BUFF_ME_FRIEND, with parent 310 it gives BUFF_ENEMY, and any other parent or non-buff gives
	/// BUFF_ALL.
	/// </summary>
	private sbyte setTypeBuff(sbyte typeSkill, short id_Skill_Parent, sbyte nTarget) {
		if(typeSkill == SKILL_TYPE_BUFF) {
			if(id_Skill_Parent == listSkill_parent[1][3]) {//skill melee
				return nTarget>1 ? BUFF_ME_FRIEND : BUFF_ME;
			} else if(id_Skill_Parent == listSkill_parent[2][3]) {//skill arrow
				return nTarget>1 ? BUFF_ME_FRIEND : BUFF_ME;
			} else if(id_Skill_Parent == listSkill_parent[3][3]) {//skill sword
				return BUFF_ENEMY;
			} else if(id_Skill_Parent == listSkill_parent[4][3]) {//skill mace
				return BUFF_ENEMY;
			}
		}
		return BUFF_ALL;
	}
	/// <summary>
	/// Unlike setData, this shows the " +level" suffix only while the skill is learned, so a reset
	/// through getListSkill shows the plain name.
	/// </summary>
	public void set_isLearned(bool isLearned) {
		this.isLearned = isLearned;
		this.namepaint = name + (isLearned ? " +" + lv_upGradeItem : string.Empty);
	}
	//get image canh left or right
	public static MainImage getImage(sbyte typeSkill, short icon) {
		MainImage imgFinal = null;
		try {
			// Types other than aura and the two sub types pass this new empty table to
			// getImageAll.
			mHashtable hashImg = new mHashtable();
			if(typeSkill == Skill_Info.SKILL_TYPE_AURA) {
				hashImg = ObjectData.hashImageSkill_Active;
			} else if(typeSkill == Skill_Info.SKILL_TYPE_SUB_LEFT) {
				hashImg = ObjectData.hashImageSkill_Active_Focus;
			} else if(typeSkill == Skill_Info.SKILL_TYPE_SUB_RIGHT) {
				hashImg = ObjectData.hashImageSkill_Passive;
			}
			imgFinal = ObjectData.getImageAll(typeSkill, icon, hashImg);
		} catch(Exception e) {
			mSystem.printlnErr(e.StackTrace);
		}
		return imgFinal;
	}
	#region read data
	
	/// <summary>
	/// Wire format: parent id (short), class (byte), count (byte), then per level template id,
	/// mana, cooldown and range (shorts) and nTarget (byte). A negative count skips the loop. If an
	/// exception occurs, the entries added so far stay in vec.
	/// </summary>
	public static void readSkillInfo_nodata(DataInputStream iss, mVector vec) {
		Skill_Info item = null;
		try {
			short id_Skill_Parent = iss.readShort();
			sbyte idClass = iss.readByte();
			sbyte size = iss.readByte();
			for(int i = 0; i < size; i++) {
				short idTemplate = iss.readShort();
				mSystem.println(i+"--skill no data idTemplate:"+idTemplate);
				short manaCost = iss.readShort();
				short skill_Cooldown = iss.readShort();
				short range = iss.readShort();
				sbyte nTarget = iss.readByte();
				
				// The effect type comes from the parent id and class through setTypeEffect, not
				// from the stream.
				short typeEffSkill = setTypeEffect(id_Skill_Parent, idClass);//-> tam thoi
				item = new Skill_Info(idTemplate, id_Skill_Parent, idClass, typeEffSkill, manaCost, skill_Cooldown, range, nTarget);
				// Marks the entry as lacking a full template, so later lookups with a typeRequest
				// ask the server for it.
				item.isUpdateTem = false;
				// Replacing by idTemplate keeps one entry per template; the new item goes to the
				// end of vec, so the order of vec changes.
				Skill_Info skill = getSkill_idTem(item.idTemplate, -1, vec);
				if(skill != null) {
					vec.removeElement(skill);
				}
				vec.addElement(item);
			}
		} catch(Exception e) {
			mSystem.printlnErr(e.StackTrace);
		}
	}
	/// <summary>
	/// Wire format: a header shared by all levels (parent id, name, description, icon, type, class,
	/// damage type, follow id, level count), then per level its template id, required level, skill
	/// level, mana, cooldown, range, nTarget and damage range. Each level ends with its effect list
	/// and its attribute list.
	/// </summary>
	public static void readSkillInfo(DataInputStream iss, mVector vec) {
		Skill_Info item = null;
		try {
			short id_Skill_Parent = iss.readShort();
			string name = iss.readUTF();
			string description = iss.readUTF();
			short icon = iss.readShort();
			sbyte type = iss.readByte();
			sbyte idClass = iss.readByte();
			sbyte damage_Type = iss.readByte();
			short skill_Follow = iss.readShort();
			sbyte size = iss.readByte();
			for(int i = 0; i < size; i++) {
				short idTemplate = iss.readShort();
				short level_Require = iss.readShort();
				short skill_Level = iss.readShort();
				short manaCost = iss.readShort();
				short skill_Cooldown = iss.readShort();
				short range = iss.readShort();
				sbyte nTarget = iss.readByte();
				short range_Dame = iss.readShort();

				short typeEffSkill = setTypeEffect(id_Skill_Parent, idClass);//-> tam thoi
				item = new Skill_Info( idTemplate,  id_Skill_Parent,  name,  description,  icon,  type,  level_Require,  idClass,  typeEffSkill,
				 skill_Level,  manaCost,  skill_Cooldown,  range,  damage_Type,  nTarget,  range_Dame,  skill_Follow);

				// Effect records are id, rate and time, all shorts.
				sbyte nEff = iss.readByte();
				item.vecEff.removeAllElements();
				for(int j = 0; j < nEff; j++) {
					short id = iss.readShort();
					short rate = iss.readShort();
					short time = iss.readShort();
					MainInfoEff mie = new MainInfoEff(id, rate, time);
					item.vecEff.addElement(mie);
				}
				
				// Attribute records are a byte id and a short value; the id is widened to short
				// for MainInfoItem.
				item.vecAtt.removeAllElements();
				sbyte nAtt = iss.readByte();
				for(int j = 0; j < nAtt; j++) {
					sbyte id = iss.readByte();
					short value = iss.readShort();
					MainInfoItem mii = new MainInfoItem((short)id, value);
					item.vecAtt.addElement(mii);
				}
				
				// A full template is now present, so getSkill_idTem will not request this entry
				// again.
				item.isUpdateTem = true;
				Skill_Info skill = getSkill_idTem(item.idTemplate, -1, vec);
				if(skill != null) {
					vec.removeElement(skill);
				}
				vec.addElement(item);
			}
		} catch(Exception e) {
			mSystem.printlnErr(e.StackTrace);
		}
	}
	/// <summary>
	/// Reads the same layout as readSkillInfo but for exactly one level, so no count byte follows
	/// the header.
	/// </summary>
	public static void readSkillInfo_new(DataInputStream iss, mVector vec) {
		Skill_Info item = null;
		try {
			short id_Skill_Parent = iss.readShort();
			string name = iss.readUTF();
			string description = iss.readUTF();
			short icon = iss.readShort();
			sbyte type = iss.readByte();
			sbyte idClass = iss.readByte();
			sbyte damage_Type = iss.readByte();
			short skill_Follow = iss.readShort();
			
			short idTemplate = iss.readShort();
			short level_Require = iss.readShort();
			short skill_Level = iss.readShort();
			short manaCost = iss.readShort();
			short skill_Cooldown = iss.readShort();
			short range = iss.readShort();
			sbyte nTarget = iss.readByte();
			short range_Dame = iss.readShort();
			
			short typeEffSkill = setTypeEffect(id_Skill_Parent, idClass);//-> tam thoi
			item = new Skill_Info( idTemplate,  id_Skill_Parent,  name,  description,  icon,  type,  level_Require,  idClass,  typeEffSkill,
				skill_Level,  manaCost,  skill_Cooldown,  range,  damage_Type,  nTarget,  range_Dame,  skill_Follow);
			
			sbyte nEff = iss.readByte();
			item.vecEff.removeAllElements();
			for(int j = 0; j < nEff; j++) {
				short id = iss.readShort();
				short rate = iss.readShort();
				short time = iss.readShort();
				MainInfoEff mie = new MainInfoEff(id, rate, time);
				item.vecEff.addElement(mie);
			}
			
			item.vecAtt.removeAllElements();
			sbyte nAtt = iss.readByte();
			for(int j = 0; j < nAtt; j++) {
				sbyte id = iss.readByte();
				short value = iss.readShort();
				MainInfoItem mii = new MainInfoItem((short)id, value);
				item.vecAtt.addElement(mii);
			}
			
			item.isUpdateTem = true;
			Skill_Info skill = getSkill_idTem(item.idTemplate, -1, vec);
			if(skill != null) {
				vec.removeElement(skill);
			}
			vec.addElement(item);
		} catch(Exception e) {
			mSystem.printlnErr(e.StackTrace);
		}
	}
	/// <summary>
	/// Reads only parent id, icon, class, template id, cooldown and range. Every other field is
	/// fixed, and the entry is added to vec_Active_Skill only when no entry with that template
	/// exists; an existing one is kept, not replaced.
	/// </summary>
	public static void readSkillDefault(DataInputStream iss) {
		Skill_Info item = null;
		try {
			short id_Skill_Parent = iss.readShort();
			string name = string.Empty;
			string description = string.Empty;
			short icon = iss.readShort();
			sbyte type = Skill_Info.SKILL_TYPE_NULL;
			sbyte idClass = iss.readByte();
			sbyte damage_Type = 1;
			short skill_Follow = 0;
			sbyte size = 1;
			for(int i = 0; i < size; i++) {
				short idTemplate = iss.readShort();
				short level_Require = 1;
				short skill_Level = 1;
				// No mana cost is sent, so a random value from CRes.random(5, 20) is used.
				short manaCost = (short)CRes.random(5, 20);
				short skill_Cooldown = iss.readShort();
				short range = iss.readShort();
				sbyte nTarget = 1;
				short range_Dame = 1;
				
				short typeEffSkill = setTypeEffect(id_Skill_Parent, idClass);//-> tam thoi
				item = new Skill_Info(
					idTemplate,  id_Skill_Parent,  name,  description,  icon,  type,  level_Require,  idClass,  typeEffSkill,
					skill_Level,  manaCost,  skill_Cooldown,  range,  damage_Type,  nTarget,  range_Dame,  skill_Follow);
				
				Skill_Info skill = getSkill_idTem(item.idTemplate, -1, vec_Active_Skill);
				if(skill == null) {
					vec_Active_Skill.addElement(item);
				}
				
			}
		} catch(Exception e) {
			mSystem.printlnErr(e.StackTrace);
		}
	}
	/// <summary>
	/// A null stream means no cached data, so the data is requested and the method returns at once.
	/// Otherwise the class byte and item count are read, then each item is parsed into
	/// vec_Active_Skill.
	/// </summary>
	public static void LoadDataSkill(DataInputStream iss, bool isSave) {
		if(iss == null) {
			GlobalService.gI().get_DATA_Skill(GlobalService.VerSkill_idClass);
			return;
		}
		try {
			sbyte idClass = iss.readByte();
			short numberItem = iss.readShort();
			for(int i = 0; i < numberItem; i++) {
				// readSkillInfo catches its own exceptions, so this loop runs numberItem times
				// even after a record fails to parse.
				readSkillInfo(iss, vec_Active_Skill);
			}
			// The done flag and VerSkill_idClass are set before saving, so the saved version
			// carries the class just read.
			GlobalService.gI().isDownDataDone[3]=true;
			GlobalService.VerSkill_idClass = idClass;
			if(isSave) {
				SaveRms.saveVerSkill(GlobalService.VerSkill_idClass, GlobalService.VerSkill, "verdataSkill");
			}
		} catch(Exception e) {
			mSystem.printlnErr("Err LoadDataSkill:" + e.ToString());
		}
		
	}
	/// <summary>
	/// Same flow as LoadDataSkill for the passive catalogue, with no class byte; the done-flag
	/// index matches the request id 12 used when the stream is null.
	/// </summary>
	public static void LoadDataSkill_Passive(DataInputStream iss, bool isSave) {
		if(iss == null) {
			GlobalService.gI().get_DATA(12);
			return;
		}
		try {
			short numberItem = iss.readShort();
			for(int i = 0; i < numberItem; i++) {
				readSkillInfo(iss, vec_Passive_Skill);
			}
			GlobalService.gI().isDownDataDone[12]=true;
			if(isSave) {
				SaveRms.saveVer(GlobalService.VerSkill_Passive, "verdataSkill_passive");
			}
		} catch(Exception e) {
			mSystem.printlnErr("Err LoadDataSkill_Passive:" + e.ToString());
		}
	}
	/// <summary>
	/// Reads a byte count of default records into vec_Active_Skill; the done-flag index matches the
	/// request id 11 used when the stream is null.
	/// </summary>
	public static void LoadDataSkill_Default(DataInputStream iss, bool isSave) {
		if(iss == null) {
			GlobalService.gI().get_DATA(11);
			return;
		}
		try {
			sbyte size = iss.readByte();
			for(int i = 0; i < size; i++) {
				readSkillDefault(iss);
			}
			GlobalService.gI().isDownDataDone[11]=true;
			if(isSave) {
				SaveRms.saveVer(GlobalService.VerSkill_Default, "verdataSkill_default");
			}
		} catch(Exception e) {
			mSystem.printlnErr("Err LoadDataSkill_Default:" + e.ToString());
		}
	}
	#endregion
	/// <summary>
	/// Draws this skill's icon centred in a wItem-wide square. For example, x 10 and wItem 24 put
	/// the centre at 22. A missing image draws the loading placeholder instead.
	/// </summary>
	public void paint(mGraphics g, sbyte typeSkill, int x, int y, int wItem) {
		MainImage img = null;
		img = getImage(typeSkill, idIcon);
		int xstart = x + wItem / 2;
		int ystart = y + wItem / 2;
		if(img != null && img.img != null) {
			g.drawImage(img.img, xstart, ystart, mGraphics.VCENTER | mGraphics.HCENTER);
			// The 20 by 20 delay overlay is drawn only on level-1 entries, which are the
			// not-yet-learned catalogue ones in the paint lists.
			if(!this.isCanLearn && lv_upGradeItem == 1) // chua du dieu kien hoc chieu
			{
				g.drawRegion(AvMain.imgDelay, 0, 0, 20, 20, 0, xstart, ystart, mGraphics.VCENTER | mGraphics.HCENTER);
			}
			if (isAutoUse) {
				// The auto-use frame is inset by one pixel on each side.
				paintUpgradeEffect(x + 1, y + 1, wItem - 2, 2, 0, g);
			}
		} else {
			AvMain.paintLoadImg(g, -1, xstart, ystart, mGraphics.VCENTER | mGraphics.HCENTER);
		}
	}
	/// <summary>
	/// Static form of paint for a given icon and auto flag; it draws no can-learn overlay.
	/// </summary>
	public static void paintIcon(mGraphics g, sbyte typeSkill, int x, int y, int wItem, short icon, bool isAutoUse) {
		MainImage img = null;
		img = getImage(typeSkill, icon);
		int xstart = x + wItem / 2;
		int ystart = y + wItem / 2;
		if(img != null && img.img != null) {
			g.drawImage(img.img, xstart, ystart, mGraphics.VCENTER | mGraphics.HCENTER);
			if (isAutoUse) {
				paintUpgradeEffect(x + 1, y + 1, wItem - 2, 2, 0, g);
			}
		} else {
			AvMain.paintLoadImg(g, -1, xstart, ystart, mGraphics.VCENTER | mGraphics.HCENTER);
		}
	}

	
	/// <summary>
	/// Rebuilds vecInfo in order: the description wrapped to w - 2 pixels, then this level's stats,
	/// then, only when learned, a "next level" block. The next level comes from the passive
	/// catalogue with request type 12 for passive or aura, or from the active catalogue with type 3
	/// otherwise.
	/// </summary>
	public void setVecInfo(int w) {
		vecInfo.removeAllElements();
		string[] strDes = mFont.pixel_white.splitFontArray(description, w - 2);
		for(int i = 0; i < strDes.Length; i++) {
			addInfo(strDes[i], 0, 0);
		}
		addInfoSkill(w, this);
		if(this.isLearned) {
			mVector v = typeSkill == Skill_Info.SKILL_TYPE_PASSIVE || typeSkill == Skill_Info.SKILL_TYPE_AURA ? vec_Passive_Skill : vec_Active_Skill;
			sbyte typeRequest = typeSkill == Skill_Info.SKILL_TYPE_PASSIVE || typeSkill == Skill_Info.SKILL_TYPE_AURA ? (sbyte)12 : (sbyte)3;
			// Passing a request type makes the lookup ask the server for the next level's template
			// if it is not fully loaded yet; the partial entry is still shown.
			Skill_Info skill_Next = getSkill_idParent_Lv(this, typeRequest, v);
			if(skill_Next != null) {
				addInfo(" ", 4, 0);
				addInfo("["+Lang.nextLv+"]", 4, 0);
				addInfoSkill_Next(w, this, skill_Next);
			}
		}
	}
	/// <summary>
	/// Adds the required level, flagged with 6 when the player is below it, then every attribute
	/// and effect. Mana, cooldown, range and targets are added only when positive, and the damage
	/// range only when it differs from range.
	/// </summary>
	private void addInfoSkill(int w, Skill_Info skill) {

		if(skill == null) {
			return;
		}
		addInfo(Lang.Lv+"." + skill.lv_require, (GameScreen.player.Lv < skill.lv_require ? (sbyte)6 : (sbyte)0), 0);
		for(int i = 0; i < skill.vecAtt.size(); i++) {
			MainInfoItem mii = (MainInfoItem)skill.vecAtt.elementAt(i);
			addInfo_Attributes(mii.id, mii.value, 3);
		}
		for(int i = 0; i < skill.vecEff.size(); i++) {
			MainInfoEff mie = (MainInfoEff)skill.vecEff.elementAt(i);
			addInfo_Eff(mie.id, mie.rate, mie.time, w, 0);
		}
		if(skill.manaCost>0) {
			addInfo_value(skill.manaCost, Lang.manalost, string.Empty, 0, 3);
		}
		// Integer division splits tenths into seconds and the remainder: 25 gives "2" and 5, shown
		// as "2,5s".
		string n_s = skill.skill_Cooldown/10+"s";
		if(skill.skill_Cooldown>0) {
			if(skill.skill_Cooldown%10>0) {
				n_s = skill.skill_Cooldown/10+","+skill.skill_Cooldown%10+"s";
			}
			addInfo_value(-1, Lang.delay, n_s, 0, 3);
		}
		if(skill.range>0) {
			addInfo_value(skill.range, Lang.range, string.Empty, 0, 3);
		}
		if(skill.range_Dame>0 && skill.range != skill.range_Dame) {
			addInfo_value(skill.range_Dame, Lang.rangedame, string.Empty, 0, 3);
		}
		if(skill.nTarget>1) {
			addInfo_value(skill.nTarget, Lang.target, string.Empty, 0, 3);
		}
	}
	/// <summary>
	/// Lists only what changes between old_Skill and the next level. The level row appears only
	/// when the requirement differs. Attributes and effects are shown only when the same id exists
	/// in both with a different value, rate or time, so ids present only in the next level are not
	/// listed.
	/// </summary>
	private void addInfoSkill_Next(int w, Skill_Info old_Skill, Skill_Info skill) {
		if(skill == null) {
			return;
		}
		if(old_Skill.lv_require != skill.lv_require) {
			addInfo(Lang.Lv+"." + skill.lv_require, (GameScreen.player.Lv < skill.lv_require ? (sbyte)6 : (sbyte)0), 0);
		}
		// A null attribute slot in the old skill lists every attribute of the next level instead
		// of comparing.
		for(int i = 0; i < old_Skill.vecAtt.size(); i++) {
			MainInfoItem mii = (MainInfoItem)old_Skill.vecAtt.elementAt(i);
			if(mii != null) {
				for(int j = 0; j < skill.vecAtt.size(); j++) {
					MainInfoItem mii2 = (MainInfoItem)skill.vecAtt.elementAt(j);
					if(mii2.id == mii.id && mii2.value != mii.value) {
						addInfo_Attributes(mii2.id, mii2.value, 3);
					}
				}
			} else {
				for(int j = 0; j < skill.vecAtt.size(); j++) {
					MainInfoItem mii2 = (MainInfoItem)skill.vecAtt.elementAt(j);
					addInfo_Attributes(mii2.id, mii2.value, 3);
				}
			}
		}
		for(int i = 0; i < old_Skill.vecEff.size(); i++) {
			MainInfoEff mie = (MainInfoEff)old_Skill.vecEff.elementAt(i);
			if(mie != null) {
				for(int j = 0; j < skill.vecEff.size(); j++) {
					MainInfoEff mie2 = (MainInfoEff)skill.vecEff.elementAt(j);
					if(mie2.id == mie.id) {
						if(mie2.rate != mie.rate || mie2.time != mie.time) {
							addInfo_Eff(mie2.id, mie2.rate, mie2.time, w, 0);
						}
					}
				}
			} else {
				for(int j = 0; j < skill.vecEff.size(); j++) {
					MainInfoEff mie2 = (MainInfoEff)skill.vecEff.elementAt(j);
					addInfo_Eff(mie2.id, mie2.rate, mie2.time, w, 0);
				}
			}
		}
		// The mana, cooldown, range, damage range and target rows are skipped entirely for passive
		// skills.
		if(skill.typeSkill != Skill_Info.SKILL_TYPE_PASSIVE) {
			if(old_Skill.manaCost != skill.manaCost && skill.manaCost>0) {
				addInfo_value(skill.manaCost, Lang.manalost, string.Empty, 0, 3);
			}
			if(old_Skill.skill_Cooldown != skill.skill_Cooldown && skill.skill_Cooldown>0) {
				string n_s = skill.skill_Cooldown/10+"s";
				if(skill.skill_Cooldown%10>0) {
					n_s = skill.skill_Cooldown/10+","+skill.skill_Cooldown%10+"s";
				}
				addInfo_value(-1, Lang.delay, n_s, 0, 3);
			}
			if(old_Skill.range != skill.range && skill.range>0) {
				addInfo_value(skill.range, Lang.range, string.Empty, 0, 3);
			}
			if(old_Skill.range_Dame != skill.range_Dame && skill.range_Dame>0) {
				addInfo_value(skill.range_Dame, Lang.rangedame, string.Empty, 0, 3);
			}
			if(old_Skill.nTarget != skill.nTarget && skill.nTarget>1) {
				addInfo_value(skill.nTarget, Lang.target, string.Empty, 0, 3);
			}
		}
		
	}
	/// <summary>
	/// Linear search for the first entry with this template. typeRequest -1 turns off the template
	/// request; otherwise a match without a full template triggers GetTemplate and is still
	/// returned. Any exception during the scan is logged and null is returned.
	/// </summary>
	public static Skill_Info getSkill_idTem(short idTemplate, sbyte typeRequest, mVector vec) {
		try {
			for(int i=0;i<vec.size();i++)
			{
				Skill_Info skill = (Skill_Info)vec.elementAt(i);
				if(skill.idTemplate == idTemplate) {
					if(typeRequest != -1 && !skill.isUpdateTem) {
						GlobalService.gI().GetTemplate(typeRequest, idTemplate);
					}
					return skill;
				}
			}
		} catch(Exception e) {
			mSystem.printlnErr("-getSkill_idTem err:" + e.ToString());
		}
		return null;
	}
	//lay skill ke tiep
	public static Skill_Info getSkill_idParent_Lv(Skill_Info skill, sbyte typeRequest, mVector vec) {
		// Returns the first entry with the same parent and the next level, e.g. parent 104 at
		// level 3 finds parent 104 at level 4, or null at the last level.
		try {
			for(int i=0;i<vec.size();i++)
			{
				Skill_Info skillT = (Skill_Info)vec.elementAt(i);
				if(skillT.id_Skill_Parent == skill.id_Skill_Parent && skillT.lv_upGradeItem == skill.lv_upGradeItem + 1) {
					if(typeRequest != -1 && !skillT.isUpdateTem) {
						GlobalService.gI().GetTemplate(typeRequest, skillT.idTemplate);
					}
					return skillT;
				}
			}
		} catch(Exception e) {
			mSystem.printlnErr("-getSkill_idParent err:" + e.ToString());
		}
		return null;
	}
	/// <summary>
	/// Returns the first entry with this parent id at any level; callers pass a skill_Follow value
	/// to reach a sub skill's main.
	/// </summary>
	public static Skill_Info getSkill_idParent(short id_skill_Follow, mVector vec) {
		try {
			for(int i=0;i<vec.size();i++)
			{
				Skill_Info skillT = (Skill_Info)vec.elementAt(i);
				if(skillT.id_Skill_Parent == id_skill_Follow) {
					return skillT;
				}
			}
		} catch(Exception e) {
			mSystem.printlnErr("-getSkill_idParent err:" + e.ToString());
		}
		return null;
	}
	
	/// <summary>
	/// Rebuilds all four paint lists for idClass. Class 0 entries count for every class. The order
	/// matters: mains first, then subs tied to those mains, then the player's learned objects
	/// swapped in, then learnability. set_IsCanLearn for a sub reads the opposite sub list and the
	/// main list, so it runs only after all three are complete.
	/// </summary>
	public static void getListSkill(sbyte idClass) {
		vecPaint_Active_Sk.removeAllElements();
		for(int i=0;i<vec_Active_Skill.size();i++)
		{
			Skill_Info skillT = (Skill_Info)vec_Active_Skill.elementAt(i);
			// Clears the learned flag on catalogue entries; the player's own objects are flagged
			// true further down.
			skillT.set_isLearned(false);
			if(skillT.lv_upGradeItem == 1) {//isMainSkill vs lv=1
				if(skillT.idClass == idClass || skillT.idClass == 0) {
					if(skillT.typeSkill == SKILL_TYPE_SUB_LEFT) {

					} else if(skillT.typeSkill == SKILL_TYPE_SUB_RIGHT) {

					} else {
						vecPaint_Active_Sk.addElement(skillT);
					}
				}
			}
		}
		//nhu basic nhung chieu sub theo level key
		vecPaint_Active_Sk_Left.removeAllElements();
		// A sub skill is kept only when some listed main skill has its id_Skill_Parent equal to
		// the sub's skill_Follow, and it is added once per such match.
		vecPaint_Active_Sk_Right.removeAllElements();
		for(int i=0;i<vec_Active_Skill.size();i++)
		{
			Skill_Info skillT = (Skill_Info)vec_Active_Skill.elementAt(i);
			if(skillT.lv_upGradeItem == 1) {//isMainSkill vs lv=1
				if(skillT.idClass == idClass || skillT.idClass == 0) {
					if(skillT.typeSkill == SKILL_TYPE_SUB_LEFT || skillT.typeSkill == SKILL_TYPE_SUB_RIGHT) {
						for(int j=0;j<vecPaint_Active_Sk.size();j++)
						{
							Skill_Info skillTCheck = (Skill_Info)vecPaint_Active_Sk.elementAt(j);
							if(skillTCheck.id_Skill_Parent == skillT.skill_Follow) {
								if(skillT.typeSkill == SKILL_TYPE_SUB_LEFT) {
									vecPaint_Active_Sk_Left.addElement(skillT);
								} else if(skillT.typeSkill == SKILL_TYPE_SUB_RIGHT) {
									vecPaint_Active_Sk_Right.addElement(skillT);
								}
							}
						}
					}
				}
			}
		}
		// Each learned player skill replaces the catalogue entry with the same parent in its list,
		// so the paint lists show the player's real level; the swapped object moves to the end
		// until the final sort.
		for(int i=0;i<Player.vecSkill_Active.size();i++)
		{
			Skill_Info skillPlayer = (Skill_Info)Player.vecSkill_Active.elementAt(i);
			if(skillPlayer.typeSkill == SKILL_TYPE_SUB_LEFT)
			{
				for(int j=0; j<vecPaint_Active_Sk_Left.size();j++)
				{
					Skill_Info skillT = (Skill_Info)vecPaint_Active_Sk_Left.elementAt(j);
					if(skillPlayer.id_Skill_Parent == skillT.id_Skill_Parent)
					{
						vecPaint_Active_Sk_Left.removeElement(skillT);//remove cho no mat object(object giong nhau)
						skillPlayer.set_isLearned(true);
						vecPaint_Active_Sk_Left.addElement(skillPlayer);
					}
				}
			}else if(skillPlayer.typeSkill == SKILL_TYPE_SUB_RIGHT)
			{
				for(int j=0; j<vecPaint_Active_Sk_Right.size();j++)
				{
					Skill_Info skillT = (Skill_Info)vecPaint_Active_Sk_Right.elementAt(j);
					if(skillPlayer.id_Skill_Parent == skillT.id_Skill_Parent)
					{
						vecPaint_Active_Sk_Right.removeElement(skillT);//remove cho no mat object-> bien tu luc vao 2 lists la 1 object
						skillPlayer.set_isLearned(true);
						vecPaint_Active_Sk_Right.addElement(skillPlayer);
					}
				}
			}
			else
			{
				for(int j=0;j<vecPaint_Active_Sk.size();j++)
				{
					Skill_Info skillT = (Skill_Info)vecPaint_Active_Sk.elementAt(j);
					if(skillPlayer.id_Skill_Parent == skillT.id_Skill_Parent)
					{
						vecPaint_Active_Sk.removeElement(skillT);
						skillPlayer.set_isLearned(true);
						vecPaint_Active_Sk.addElement(skillPlayer);			
					}
				}
			}
			
		}
		// Learnability is computed on the objects now in the lists, which include the player's
		// learned levels.
		for(int i=0;i<vecPaint_Active_Sk.size();i++) {
			Skill_Info skillPaint = (Skill_Info)vecPaint_Active_Sk.elementAt(i);
			skillPaint.set_IsCanLearn();
		}
		for(int i=0;i<vecPaint_Active_Sk_Left.size();i++) {
			Skill_Info skillPaint = (Skill_Info)vecPaint_Active_Sk_Left.elementAt(i);
			skillPaint.set_IsCanLearn();
		}
		for(int i=0;i<vecPaint_Active_Sk_Right.size();i++) {
			Skill_Info skillPaint = (Skill_Info)vecPaint_Active_Sk_Right.elementAt(i);
			skillPaint.set_IsCanLearn();
		}

		// Passive and aura skills follow the same steps without any sub-skill split.
		vecPaint_Passive_Sk.removeAllElements();
		for(int i=0;i<vec_Passive_Skill.size();i++)
		{
			Skill_Info skillT = (Skill_Info)vec_Passive_Skill.elementAt(i);
			skillT.set_isLearned(false);
			if(skillT.lv_upGradeItem == 1) {//isMainSkill vs lv=1
				if(skillT.idClass == idClass || skillT.idClass == 0) {
					vecPaint_Passive_Sk.addElement(skillT);
				}
			}
		}
		for(int i=0;i<Player.vecSkill_Passive.size();i++)
		{
			Skill_Info skillPlayer = (Skill_Info)Player.vecSkill_Passive.elementAt(i);
			for(int j=0;j<vecPaint_Passive_Sk.size();j++)
			{
				Skill_Info skillT = (Skill_Info)vecPaint_Passive_Sk.elementAt(j);
				if(skillPlayer.id_Skill_Parent == skillT.id_Skill_Parent)
				{
					vecPaint_Passive_Sk.removeElement(skillT);
					skillPlayer.set_isLearned(true);
					vecPaint_Passive_Sk.addElement(skillPlayer);
				}
			}
		}
		for(int i=0;i<vecPaint_Passive_Sk.size();i++) {
			Skill_Info skillT = (Skill_Info)vecPaint_Passive_Sk.elementAt(i);
			skillT.set_IsCanLearn();
		}
		// Sorting by template id restores a stable order after the swaps appended entries at the
		// end.
		MainItem.SortVecItem_idTemplate(vecPaint_Active_Sk);
		MainItem.SortVecItem_idTemplate(vecPaint_Passive_Sk);
		MainItem.SortVecItem_idTemplate(vecPaint_Active_Sk_Left);
		MainItem.SortVecItem_idTemplate(vecPaint_Active_Sk_Right);
		// Tells the tab screen to redraw with the new lists.
		TabScreen.isRefresh = true;
	}

	//-----------------------------TYPE EFF START-----------------
	public static short setTypeEffect_SkillMonster(short idSkill) {
		// Maps a monster skill id from 0 to 84 to an effect type, with 140 for any other id.
		// Several ids share a value, e.g. 3 and 19 both give 32.
		if(idSkill == 0)
			return 24;
		if(idSkill == 1)
			return 30;
		if(idSkill == 2)
			return 110;
		if(idSkill == 3)
			return 32;
		if(idSkill == 4)
			return 50;
		if(idSkill == 5)
			return 28;
		if(idSkill == 6)
			return 34;
		if(idSkill == 7)
			return 36;
		if(idSkill == 8)
			return 25;
		if(idSkill == 9)
			return 40;
		if(idSkill == 10)
			return 37;
		if(idSkill == 11)
			return 38;
		if(idSkill == 12)
			return 26;
		if(idSkill == 13)
			return 51;
		if(idSkill == 14)
			return 39;
		if(idSkill == 15)
			return 33;
		if(idSkill == 16)
			return 45;
		if(idSkill == 17)
			return 102;
		if(idSkill == 18)
			return 103;
		if(idSkill == 19)
			return 32;
		if(idSkill == 20)
			return 94;
		if(idSkill == 21)
			return 48;
		if(idSkill == 22)
			return 109;
		if(idSkill == 23)
			return 105;
		if(idSkill == 24)
			return 27;
		if(idSkill == 25)
			return 106;
		if(idSkill == 26)
			return 49;
		if(idSkill == 27)
			return 111;
		if(idSkill == 28)
			return 29;
		if(idSkill == 29)
			return 113;
		if(idSkill == 30)
			return 33;
		if(idSkill == 31)
			return 114;
		if(idSkill == 32)
			return 115;
		if(idSkill == 33)
			return 116;
		if(idSkill == 34)
			return 124;
		if(idSkill == 35)
			return 47;
		if(idSkill == 36)
			return 117;
		if(idSkill == 37)
			return 31;
		if(idSkill == 38)
			return 39;
		if(idSkill == 39)
			return 47;
		if(idSkill == 40)
			return 118;
		if(idSkill == 41)
			return 126;
		if(idSkill == 42){
			return 51;
		}
		if(idSkill == 43)
			return 51;
		if(idSkill == 44)
			return 110;
		if(idSkill == 45)
			return 30;
		if(idSkill == 46)
			return 45;
		if(idSkill == 47)
			return 38;
		if(idSkill == 48)
			return 39;
		if(idSkill == 49)
			return 49;
		if(idSkill == 50)
			return 42;
		if(idSkill == 51)
			return 48;
		if(idSkill == 52)
			return 27;
		if(idSkill == 53)
			return 114;
		if(idSkill == 54)
			return 43;
		if(idSkill == 55)
			return 39;
		if(idSkill == 56)
			return 105;
		if(idSkill == 57)
			return 106;
		if(idSkill == 58)
			return 36;
		if(idSkill == 59)
			return 116;
		if(idSkill == 60)
			return 29;
		if(idSkill == 61)
			return 30;
		if(idSkill == 62)
			return 32;
		if(idSkill == 63)
			return 104;
		if(idSkill == 64)
			return 103;
		if(idSkill == 65)
			return 130;
		if(idSkill == 66)
			return 131;
		if(idSkill == 67)
			return 132;
		if(idSkill == 68)
			return 36;
		if(idSkill == 69)
			return 27;
		if(idSkill == 70)
			return 130;
		if(idSkill == 71)
			return 45;
		if(idSkill == 72)
			return 27;
		if(idSkill == 73)
			return 47;
		if(idSkill == 74)
			return 134;
		if(idSkill == 75)
			return 103;
		if(idSkill == 76)
			return 131;
		if(idSkill == 77)
			return 39;
		if(idSkill == 78)
			return 33;
		if(idSkill == 79)
			return 29;
		if(idSkill == 80)
			return 28;
		if(idSkill == 81)
			return 28;
		if(idSkill == 82)
			return 33;
		if(idSkill == 83)
			return 130;
		if(idSkill == 84)
			return 50;
		return 140;
	}
	/// <summary>
	/// Maps a player skill to an effect type by class 1 to 4, comparing the parent id against that
	/// class's five mains and then its ten subs. For example, class 2 with parent 204 gives 8. An
	/// unmatched parent gives the class fallback (0, 1, 2 or 3), and any other class returns the
	/// parent id unchanged.
	/// </summary>
	public static short setTypeEffect(short id_Skill_Parent, sbyte idClass) {
		if(idClass == 1) {

			if(id_Skill_Parent == listSkill_parent[idClass][0]) {
				return 0;
			} else if(id_Skill_Parent == listSkill_parent[idClass][1]) {
				return 93;
			} else if(id_Skill_Parent == listSkill_parent[idClass][2]) {
				return 11;
			} else if(id_Skill_Parent == listSkill_parent[idClass][3]) {
				return 12;
			} else if(id_Skill_Parent == listSkill_parent[idClass][4]) {
				return 13;
			}
			//sub
			else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][0]) {
				return 83;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][1]) {
				return 84;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][2]) {
				return 87;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][3]) {
				return 88;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][4]) {
				return 85;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][5]) {
				return 86;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][6]) {
				return 89;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][7]) {
				return 90;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][8]) {
				return 91;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][9]) {
				return 92;
			}
			return 0;
		} else if(idClass == 2) {

			if(id_Skill_Parent == listSkill_parent[idClass][0]) {
				return 1;
			} else if(id_Skill_Parent == listSkill_parent[idClass][1]) {
				return 8;
			} else if(id_Skill_Parent == listSkill_parent[idClass][2]) {
				return 7;
			} else if(id_Skill_Parent == listSkill_parent[idClass][3]) {
				return 9;
			} else if(id_Skill_Parent == listSkill_parent[idClass][4]) {
				return 10;
			}
			//sub
			else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][0]) {
				return 52;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][1]) {
				return 53;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][2]) {
				return 56;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][3]) {
				return 57;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][4]) {
				return 54;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][5]) {
				return 55;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][6]) {
				return 58;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][7]) {
				return 59;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][8]) {
				return 60;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][9]) {
				return 61;
			}
			return 1;
		} else if(idClass == 3) {

			if(id_Skill_Parent == listSkill_parent[idClass][0]) {
				return 2;
			} else if(id_Skill_Parent == listSkill_parent[idClass][1]) {
				return 19;
			} else if(id_Skill_Parent == listSkill_parent[idClass][2]) {
				return 18;
			} else if(id_Skill_Parent == listSkill_parent[idClass][3]) {
				return 20;
			} else if(id_Skill_Parent == listSkill_parent[idClass][4]) {
				return 21;
			}
			//sub
			else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][0]) {
				return 62;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][1]) {
				return 63;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][2]) {
				return 66;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][3]) {
				return 67;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][4]) {
				return 64;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][5]) {
				return 65;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][6]) {
				return 68;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][7]) {
				return 69;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][8]) {
				return 70;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][9]) {
				return 72;
			}
			return 2;
		} else if(idClass == 4) {

			if(id_Skill_Parent == listSkill_parent[idClass][0]) {
				return 3;
			} else if(id_Skill_Parent == listSkill_parent[idClass][1]) {
				return 15;
			} else if(id_Skill_Parent == listSkill_parent[idClass][2]) {
				return 14;
			} else if(id_Skill_Parent == listSkill_parent[idClass][3]) {
				return 16;
			} else if(id_Skill_Parent == listSkill_parent[idClass][4]) {
				return 17;
			}
			//sub
			else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][0]) {
				return 73;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][1]) {
				return 74;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][2]) {
				return 77;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][3]) {
				return 78;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][4]) {
				return 75;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][5]) {
				return 76;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][6]) {
				return 79;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][7]) {
				return 80;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][8]) {
				return 81;
			} else if(id_Skill_Parent == listSkill_parent_subSkill[idClass][9]) {
				return 81;
			}
			return 3;
		}
		// Classes outside 1 to 4, including class 0, fall through here; for example class 0 with
		// parent 101 returns 101.
		return id_Skill_Parent;
	}
	//-----------------------------TYPE EFF END-------------------
	
	//--------------------------MOVESTYLE START----------------------
	public static bool isSkill_basic_meele_skill (short id_Skill_Parent){//phtoi,quyen
		// True for parents 101, 102, 301 and 302: the first main and its first sub for the melee
		// and sword rows.
		if(id_Skill_Parent == listSkill_parent[1][0] 
			  || id_Skill_Parent == listSkill_parent_subSkill[1][0]
			  || id_Skill_Parent == listSkill_parent[3][0] 
			  || id_Skill_Parent == listSkill_parent_subSkill[3][0]
		) {
			return true;
		}
		return false;
	}
	public static bool isSkill_arrow_ngudoctien(short id_Skill_Parent) {//ngudoctien,nuthuhau
		// True for parents 204, 205 and 206: arrow main 1 and its two subs.
		if(id_Skill_Parent == listSkill_parent[2][1] 
			  || id_Skill_Parent == listSkill_parent_subSkill[2][2] 
			  || id_Skill_Parent == listSkill_parent_subSkill[2][3]
		) {
			return true;
		}
		return false;
	}
	public static bool isSkill_sword_kiemxuyenthung(short id_Skill_Parent) {//kiemxuyenthung
		// True for parents 307, 308 and 309: sword main 2 and its two subs.
		if(id_Skill_Parent == listSkill_parent[3][2] 
			  || id_Skill_Parent == listSkill_parent_subSkill[3][4] 
			  || id_Skill_Parent == listSkill_parent_subSkill[3][5]
		) {
			return true;
		}
		return false;
	}
	
	public static bool isSkill_sword_loankiem(short id_Skill_Parent) {
		// True for parents 304 and 306 only: sword main 1 and its second sub.
		if(id_Skill_Parent == listSkill_parent[3][1] 
		   || id_Skill_Parent == listSkill_parent_subSkill[3][3]
		) {
			return true;
		}
		return false;
	}
	//--------------------------MOVESTYLE END----------------------
	
	public override mVector getActionInven(sbyte type) {
		// Type 0 builds the active tab's commands and type 1 the passive tab's. Learning needs
		// isCanLearn and at least one point of the matching kind. The auto-use toggle is offered
		// only on type 0: cancel while auto is on, enable only when isCanAuto.
		mVector items = new mVector("getActionInven");
		if(isCanLearn) {
			if(type == 0) {
				if(Player.skillPoint_active > 0) {
					items.addElement(GameCanvas.tabSkill_Active.cmd_sendLearnSkill);
				}
			} else if(type == 1) {
				if(Player.skillPoint_passive > 0) {
					items.addElement(GameCanvas.tabSkill_Passive.cmd_sendLearnSkill);
				}
			}
		}
		if(type == 0) {
			if(!isAutoUse) {
				if (isCanAuto) {
					items.addElement(GameCanvas.tabSkill_Active.cmdAutoUse);
				}
			} else {
				items.addElement(GameCanvas.tabSkill_Active.cmdCancelAutoUse);
			}
		}
		return items;
	}
	/// <summary>
	/// First checks the player's level against lv_require, then refreshes auto eligibility. For sub
	/// skills that pass, it also checks the opposite side's list, where the main found by
	/// skill_Follow in vecPaint_Active_Sk must be at level 5 or more and an opposite sub of the
	/// same main must not already be learned.
	/// </summary>
	public void set_IsCanLearn() {
		if(lv_require <= GameScreen.player.Lv) {
			isCanLearn = true;
		} else {
			isCanLearn = false;
		}
		set_IsCanAuto();
		if(isCanLearn) {
			if(typeSkill == SKILL_TYPE_SUB_LEFT) {
				for(int i=0;i<vecPaint_Active_Sk_Right.size();i++) {
					Skill_Info skill = (Skill_Info)vecPaint_Active_Sk_Right.elementAt(i);
					if(skill != null) {
						Skill_Info skillMain = getSkill_idParent(skill_Follow, vecPaint_Active_Sk);
						if(skillMain != null) {
							// The main's level is the player's learned level when learned, since
							// getListSkill swapped that object in; a main at level 4 blocks its
							// subs.
							if(skillMain.lv_upGradeItem < 5) {
								isCanLearn = false;
							}
							// Only one side's sub can be learned per main skill; a learned
							// opposite sub with the same skill_Follow blocks this one.
							if((skill_Follow == skill.skill_Follow) && skill.isLearned) {
								isCanLearn = false;
							}
						} else {
							isCanLearn = false;
						}
					}
				}
			} else if(typeSkill == SKILL_TYPE_SUB_RIGHT) {
				// The restriction is checked once per entry of the opposite list, so an empty
				// opposite list leaves only the level check in force.
				for(int i=0;i<vecPaint_Active_Sk_Left.size();i++) {
					Skill_Info skill = (Skill_Info)vecPaint_Active_Sk_Left.elementAt(i);
					if(skill != null) {
						Skill_Info skillMain = getSkill_idParent(skill_Follow, vecPaint_Active_Sk);
						if(skillMain != null) {
							if(skillMain.lv_upGradeItem < 5) {
								isCanLearn = false;
							}
							if((skill_Follow == skill.skill_Follow) && skill.isLearned) {
								isCanLearn = false;
							}
						} else {
							isCanLearn = false;
						}
						
					}
				}
			}
		}
	}	
	/// <summary>
	/// For a sub skill, a non-zero own value wins, and 0 means the value of the learned main in
	/// Player.vecSkill_Active. For example, a sub with nTarget 0 under a main with nTarget 3
	/// returns 3. The range, damage range, cooldown and mana getters below follow the same rule.
	/// </summary>
	public short getSkill_nTarget() {
		if(typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			if(this.nTarget != 0) {
				return this.nTarget;
			}
			Skill_Info parent = getSkill_idParent(skill_Follow, Player.vecSkill_Active);
			return parent.nTarget;
		}
		return nTarget;
	}
	public short getSkill_range() {
		if(typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			if(this.range != 0) {
				return this.range;
			}
			Skill_Info parent = getSkill_idParent(skill_Follow, Player.vecSkill_Active);
			return parent.range;
		}
		return range;
	}
	public short getSkill_rangeDame() {
		if(typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			if(this.range_Dame != 0) {
				return this.range_Dame;
			}
			Skill_Info parent = getSkill_idParent(skill_Follow, Player.vecSkill_Active);
			return parent.range_Dame;
		}
		return range_Dame;
	}
	public short getSkill_Cooldown() {
		if(typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			if(this.skill_Cooldown != 0) {
				return this.skill_Cooldown;
			}
			Skill_Info parent = getSkill_idParent(skill_Follow, Player.vecSkill_Active);
			return parent.skill_Cooldown;
		}
		return skill_Cooldown;
	}
	public short getSkill_manaCost() {
		if(typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			if(this.manaCost != 0) {
				return this.manaCost;
			}
			Skill_Info parent = getSkill_idParent(skill_Follow, Player.vecSkill_Active);
			return parent.manaCost;
		}
		return manaCost;
	}
	/// <summary>
	/// Sub skills always show their main's icon, even when they have their own.
	/// </summary>
	public short getSkill_icon() {
		if(typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			Skill_Info parent = getSkill_idParent(skill_Follow, Player.vecSkill_Active);
			return parent.idIcon;
		}
		return idIcon;
	}
	/// <summary>
	/// Returns true only for a sub whose learned main is a buff, and then copies the main's
	/// typeBuff onto this sub as a side effect.
	/// </summary>
	public bool isSkillBuff_SUB() {
		bool isReturn = false;
		if(typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			Skill_Info parent = getSkill_idParent(skill_Follow, Player.vecSkill_Active);
			if(parent != null && parent.typeSkill == SKILL_TYPE_BUFF)
			{
				isReturn = true;
				typeBuff = parent.typeBuff;
			}
		}
		return isReturn;
	}
	
	/// <summary>
	/// Fills each waiting placeholder from the loaded catalogue entry with the same template,
	/// choosing the passive catalogue for passive or aura types. Entries whose match is still
	/// partial stay queued for the next call.
	/// </summary>
	public static void CheckAddDataTemplate()
	{
		for(int i=0;i<vecSkillDonotData.size();i++)
		{
			Skill_Info sk = (Skill_Info)vecSkillDonotData.elementAt(i);
			mVector v = (sk.typeSkill == SKILL_TYPE_PASSIVE || sk.typeSkill == SKILL_TYPE_AURA) ? vec_Passive_Skill : vec_Active_Skill;
			Skill_Info skill = getSkill_idTem(sk.idTemplate, -1, v );
			if(skill != null && skill.isUpdateTem)
			{
				sk.setData(skill.name, skill.description, skill.idIcon, skill.typeSkill, skill.lv_require, skill.idClass, skill.typeEffSkill, 
					skill.manaCost, skill.skill_Cooldown, skill.range, skill.damage_Type, skill.nTarget, skill.range_Dame);
				// The post-decrement keeps i on the same index after removal, so the element that
				// shifted into it is not skipped.
				vecSkillDonotData.removeElementAt(i --);
			}
		}
	}
	
	/// <summary>
	/// Auto-use is allowed only for learned skills with a level above 0 that are not passive or sub
	/// skills, so buffs and auras can qualify. Losing eligibility also switches auto-use off.
	/// </summary>
	public void set_IsCanAuto() {
		isCanAuto = isLearned;
		if (lv_upGradeItem <= 0 || typeSkill == SKILL_TYPE_PASSIVE || typeSkill == SKILL_TYPE_SUB_LEFT || typeSkill == SKILL_TYPE_SUB_RIGHT) {
			isCanAuto = false;
		}
		if (!isCanAuto) {
			setAutoUse(false);
		}
	}

	public void setAutoUse(bool isAuto) {
		this.isAutoUse = isAuto;
	}
}
