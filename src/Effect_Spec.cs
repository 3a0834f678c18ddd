/*
 * Runs one special skill effect per instance, chosen by the typeEffect code. The constructor
 * places it at the target or at explicit coordinates. It calls setDx_Dy, then create_Effect to
 * load frames and set status flags on the target, then checkPlayEff. It may remove itself at once
 * if the attacker or spot is off screen. Each tick, update advances f, ends the effect once its
 * timeEff budget has elapsed, and hands off to the per-type upd_ routine, while paint hands off to
 * a pnt_ routine. removeEff either restarts an effect for a second stage (isUpdateRemove) or
 * finishes it: it applies pending damage numbers, then clears the flags set at creation.
 */
using UnityEngine;

public class Effect_Spec : MainEffect{
	#region effTypeSkill
	/// <summary>
	/// Type codes held in typeEffect. Every switch in this class uses them as case labels, so the
	/// values must stay distinct: C# rejects duplicate case values within one switch.
	/// </summary>
	public const short lua_chay 						= 1;
	public const short trung_doc 						= 2;
	public const short lanh_buot 						= 3;
	public const short dong_bang 						= 4;
	public const short dien_giat 						= 5;
	public const short atk_axe_riubac					= 100;
	public const short atk_axe_riulua					= 101;
	public const short atk_axe_riudianguc				= 102;
	public const short atk_axe_banhxelua					= 103;
	public const short atk_axe_matdatchetchoc			= 104;
	public const short atk_axe_phatno					= 105;
	public const short atk_axe_bungchay					= 106;
	public const short eff_tutruong						= 10;

	public const short atk_arrow_phitien 				= 201;
	public const short atk_arrow_luctien 				= 202;
	public const short atk_arrow_hoadoctien 			= 203;
	public const short atk_arrow_bangdoctien 			= 204;
	public const short buff_arrow_hoinangluong 			= 205;

	public const short atk_sword_mattrang 				= 304;

	public const short atk_staff_bongngusac				= 401;
	public const short atk_staff_phapthuat				= 403;
	public const short atk_staff_phapthuat_lua			= 405;

	public const short atk_staff_tichtu					= 404;
	public const short atk_staff_phapthuat_dien 		= 406;
	public const short atk_staff_phanset				= 407;

	public const short atk_phongbua						= 12;
	public const short atk_phongten						= 13;
	public const short atk_phongkiemkhi					= 14;
	public const short atk_phongphep					= 15;
	public const short atk_muabang						= 16;
	public const short atk_thienthach					= 17;
	public const short atk_phongset						= 18;

	public const short atk_khoidoc						= 19;
	public const short atk_khoicucdoc					= 20;
	public const short atk_diencongpha					= 21;

	public const short buff_def							= 22;
	public const short buff_atk							= 23;
	public const short choang							= 11;
	public const short buff_axe_nguoituongda			= 7;
	public const short atk_samhuydiet					= 8;
	public const short buff_arrow_tanghinh				= 9;
	public const short buff_sword_xuathon				= 301;
	public const short buff_sword_kiembang				= 302;
	public const short buff_sword_baoho					= 303;
	public const short buff_staff_giaiphongsucmanh		= 402;

	public const short overpower_arrow					= 28;
	public const short overpower_axe					= 29;
	public const short overpower_sword					= 30;
	public const short overpower_staff					= 31;

	public const short bihut							= 32;
	public const short bidavang							= 33;

	public const short aura_Bua 						= 34;
	public const short aura_Cung 						= 35;
	public const short aura_Kiem 						= 36;
	public const short aura_Gay 						= 37;

	public const short boss_soitinh_hutmau				= 38;
	public const short hoang_so							= 6;
	public const short boss_soitinh_buffdam				= 39;

	public const short sub_eff_dongbang					= 50;
	public const short boss_khi_nokhi					= 55;
	public const short stun_damchan						= 56;

	/// <summary>
	/// Lifetime, compared against (GameCanvas.timeNow - timeBegin) / 100 in update. A value of -1
	/// turns the timed expiry off.
	/// </summary>
	public short timeEff;
	
	/// <summary>
	/// Used only by the overpower types: crt_overpower fills typeSubEff with the trail effect added
	/// every update and typeEndEff with the value handed to moveTo_xy.
	/// </summary>
	public short typeSubEff;
	public short typeEndEff;

	/// <summary>
	/// Set in the constructor after the null checks; getTimeEff and the expiry test measure from
	/// it.
	/// </summary>
	public long timeBegin;
	public long timeSubEff;

	/// <summary>
	/// Ticks per animation frame; the frame index is f / n_frame % nFrame. For example, with f = 9,
	/// n_frame = 4 and nFrame = 3, the index is 2 % 3 = 2. The default is 4; a few types set 2 for
	/// double speed.
	/// </summary>
	int n_frame;
	/// <summary>
	/// Countdown used only while isPlay is false; the effect is removed when it reaches zero.
	/// crt_staff_tichtu sets it to 110.
	/// </summary>
	int fPlay;

	/// <summary>
	/// When true, the next removeEff call does not remove the effect. Instead it restarts f, stops
	/// the timer and switches the effect to its second stage.
	/// </summary>
	public bool isUpdateRemove;
	/// <summary>
	/// Gates the timed expiry in update; removeEff clears it when entering a second stage so the
	/// timer cannot fire again.
	/// </summary>
	public bool isUpdateTime;
	/// <summary>
	/// When false, paint draws nothing and update only runs the fPlay countdown.
	/// </summary>
	public bool isPlay;
	/// <summary>
	/// Set when the caller passed a positive xset or yset; the crt_ routines then keep that
	/// position instead of anchoring to the attacker.
	/// </summary>
	bool isXY;
	/// <summary>
	/// In upd_dongbang, set once a falling frozen target lands, so the fall and the landing effect
	/// happen only once.
	/// </summary>
	bool vibrateScreen;

	/// <summary>
	/// Trim values passed to drawFrame_cutwh in pnt_dongbang; upd_dongbang sets them to 0 and 10
	/// once the target stands on ground.
	/// </summary>
	int cutFrameW;
	int cutFrameH;

	#endregion	
	#region effCreate
	/// <summary>
	/// The fields are assigned before the null checks. If obj_BeFire or vec is null, the
	/// constructor returns without calling create_Effect or checkPlayEff, so isPlay keeps its
	/// default of false.
	/// </summary>
	public Effect_Spec(int type, MainObject objFire, MainObject obj_BeFire,short time, mVector vec, int xset, int yset){
		typeEffect = type;
		this.objFire = objFire;
		timeEff = time;
		vec_ObjBeFire = vec;
		this.obj_BeFire = obj_BeFire; 

		// Only positive values override; 0 or a negative value keeps the target-based position
		// computed below.
		if (xset > 0) {
			xSet = xset;
		}
		if (yset > 0) {
			ySet = yset;
		}

		if (this.obj_BeFire == null)
			return;
		if (vec_ObjBeFire == null)
			return;

		timeBegin = GameCanvas.timeNow;
		levelPaint = 0;
		x = this.obj_BeFire.x;
		// Anchors near the top of the target's body: y + dy - h, plus 5 pixels.
		y = this.obj_BeFire.y+this.obj_BeFire.dy-this.obj_BeFire.h+5;

		// With an explicit x, dir is 2 when x is at or left of the target's x and 0 otherwise.
		// Without one, dir is the inverse of the attacker's Direction code (Direction 0 gives dir
		// 2).
		if(xset > 0){
			isXY = true;
			x = xset;
			if (this.obj_BeFire != null) 
			{
				dir = x <= this.obj_BeFire.x ? 2 : 0;
			}
			else if (objFire != null) 
			{
				dir = objFire.Direction == 0 ? 2 : 0;
			}
		}else{
			if (objFire != null) 
			{
				dir = objFire.Direction == 0 ? 2 : 0;
			}
		}
		if(yset > 0){
			isXY = true;
			y = yset;
		}
		// dir_nguoc always holds the opposite of dir; crt_staff_bongngusac and crt_thienthach read
		// it when isXY is set.
		dir_nguoc = dir == 0 ? 2 : 0;
		// Damage divisor for AddNumAndEffPlus; crt_staff_bongngusac raises it to 5 so each orb
		// shows a fifth of the damage.
		n_dame_show = 1;

		isUpdateRemove = false;
		isUpdateTime = true;
		// Set before create_Effect, so individual types can override it there.
		n_frame = 4;

		if(objFire != null){
			// Must run before create_Effect, because the projectile creators read dx_Skill and
			// dy_Skill to offset their launch point from the attacker.
			setDx_Dy((sbyte)objFire.Direction);
		}

		create_Effect(); 	
		// Runs after create_Effect because, for atk_staff_tichtu, it overwrites the x and y that
		// crt_staff_tichtu just computed.
		checkPlayEff();

		// Removes the effect at once when the attacker (other than the local player) is off screen
		// and not flagged isNotSetScreen. It also removes it when both explicit coordinates are
		// nonzero and a 20x20 box around (x, y) is off screen.
		bool checkInScr = true;
		if(objFire != null){
			MainObject obFire = GameScreen.findCharInMap(objFire.ID, objFire.typeObject);
			if(obFire != null && GameScreen.player != null && obFire != GameScreen.player){
				if(!GameScreen.setIsInScreen(obFire.x - obFire.w/2, obFire.y-obFire.h, obFire.w,obFire.h) && 
					!obFire.isNotSetScreen)
				{
					checkInScr = false;
				}
			}
		}
		if(xset != 0 && yset != 0 && !GameScreen.setIsInScreen(x - 10, y - 10, 20, 20)){
			checkInScr = false;
		}	
		if(!checkInScr){
			removeEff();
		}
	}
	/// <summary>
	/// setInfo fills hpLost and hpCur; removeEff applies damage only when hpLost is above zero, so
	/// -1 means no pending damage.
	/// </summary>
	int hpLost = -1;
	int hpCur = -1;
	int mpCur = -1;
	

	/// <summary>
	/// Types that affect every entry in vec_ObjBeFire rather than only obj_BeFire. setgetHit and
	/// the mVector overload of AddNumAndEffPlus branch on this.
	/// </summary>
	public static bool is_AOE_SPEC(int typeSkill){
		if(typeSkill == atk_sword_mattrang || typeSkill == atk_staff_tichtu || typeSkill == atk_khoicucdoc || typeSkill == atk_diencongpha
			|| typeSkill == atk_axe_phatno || typeSkill == atk_axe_bungchay || typeSkill == boss_khi_nokhi){
			return true;
		}
		return false;
	}
	/// <summary>
	/// For atk_staff_tichtu, if hiEffects holds a type-78 effect from the same attacker, this
	/// effect does not play; it takes that effect's position and later expires via the fPlay
	/// countdown. The loop does not break, so the last match sets the position.
	/// </summary>
	void checkPlayEff(){
		isPlay = true;
		if(typeEffect == atk_staff_tichtu)
			for (int i = 0; i < EffectManager.hiEffects.size(); i++) 
			{
				MainEffect eff = (MainEffect)EffectManager.hiEffects.elementAt(i);
				if (eff != null && eff.objFire != null && eff.objFire == objFire && eff.typeEffect == 78) 
				{
					isPlay = false;
					x = eff.x;
					y = eff.y;
				}
			}
	}

	/// <summary>
	/// Per-type setup: picks frame images, sets status flags on the target (remove_Eff_special
	/// clears them again) and delegates complex types to crt_ routines. Types with no case here get
	/// no frame image.
	/// </summary>
	void create_Effect(){
		switch (typeEffect) 
		{
		case stun_damchan:
			fraImgEff = new FrameImage(168);
			obj_BeFire.isSet_biStun_nam();
			break;
		case boss_khi_nokhi:
			fraImgEff = new FrameImage(156);
			if(objFire != null)
				GameScreen.addEffectEnd(129, objFire.x, objFire.y + objFire.dy - objFire.h/2,0,0 );
			break;
		case lua_chay:
			fraImgEff = new FrameImage(164);
			obj_BeFire.isThieuDot = true;
			break;
		case trung_doc:
			fraImgEff = new FrameImage(165);
			obj_BeFire.isTrungDoc = true;
			break;
		case lanh_buot:
			fraImgEff = new FrameImage(166);
			obj_BeFire.isLanhBuot = true;
			break;
		case dong_bang:
			crt_dongbang();
			break;
		// The companion image that crt_dongbang attaches to grounded targets; it is two-stage,
		// like its parent.
		case sub_eff_dongbang:
			fraImgEff = new FrameImage(167);
			isUpdateRemove = true;
			break;
		case dien_giat:
			fraImgEff = new FrameImage(162);
			obj_BeFire.isDienGiat = true;
			break;
		case hoang_so:
			fraImgEff = new FrameImage(194);
			obj_BeFire.isLechName = true;
			obj_BeFire.isHoangSo = true;
			break;
		case atk_diencongpha:
			crt_atk_diencongpha();
			break;
		case atk_samhuydiet:
			crt_atk_lighting();
			break;
		case eff_tutruong:
			crt_eff_tutruong();
			break;
		case choang:
			fraImgEff = new FrameImage(168);
			obj_BeFire.isChoang = true;
			break;
		case bihut:
			fraImgEff = new FrameImage(168);
			obj_BeFire.isSet_bihut(objFire);
			break;
		case bidavang:
			// Passes the effect's own position, already adjusted by any explicit xset and yset.
			obj_BeFire.isSet_bidavang(x, y);
			break;
		case buff_def:
			fraImgEff = new FrameImage(206);
			// n_frame 2 makes this animation run twice as fast as the default.
			n_frame = 2;
			break;
		case buff_atk:
			fraImgEff = new FrameImage(205);
			break;
		case buff_axe_nguoituongda:
			fraImgEff = new FrameImage(37);
			break;
		case buff_arrow_tanghinh:
			crt_buff_arrow_invi();
			break;
		case atk_phongbua:
			crt_atk_phongbua();
			break;
		case atk_phongten:
		// atk_phongten and atk_arrow_phitien share the same creation, update and paint.
		case atk_arrow_phitien:
			crt_atk_phongten();
			break;
		case atk_arrow_luctien:
			crt_atk_arrow_luctien();
			break;
		case buff_sword_xuathon:
			fraImgEff = new FrameImage(156);
			break;
		case buff_sword_kiembang:
			crt_buff_kiembang();
			break;
		case buff_sword_baoho:
			fraImgEff = new FrameImage(130);
			n_frame = 2;
			break;
		case atk_sword_mattrang:
			crt_sword_mattrang();
			break;
		case atk_phongkiemkhi:
			crt_phongkiemkhi();
			break;
		case atk_staff_bongngusac:
			crt_staff_bongngusac();
			break;
		case buff_staff_giaiphongsucmanh:
			crt_staff_giaiphongsucmanh();
			break;
		case atk_staff_tichtu:
			crt_staff_tichtu();
			break;
		case atk_phongphep:
			crt_phongphep();
			break;
		case atk_phongset:
			crt_phongset();
			break;
		case atk_staff_phanset:
			crt_atk_staff_phanset();
			break;
		case atk_axe_riubac:
			crt_axe_riubac();
			break;
		case atk_axe_riulua:
			crt_axe_riulua();
			break;
		case atk_axe_riudianguc:
			crt_axe_riudianguc();
			break;
		case atk_axe_banhxelua:
			crt_axe_banhxelua();
			break;
		case atk_axe_matdatchetchoc:
			crt_axe_matdatchetchoc();
			break;
		// All four variants share one routine; crt_overpower picks the image, trail and end effect
		// from typeEffect.
		case overpower_arrow:
		case overpower_axe:
		case overpower_sword:
		case overpower_staff:
			crt_overpower();
			break;
		case atk_muabang:
			crt_muabang();
			break;
		case atk_thienthach:
			crt_thienthach();
			break;
		case aura_Bua:
			//Bua
			obj_BeFire.isAura_Bua = true;
			// The aura flag is set before addVecEff; remove_Eff_special clears the flag and calls
			// addVecEff again.
			obj_BeFire.addVecEff();
			break;
		case aura_Cung:
			//Cung
			obj_BeFire.isAura_Cung = true;
			obj_BeFire.addVecEff();
			break;
		case aura_Kiem:
			//Kiem
			obj_BeFire.isAura_Kiem = true;
			obj_BeFire.addVecEff();
			break;
		case aura_Gay:
			//Gay
			obj_BeFire.isAura_Gay = true;
			obj_BeFire.addVecEff();
			break;
		case boss_soitinh_hutmau:
			fraImgEff = new FrameImage(210);
			obj_BeFire.isLechName = true;
			obj_BeFire.isBoss_soitinh_hutmau = true;
			break;
		case boss_soitinh_buffdam:
			fraImgEff = new FrameImage(205);
			break;
		}
	}
	/// <summary>
	/// Call this before the effect is removed; removeEff applies damage only if hpLost is positive
	/// at that moment.
	/// </summary>
	public void setInfo(int hpLost, int hpCur){
		this.hpLost = hpLost;
		this.hpCur = hpCur;
	}

	/// <summary>
	/// Remaining lifetime, in the same units as timeEff, using integer division. For example, with
	/// timeEff 50 and 2300 elapsed, the result is 50 - 23 = 27. It turns negative once the effect
	/// is overdue.
	/// </summary>
	public short getTimeEff(){
		return (short)(timeEff - (GameCanvas.timeNow - timeBegin) / 100);
	}

	/// <summary>
	/// For AOE types, every entry not yet hit whose object still resolves gets action (3, 9) and is
	/// marked hit with n_dame_show. Entries that no longer resolve are left unmarked. Other types
	/// only play action (3, 10) on obj_BeFire, with no marking.
	/// </summary>
	public override void setgetHit(){
		//Reset frame bị đánh
		if(is_AOE_SPEC(typeEffect)){
			for (int i = 0; i < vec_ObjBeFire.size(); i++) 
			{
				Object_Effect_Skill objEff = (Object_Effect_Skill)vec_ObjBeFire.elementAt(i);
				if(!objEff.isSet_GetHit){
					MainObject obj = MainObject.get_Object(objEff.id,objEff.typeObj);
					if(obj == null)
						continue;
					obj.setAction(3, 9);
					objEff.set_getHit(n_dame_show);
				}
			}
		}else{
			obj_BeFire.setAction(3, 10);
		}
	}
	/// <summary>
	/// The order matters: AddNumAndEffPlus returns early for entries already marked hit, so the
	/// mark must come after the numbers are shown.
	/// </summary>
	public override void setshowHp(Object_Effect_Skill objEff){
		AddNumAndEffPlus(objEff);
		objEff.set_getHit(n_dame_show);
	}

	/// <summary>
	/// Has two modes. A first call on an isUpdateRemove effect restarts it for a second stage.
	/// Otherwise it finishes the effect: it clears the point lists, applies pending damage, undoes
	/// the target flags and flags the effect for removal.
	/// </summary>
	public override void removeEff(){
		if(!isUpdateRemove){
			if(VecEff.size()>0)
				VecEff.removeAllElements();
			if(VecSubEff.size()>0)
				VecSubEff.removeAllElements();
			// Damage is applied here only if setInfo supplied a positive hpLost. Entries already
			// marked hit by an earlier setshowHp are skipped inside AddNumAndEffPlus.
			if(hpLost > 0){
				AddNumAndEffPlus(vec_ObjBeFire);
				setgetHit();
			}
			remove_Eff_special();

			isRemove = true;
			// f becomes -1 together with isRemove.
			f = -1;
		}
		else{
			// Starting the second stage from f 0 lets routines such as upd_dongbang and
			// upd_sub_eff_dongbang time their ending from here. Clearing isUpdateTime keeps the
			// timer from firing again, so only a later explicit removeEff call ends the effect.
			f = 0;
			isUpdateRemove = false;
			isUpdateTime = false;
			remove_sub_special();
		}
	}
	/// <summary>
	/// Undoes what create_Effect and the crt_ routines set on the target, per type.
	/// buff_arrow_tanghinh and buff_sword_kiembang also spawn their closing end effect.
	/// </summary>
	void remove_Eff_special(){
		switch (typeEffect) {
		case hoang_so:
			obj_BeFire.isHoangSo = false;
			obj_BeFire.isLechName = false;
			break;
		case boss_soitinh_hutmau:
			obj_BeFire.isBoss_soitinh_hutmau = false;
			obj_BeFire.isLechName = false;
			break;
		case lua_chay:
			obj_BeFire.isThieuDot = false;
			break;
		case trung_doc:
			obj_BeFire.isTrungDoc = false;
			break;
		case dong_bang:
			obj_BeFire.isDongBang = false;
			break;
		case lanh_buot:
			obj_BeFire.isLanhBuot = false;
			break;
		case dien_giat:
			obj_BeFire.isDienGiat = false;
			break;
		case choang:
			obj_BeFire.isChoang = false;
			break;
		case buff_arrow_tanghinh:
			obj_BeFire.isTangHinh = false;
			// Same end effect 34 as in crt_buff_arrow_invi, but with a final argument of 1000
			// instead of 2000.
			GameScreen.addEffectEnd(34,0,obj_BeFire.x,obj_BeFire.y + obj_BeFire.dy - 5,obj_BeFire,0,0,1000);
			break;
		case buff_sword_kiembang:
			obj_BeFire.isBuffKiemBang = false;
			GameScreen.addEffectEnd(39, obj_BeFire.x + (obj_BeFire.Direction == 0 ? 15 : -15), 
				obj_BeFire.y + obj_BeFire.dy,0,0);
			break;
		case stun_damchan:
			obj_BeFire.isReset_biStun_nam();
			break;
		case bihut:
			obj_BeFire.isReset_bihut();
			break;
		case bidavang:
			break;
		case aura_Bua:
			//Bua
			obj_BeFire.isAura_Bua = false;
			obj_BeFire.addVecEff();
			break;
		case aura_Cung:
			//Cung
			obj_BeFire.isAura_Cung = false;
			obj_BeFire.addVecEff();
			break;
		case aura_Kiem:
			//Kiem
			obj_BeFire.isAura_Kiem = false;
			obj_BeFire.addVecEff();
			break;
		case aura_Gay:
			//Gay
			obj_BeFire.isAura_Gay = false;
			obj_BeFire.addVecEff();
			break;
		}
	}

	/// <summary>
	/// When dong_bang enters its second stage, this removes the sub_eff_dongbang companion that
	/// crt_dongbang attached, so that companion runs its own second stage.
	/// </summary>
	void remove_sub_special(){
		switch (typeEffect) {

		case dong_bang:
			obj_BeFire.removeEffectSpec(sub_eff_dongbang);
			break;
		}
	}

	
	#endregion

	#region AddEffPlus
	/// <summary>
	/// Shows the damage number and updates HP for one entry. It returns early for null entries,
	/// entries already marked hit, and objects that are missing, removed or stopped. It does not
	/// mark the entry itself; setshowHp and setgetHit do that.
	/// </summary>
	public override void AddNumAndEffPlus(Object_Effect_Skill objEff){
		if (objEff == null)
			return;
		if (objEff.isSet_GetHit)
			return;

		MainObject obj = MainObject.get_Object (objEff.id,objEff.typeObj);

		if (obj == null || obj.isRemove || obj.isStop)
			return;
		if(objEff.hpLost > 0){
			obj.set_moveX_atked(1,objFire);
		}

		Effect_Skill.setAddEffPlus (objEff, obj, objFire);

		// The number style is 5 for the local player's object (obj.me) and 1 for others.
		sbyte num = 1;
		if(obj.me){
			num = 5;
		}
		
		string hpL = string.Empty + objEff.hpLost;
		// Multi-hit effects show a share per call. For example, with hpLost 500 and n_dame_show 5,
		// each call shows "100".
		if(n_dame_show > 1){
			hpL = string.Empty + objEff.hpLost / n_dame_show;
		}

		// Zero damage shows no number, but HP and death handling below still run.
		if(objEff.hpLost == 0){

		}else{
			GameScreen.addEffectNum (hpL, obj.x, obj.y + obj.dy - obj.h, num);
		}

		if (objEff.hpLost > 0) {
			// HP changes only when the reported hpCur is below the object's current hp. A
			// multi-hit share subtracts from the current value: hp 1000, hpLost 500 and
			// n_dame_show 5 give 900. A single hit sets hp to hpCur directly.
			if(objEff.hpCur < obj.hp){
				if(n_dame_show > 1){
					obj.setHp_Mp(0, obj.hp - objEff.hpLost/n_dame_show);
				}else{
					obj.setHp_Mp(0, objEff.hpCur);
				}
			}
			obj.setShowHp();
		}
			
			
		// Called for every entry that passed the guards, including ones with zero damage.
		Effect_Skill.setObjDie(objEff);
	}

	/// <summary>
	/// AOE types process every entry. Other types process only the entry whose id and type match
	/// obj_BeFire. If getObj_Eff finds none, the null is absorbed by the single-entry overload.
	/// </summary>
	public override void AddNumAndEffPlus(mVector vec){
		if(vec == null || vec.size() == 0)
			return;
		if(is_AOE_SPEC(typeEffect)){
			for (int i = 0; i < vec.size(); i++) {
				Object_Effect_Skill o = (Object_Effect_Skill)vec.elementAt(i);
				AddNumAndEffPlus(o);
			}
		}else{
			Object_Effect_Skill o = Object_Effect_Skill.getObj_Eff(vec, obj_BeFire.ID, obj_BeFire.typeObject);
			AddNumAndEffPlus(o);
		}
	}
	#endregion

	public override void update(){
		// When suppressed by checkPlayEff, update only runs the fPlay countdown; no per-type logic
		// runs.
		if(!isPlay){
			fPlay--;
			if(fPlay <= 0){
				removeEff();
			}
			return;
		}

		f++;
		// f wraps back to 0 after 300, so the per-type frame thresholds below assume effects
		// finish well before that.
		if(f > 300){
			f = 0;
		}
		// Expiry example: with timeEff 30, the effect ends once (timeNow - timeBegin) / 100
		// reaches 30. Expiry runs before the per-type step, so an expiring effect gets no final
		// update.
		if(timeEff > -1 && isUpdateTime && ((GameCanvas.timeNow - timeBegin) / 100 >= timeEff)){
			removeEff();
			return;
		}
		switch (typeEffect) {
		// effect ket stun
		case stun_damchan:
			break;
		case lua_chay:
			break;
		case trung_doc:
			break;
		case lanh_buot:
			break;
		case dien_giat:
			break;
		case hoang_so:
			break;
		case choang:
			break;
		case buff_def:
			break;
		case buff_atk:
			break;
		case bihut:
			break;
		case dong_bang:
			upd_dongbang();
			break;
		case sub_eff_dongbang:
			upd_sub_eff_dongbang();
			break;
		case atk_khoidoc:
			upd_atk_khoidoc();
			break;
		case atk_khoicucdoc:
			upd_atk_khoicucdoc();
			break;
		case atk_diencongpha:
			upd_atk_diencongpha();
			break;
		case atk_samhuydiet:
			upd_atk_lighting();
			break;
		case buff_axe_nguoituongda:
			x = obj_BeFire.x;
			y = obj_BeFire.y + obj_BeFire.dy;
			break;
		case atk_phongbua:
			upd_atk_phongbua();
			break;
		case atk_phongten:
		case atk_arrow_phitien:
			upd_atk_phongten();
			break;
		case atk_arrow_luctien:
			upd_atk_arrow_luctien();
			break;
		case atk_arrow_hoadoctien:
		case atk_arrow_bangdoctien:
			// One-shot: spawns the impact effect and ends on the first update.
			upd_arrow_banghoadoctien();
			removeEff();
			break;
		case buff_arrow_hoinangluong:
			upd_arrow_hoinangluong();
			break;
		//------SWORD
		case atk_sword_mattrang:
			upd_sword_mattrang();
			break;
		case atk_phongkiemkhi:
			upd_phongkiemkhi();
			break;
		//----Magic-----
		case atk_staff_bongngusac:
			upd_staff_bongngusac();
			break;
		case buff_staff_giaiphongsucmanh:
			upd_staff_giaiphongsucmanh();
			break;
		case atk_staff_tichtu:
			upd_staff_tichtu();
			break;
		case eff_tutruong:
			upd_eff_tutruong();
			break;
		case atk_phongphep:
			upd_phongphep();
			break;
		case atk_phongset:
			upd_phongset();
			break;
		case atk_staff_phapthuat:
		case atk_staff_phapthuat_lua:
		case atk_staff_phapthuat_dien:
			upd_staff_phapthuat();
			break;
		case atk_staff_phanset:
			upd_atk_staff_phanset();
			break;
		case atk_axe_riubac:
			upd_axe_riubac();
			break;
		case atk_axe_riulua:
			upd_axe_riulua();
			break;
		case atk_axe_riudianguc:
			upd_axe_riudianguc();
			break;
		case atk_axe_banhxelua:
			upd_axe_banhxelua();
			break;
		case atk_axe_matdatchetchoc:
			upd_axe_matdatchetchoc();
			break;
		case overpower_arrow:
		case overpower_axe:
		case overpower_sword:
		case overpower_staff:
			upd_overpower();
			break;
		case atk_axe_phatno:
			upd_axe_phatno();
			break;
		case atk_axe_bungchay:
			upd_axe_bungchay();
			break;
		case atk_muabang:
			upd_muabang();
			break;
		case atk_thienthach:
			upd_thienthach();
			break;
		}
	}
	public override void paint(mGraphics g){
		// Suppressed effects draw nothing for their whole life.
		if(!isPlay)
			return;

		switch (typeEffect) {
		// effect boss khi noi khi
		case boss_khi_nokhi:
			pnt_boss_khi_nokhi(g);
			break;
		case lua_chay:
		case trung_doc:
		case lanh_buot:
		case dien_giat:
		case choang:
		case bihut:
		case stun_damchan:
			// Status icons sit 5 pixels above the target's head and follow it each frame, since
			// the position is read from obj_BeFire rather than from x and y.
			fraImgEff.drawFrameEffectSkill(f/n_frame%fraImgEff.nFrame,
				obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h - 5,0,33,g);
			break;
		case buff_def:
			pnt_buff_def(g);
			break;
		case buff_atk:
			pnt_buff_atk(g, false);
			break;
		case hoang_so:
			// Offsets are 5 pixels for typeObject 1 and 10 for others. When hoang_so and
			// boss_soitinh_hutmau are both active, they draw side by side, at x - 10 and x + 10.
			int distanceY1 = 5;
			if(obj_BeFire.typeObject != 1)
				distanceY1 = 10;
			int sub1 = 0;
			if(obj_BeFire.isBoss_soitinh_hutmau){
				sub1 = -10;
			}
			fraImgEff.drawFrameEffectSkill(f/n_frame%fraImgEff.nFrame,
				obj_BeFire.x + sub1, obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h - distanceY1,0,33,g);
			break;
		case sub_eff_dongbang:
			fraImgEff.drawFrameEffectSkill(f/n_frame%fraImgEff.nFrame,
				obj_BeFire.x, obj_BeFire.y,0,33,g);
			break;
		case dong_bang:
			pnt_dongbang(g);
			break;
			//-----MAGIC
		case eff_tutruong:
			pnt_eff_tutruong(g);
			break;
		case atk_samhuydiet:
			pnt_atk_lighting(g);
			break;
		case buff_axe_nguoituongda:
			pnt_buff_axe_nguoituongda(g);
			break;
		case atk_phongbua:
			pnt_atk_phongbua(g);
			break;
		case atk_phongten:
		case atk_arrow_phitien:
			pnt_atk_phongten(g);
			break;
		case atk_arrow_luctien:
			pnt_atk_arrow_luctien(g);
			break;
		//---------SWORD
		case buff_sword_xuathon:
			pnt_sword_xuathon(g);
			break;
		case buff_sword_baoho:
			pnt_sword_baoho(g);
			break;
		case atk_sword_mattrang:
			pnt_sword_mattrang(g);
			break;
		case atk_phongkiemkhi:
			pnt_phongkiemkhi(g);
			break;
		case atk_staff_bongngusac:
			pnt_staff_bongngusac(g);
			break;
		case buff_staff_giaiphongsucmanh:
			pnt_staff_giaiphongsucmanh(g);
			break;
		case atk_staff_tichtu:
			pnt_staff_tichtu(g);
			break;
		case atk_phongphep:
			pnt_phongphep(g);
			break;
		case atk_phongset:
			pnt_phongset(g);
			break;
		case atk_staff_phanset:
			pnt_atk_staff_phanset(g);
			break;
		case atk_axe_riubac:
			pnt_axe_riubac(g);
			break;
		case atk_axe_riulua:
			pnt_axe_riulua(g);
			break;
		case atk_axe_riudianguc:
			pnt_axe_riudianguc(g);
			break;
		case atk_axe_banhxelua:
			pnt_axe_banhxelua(g);
			break;
		case atk_axe_matdatchetchoc:
			pnt_axe_matdatchetchoc(g);
			break;
		case overpower_arrow:
		case overpower_axe:
		case overpower_sword:
		case overpower_staff:
			pnt_overpower(g);
			break;
		case atk_muabang:
			pnt_muabang(g);
			break;
		case atk_thienthach:
			pnt_thienthach(g);
			break;
		case boss_soitinh_hutmau:
			int distanceY2 = 5;
			if(obj_BeFire.typeObject != 1)
				distanceY2 = 10;
			int sub2 = 0;
			if(obj_BeFire.isHoangSo){
				sub2 = 10;
			}
			fraImgEff.drawFrameEffectSkill(f/n_frame%fraImgEff.nFrame,
				obj_BeFire.x + sub2, obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h - distanceY2,0,33,g);
			break;
		case boss_soitinh_buffdam:
			pnt_buff_atk(g, false);
			break;
		}
	}

	#region Set_xy
	/// <summary>
	/// Launch offset for the projectile types: Direction 0 gives (7, -7), anything else (-8, -7).
	/// Other types keep 0, 0.
	/// </summary>
	void setDx_Dy(sbyte dir){
		switch (typeEffect) {
		case atk_phongbua:
		case atk_phongten:
		case atk_phongkiemkhi:
		case atk_phongphep:
		case atk_arrow_phitien:
		case atk_arrow_luctien:
			if (dir == 0) {
				dx_Skill = 7;
				dy_Skill = -7;
			} else {
				dx_Skill = -8;
				dy_Skill = -7;
			}
			break;
		}
	}
	int dx_Skill;
	int dy_Skill;
	#endregion

	#region effBua
	/// <summary>
	/// Starts at the attacker's feet unless isXY is set, takes the weapon image from the attacker,
	/// and aims at the target at speed 10. throw_weapon_to_Obj then drives the flight using idir
	/// and stt_Throw_weapon.
	/// </summary>
	void crt_atk_phongbua(){
		if(!isXY){
			x = objFire.x;
			y = objFire.y + objFire.dy;
		}
		idSmallImage = objFire.getId_img(2,3);
		fraImgSubEff = new FrameImage(2);
		vMax = 10;

		create_Arrow(vMax, obj_BeFire);
		idir = 2;
		stt_Throw_weapon = 0;
	}
	void upd_atk_phongbua(){
		throw_weapon_to_Obj(idSmallImage, 0,false, false);
	}
	void pnt_atk_phongbua(mGraphics g){
		// Nothing is drawn until f reaches fMove. An idSmallImage of -1 means no weapon image, so
		// neither the weapon nor the throw frame is drawn.
		if(f < fMove)
			return;
		if(idSmallImage != -1){
			SmallImage.drawSmallImage(g, idSmallImage, x + dx_weapon, y + dy_weapon, dir, 0);	
			fraImgSubEff.drawFrame(frame, x + dx_throw, y + dy_throw, dir_throw, g);
		}
	}
	#endregion

	#region effDongBang
	/// <summary>
	/// Grounded targets get the sub_eff_dongbang companion with time -1, so it has no timer; flying
	/// targets fall instead in upd_dongbang. The effect is two-stage, so the first timed expiry
	/// starts the break-out phase rather than ending it. vy 5 is the starting fall speed.
	/// </summary>
	void crt_dongbang(){
		if(!isXY){
			x = obj_BeFire.x;
			y = obj_BeFire.y;
		}

		if(!CatalogyMonster.isMon_Fly(obj_BeFire.typeMove))
			obj_BeFire.addEffectSpec(sub_eff_dongbang,objFire,(short)-1,0,0,vec_ObjBeFire, -1, -1);

		levelPaint = 1;
		fraImgEff = new FrameImage(44);
		isUpdateRemove = true;
		obj_BeFire.isDongBang = true;
		fMove = 10;

		vy = 5;
	}
	/// <summary>
	/// Follows the target's x while it is frozen.
	/// </summary>
	void upd_dongbang(){
		if(obj_BeFire != null && obj_BeFire.isDongBang){
			x = obj_BeFire.x;
		}
		if(!isUpdateRemove){
			// Second stage: for fMove (10) ticks, the target jitters +2 on even ticks and -2 on
			// odd ones, returning to where it started. After that the break effect 30 spawns and
			// the effect ends.
			if(f >= fMove){
				removeEff();
				GameScreen.addEffectEnd(30,x,y,0,dir);
			}else{
				obj_BeFire.x += f%2 == 0 ? 2 : -2;
			}
		}else{
			// First stage, flying targets only: after fMove ticks the target falls, with vy rising
			// by 1 per tick up to 10. On touching a block, y snaps down to a tile boundary; for
			// example, with wTile 24, y + vy = 130 becomes 130 / 24 * 24 = 120.
			if(CatalogyMonster.isMon_Fly(obj_BeFire.typeMove) && f > fMove && !vibrateScreen){
				vy++;
				if(vy > 10){
					vy = 10;
				}
				if(GameCanvas.loadmap.isBlock(x,y+vy)){
					obj_BeFire.y = (obj_BeFire.y + vy)/LoadMap.wTile*LoadMap.wTile;
					vy =0;
					y = obj_BeFire.y;
					vibrateScreen = true;
					GameScreen.addEffectEnd(30,x,y,0,dir);

				}else{	
					obj_BeFire.y += vy;
					y = obj_BeFire.y;
				}
			}
			// Trimming applies to grounded targets and to flying ones that now stand on a block.
			if(!CatalogyMonster.isMon_Fly(obj_BeFire.typeMove) || CatalogyMonster.isMon_Fly(obj_BeFire.typeMove) && GameCanvas.loadmap.isBlock(x,y)){
				cutFrameH = 10;
				cutFrameW =0;
			}
		}
	}
	void pnt_dongbang(mGraphics g){
		// First stage: frame 0 blinks on even ticks while f < fMove - 3, then frames 1 and 2
		// alternate every n_frame ticks. The second stage reverses this, alternating first while f
		// < fMove - 5 and then blinking frame 0.
		if(isUpdateRemove){
			if(f < fMove - 3){
				if(f % 2 == 0)
				fraImgEff.drawFrame_cutwh(0,x,y,cutFrameW,cutFrameH,0, 33, g);
			}else{
				fraImgEff.drawFrame_cutwh(f/n_frame%2 == 0 ? 1 : 2,x,y,cutFrameW,cutFrameH,0, 33, g);
			}
		}else{
			if(f < fMove - 5){
				fraImgEff.drawFrame_cutwh(f/n_frame%2 == 0 ? 1 : 2,x,y,cutFrameW,cutFrameH,0, 33, g);
			}else{
				if(f % 2 == 0)
				fraImgEff.drawFrame_cutwh(0,x,y,cutFrameW,cutFrameH,0, 33, g);
			}
		}
	}
	#endregion

	#region effBuffArrow
	/// <summary>
	/// Turns the invisibility flag on; remove_Eff_special turns it off and spawns the same end
	/// effect again.
	/// </summary>
	void crt_buff_arrow_invi(){
		GameScreen.addEffectEnd(34,0,obj_BeFire.x,obj_BeFire.y + obj_BeFire.dy - 5,obj_BeFire,0,0,2000);
		obj_BeFire.isTangHinh = true;
	}
	#endregion

	#region effBuffAxe
	void pnt_buff_axe_nguoituongda(mGraphics g){
		fraImgEff.drawFrameEffectSkill(f/n_frame%fraImgEff.nFrame,
			obj_BeFire.x, obj_BeFire.y + 5,0,33,g);
		// This spawn happens inside paint, so the extra effect appears only on ticks where paint
		// runs and gameTick is a multiple of 20.
		if(GameCanvas.gameTick%20 == 0){
			GameScreen.addEffectEnd(31, obj_BeFire.x,obj_BeFire.y + 5,levelPaint,0);
		}
	}
	#endregion

	#region sub_sp_Eff

	/// <summary>
	/// First stage: f is pulled back whenever the frame index passes 2, and reset to n_frame (frame
	/// 1) during the first 15 of every 30 game ticks, so the animation loops on its early frames.
	/// Second stage: it plays through once and ends at nFrame * n_frame ticks; for example, 6
	/// frames at 4 ticks end at f 24.
	/// </summary>
	void upd_sub_eff_dongbang(){
		if(isUpdateRemove){
			if(f/n_frame%fraImgEff.nFrame > 2){
				f--;
			}
			if(GameCanvas.gameTick%30 <15){
				f = n_frame;
			}

		}else{
			if(f >= (fraImgEff.nFrame * n_frame)){
				removeEff();
			}
		}
	}
	#endregion

	#region effPhongTen
	/// <summary>
	/// Launches from the attacker plus the setDx_Dy offset, flies at speed 15 toward the target,
	/// and shares fMove 4 with the other straight projectiles.
	/// </summary>
	void crt_atk_phongten(){
		if(!isXY){
			x = objFire.x + dx_Skill;
			y = objFire.y + objFire.dy + dy_Skill;
		}
		fraImgEff = new FrameImage(7);

		create_Arrow(15,obj_BeFire);
		fMove = 4;
	}
	void upd_atk_phongten(){
		// Passes 21 in the slot where the overpower types pass their typeEndEff.
		moveTo_xy(toX,toY, fMove, 21);
	}
	void pnt_atk_phongten(mGraphics g){
		paint_Arrow(g, fraImgEff, frame, x,y, mGraphics.VCENTER|mGraphics.HCENTER, false);
	}
	#endregion
	
	#region effLuctien
	void crt_atk_arrow_luctien(){
		if(!isXY){
			x = objFire.x + dx_Skill;
			y = objFire.y + objFire.dy + dy_Skill;
		}
		fraImgEff = new FrameImage(10);

		create_Arrow(15,obj_BeFire);
		fMove = 4;
	}
	void upd_atk_arrow_luctien(){
		moveTo_xy(toX,toY, fMove, 21);
	}
	void pnt_atk_arrow_luctien(mGraphics g){
		// Draws three copies: one shifted 5 pixels in the facing direction and two 5 pixels above
		// and below.
		paint_Arrow(g, fraImgEff, frame, x + (dir == 0 ? 5 : -5),y, mGraphics.VCENTER|mGraphics.HCENTER, false);
		paint_Arrow(g, fraImgEff, frame, x, y - 5, mGraphics.VCENTER|mGraphics.HCENTER, false);
		paint_Arrow(g, fraImgEff, frame, x, y + 5, mGraphics.VCENTER|mGraphics.HCENTER, false);
	}
	#endregion

	#region effBangDocHoaDocTien
	/// <summary>
	/// Places the impact at the target's mid-height. The local typeEndEff hides the field of the
	/// same name: it is 118 normally and 123 for atk_arrow_bangdoctien.
	/// </summary>
	void upd_arrow_banghoadoctien(){
		x = obj_BeFire.x;
		y = obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h/2;
		short typeEndEff = 118;
		if(typeEffect == atk_arrow_bangdoctien){
	 		typeEndEff = 123;
		}
		GameScreen.addEffectEnd(typeEndEff,x,y,0,0);
	}
	#endregion

	#region effKiemBua
	void pnt_sword_xuathon(mGraphics g){
		pnt_buff_atk(g,true);
	}
	/// <summary>
	/// When addeff is true, which is only the case for buff_sword_xuathon, an extra 205 effect also
	/// spawns every 20 game ticks.
	/// </summary>
	void pnt_buff_atk(mGraphics g, bool addeff){
		fraImgEff.drawFrame(f/n_frame%fraImgEff.nFrame,
			obj_BeFire.x, obj_BeFire.y,0,33,g);
		if(addeff && GameCanvas.gameTick%20 == 0){
			GameScreen.addEffectEnd(205, obj_BeFire.x,obj_BeFire.y,levelPaint,0);	
		}
	}
	#endregion

	#region effFocusKiemBang
	/// <summary>
	/// Spawns effect 39 15 pixels ahead of the target in its facing direction; remove_Eff_special
	/// spawns it again when the buff ends.
	/// </summary>
	void crt_buff_kiembang(){
		GameScreen.addEffectEnd(39,obj_BeFire.x + (obj_BeFire.Direction == 0 ? 15 : -15), obj_BeFire.y + obj_BeFire.dy,0,0);
		obj_BeFire.isBuffKiemBang = true;
	}
	#endregion

	#region effBaoHo
	void pnt_sword_baoho(mGraphics g){
		pnt_buff_def(g);
	}
	#endregion

	#region effKiemBao
	/// <summary>
	/// Draws two mirrored copies (dir 2 and 0), each 10 pixels beyond half the target's width on
	/// either side.
	/// </summary>
	void pnt_buff_def(mGraphics g){
		fraImgEff.drawFrame(f/n_frame%fraImgEff.nFrame,
			obj_BeFire.x - obj_BeFire.w/2 - 10, obj_BeFire.y,2,33,g);
		fraImgEff.drawFrame(f/n_frame%fraImgEff.nFrame,
			obj_BeFire.x + obj_BeFire.w/2 + 10, obj_BeFire.y,0,33,g);
	}
	#endregion

	#region effMatTrang
	/// <summary>
	/// A horizontal wave 10 tiles long at the start's y minus 10. It heads toward the side where
	/// the target stands, with dir 2 and toX = x - rangeSkill when it starts right of the target.
	/// create_Arrow gets a null target, so it travels a straight line. ftam is the drawn frame: 0
	/// until the first hit, then 1.
	/// </summary>
	void crt_sword_mattrang(){
		rangeSkill = 10*LoadMap.wTile;
		fraImgEff = new FrameImage(132);

		if(!isXY){
			y = objFire.y + objFire.dy - 10;
			toY = y;
			if(objFire.x > obj_BeFire.x){
				x = objFire.x;
				toX = x - rangeSkill;
				dir = 2;
			}else{
				x = objFire.x;
				toX = x + rangeSkill;
				dir = 0;
			}
		}else{
			y -= 10;
			toY = y;
			if(x > obj_BeFire.x){
				toX = x - rangeSkill;
				dir = 2;
			}else{
				toX = x + rangeSkill;
				dir = 0;
			}
		}
		ftam = 0;
		vMax = 7;
		create_Arrow(vMax, null);
	}
	/// <summary>
	/// Each entry not yet hit is tested against a 20x20 box at the wave's position. setshowHp marks
	/// a hit entry, so each victim is hit only once as the wave passes. When the wave reaches toX,
	/// an end effect spawns and the effect is removed.
	/// </summary>
	void upd_sword_mattrang(){
		moveTo_xy(toX,toY,-1,-1);
		for (int i = 0; i < vec_ObjBeFire.size(); i++) {
			Object_Effect_Skill objEF = (Object_Effect_Skill)vec_ObjBeFire.elementAt(i);
			if(!objEF.isSet_GetHit){
				MainObject objBef = MainObject.get_Object (objEF.id,objEF.typeObj);
				if(objBef == null)
					continue;
				if(CRes.checkCollides(x, y,20,20,
					objBef.x, objBef.y,objBef.w,objBef.h)){
					GameScreen.addEffectEnd(0,objBef.x,y,0,0);
					objBef.setAction(3, 11);
					setshowHp(objEF);
					ftam = 1;
				}

			}
			if(x == toX){
				GameScreen.addEffectEnd(0,x,y,0,0);
				removeEff();
			}
		}
	}
	void pnt_sword_mattrang(mGraphics g){
		fraImgEff.drawFrameEffectSkill(ftam,x,y,dir,mGraphics.VCENTER|mGraphics.HCENTER,g);
	}
	#endregion
		
	#region effBongngusac
	/// <summary>
	/// Creates five orbs with their own images, fanned vertically at offsets -16, -8, 0, +8 and +16
	/// around the start point. sub runs against moveX, so with moveX 30 the x offsets are -6, -2,
	/// 0, -2, -6 and the outer orbs trail behind. Each orb homes for fRe = 60 of its own ticks.
	/// n_dame_show 5 splits the damage into fifths.
	/// </summary>
	void crt_staff_bongngusac(){
		n_dame_show = 5;

		for (int i = 0; i < 5; i++) {
			Point o = new Point();
			int moveX = dir_nguoc == 0 ? 30 : -30;
			int newX = x + moveX;
			int newY = y;
			if(!isXY){
				moveX = objFire.Direction == 0 ? 30 : -30;
				newX = objFire.x + moveX;
				newY = objFire.y + objFire.dy - objFire.h/2;
			}
			int sub = moveX < 0 ? 2 : -2;
			int hShake = 8;
			if(i == 0){
				o.fraImgEff = new FrameImage(134);
				o.x = newX + 3*sub;
				o.y = newY + 2*-hShake;
			}
			if(i == 1){
				o.fraImgEff = new FrameImage(135);
				o.x = newX + sub;
				o.y = newY + -hShake;
			}
			if(i == 2){
				o.fraImgEff = new FrameImage(20);
				o.x = newX;
				o.y = newY;
			}
			if(i == 3){
				o.fraImgEff = new FrameImage(136);
				o.x = newX + sub;
				o.y = newY + hShake;
			}
			if(i == 4){
				o.fraImgEff = new FrameImage(137);
				o.x = newX + 3*sub;
				o.y = newY + 2*hShake;
			}
 			o.fRe = 60;
			o.vMax = 30;
			o.fSmall = 15;
			createDanFocus(true, 0, o);
			o.frame = 0;
			VecEff.addElement(o);
		}
	}
	/// <summary>
	/// Each orb steers toward the target while p.f &lt; fRe. When p.f exceeds fRe, the orb is
	/// removed, an impact plays and setshowHp runs for the target's entry. At exactly p.f == fRe
	/// neither branch runs. The effect ends when the last orb is gone.
	/// </summary>
	void upd_staff_bongngusac(){
		for (int i = 0; i < VecEff.size(); i++) {
			Point p = (Point)VecEff.elementAt(i);
			p.f++;
			if(p.f < p.fRe){
				updateAngleXP(p.fSmall,obj_BeFire, p);
				p.frame = 0;
			}
			if(p.f > p.fRe){
				VecEff.removeElement(p);
				i--;

				GameScreen.addEffectEnd(16,obj_BeFire.x,p.y,0,dir);
				obj_BeFire.setAction(3, 12);
				Object_Effect_Skill o = Object_Effect_Skill.getObj_Eff(vec_ObjBeFire, obj_BeFire.ID, obj_BeFire.typeObject);
				setshowHp(o);

			}
			if(VecEff.size() == 0){
				removeEff();
			}
		}
	}
	void pnt_staff_bongngusac(mGraphics g){
		for (int i = 0; i < VecEff.size(); i++) {
			Point p = (Point)VecEff.elementAt(i);
			p.fraImgEff.drawFrameEffectSkill(p.frame,
				p.x,p.y,0,mGraphics.VCENTER | mGraphics.HCENTER,g);
		}
	}
	#endregion

	#region effGiaiPhongSucManh
	/// <summary>
	/// Two-stage: the first timed expiry only restarts it, and on the next update the second stage
	/// spawns effect 40 again and removes the effect.
	/// </summary>
	void crt_staff_giaiphongsucmanh(){
		fraImgEff = new FrameImage(152);
		isUpdateRemove = true;
		fMove = 10;
		GameScreen.addEffectEnd(40,obj_BeFire.x,obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h/2,0,0);
	}
	void upd_staff_giaiphongsucmanh(){
		if(isUpdateRemove){

		}else{
			GameScreen.addEffectEnd(40,obj_BeFire.x,obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h/2,0,0);
			removeEff();
		}
	}
	/// <summary>
	/// Alternates frames 0 and 1 once f passes fMove; the restart at f 0 blanks it for 10 ticks.
	/// </summary>
	void pnt_staff_giaiphongsucmanh(mGraphics g){
		if(f > fMove){
			fraImgEff.drawFrame(f/n_frame%2,
				obj_BeFire.x, obj_BeFire.y + 5,0,33,g);
		}
	}
	#endregion

	#region effTelePathied
	/// <summary>
	/// One-shot: spawns 118, or 126 for the _dien variant, at the target's mid-height and ends on
	/// the first update.
	/// </summary>
	void upd_staff_phapthuat(){
		x = obj_BeFire.x;
		y = obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h/2;
		short typeEndEff = 118;
		if(typeEffect == atk_staff_phapthuat_dien){
			typeEndEff = 126;
		}
		GameScreen.addEffectEnd(typeEndEff,x,y,0,0);
		removeEff();
	}
	#endregion

	#region effTichTu
	/// <summary>
	/// Positions the effect one frame height above the target's head. fRemove = 20 + 2 * nFrame
	/// lets the main animation play once at 2 ticks per frame after f 20; for example, 8 frames
	/// give fRemove 36. fPlay 110 only matters if checkPlayEff suppresses the effect.
	/// </summary>
	void crt_staff_tichtu(){
		fPlay = 110;
		fraImgEff = new FrameImage(56);
		fraImgSubEff = new FrameImage(45);
		fraImgSub2Eff = new FrameImage(147);
		fRemove = 20 + 2*fraImgEff.nFrame;
		x = obj_BeFire.x;
		y = obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h - fraImgEff.frameHeight;
	}
	void upd_staff_tichtu(){
		// Effect 122 spawns on every third game tick during the first 10 ticks, and 129 spawns
		// once at f 24.
		if(f < 10 && GameCanvas.gameTick%3 == 0){
			GameScreen.addEffectEnd(122,x,y,0,0);
		}
		if(f == 24){
			GameScreen.addEffectEnd(129,x,y,0,0);
		}
		if(f > fRemove){
			removeEff();
		}
	}
	void pnt_staff_tichtu(mGraphics g){
		// Before f 20, the two charge images alternate on each game tick; their frames advance
		// until f 10 and then hold on frame 0. After that the main image plays.
		if(f < fRemove){
			if(f >= 20){
				if(fraImgEff != null)
					fraImgEff.drawFrameEffectSkill(f/2 % fraImgEff.nFrame, x, y, 5,3,g);
			}else{
				int fr = f/2 % fraImgEff.nFrame;
				if(f > 10){
					fr = 0;
				}
				if(GameCanvas.gameTick%2 == 0){
					if(fraImgSubEff != null)
						fraImgSubEff.drawFrameEffectSkill(fr, x, y, 5,3,g);
				}else{
					if(fraImgSub2Eff != null)
						fraImgSub2Eff.drawFrameEffectSkill(fr, x,y, 5,3,g);
				}
			}
		}
	}
	#endregion
	
	#region effTuTruong
	/// <summary>
	/// t is a vertical offset that starts at minus half the target's height.
	/// </summary>
	void crt_eff_tutruong(){
		fraImgEff = new FrameImage(162);
		isAdd_SubEff = false;

		t = -obj_BeFire.h/2;
	}
	/// <summary>
	/// Runs t up to 20 and then resets it, following the target. With h 40, t cycles from -20 to
	/// 20, and pnt_eff_tutruong draws only while t &lt; 5, so 25 of every 41 ticks are visible.
	/// </summary>
	void upd_eff_tutruong(){
		int indexY = obj_BeFire.y + obj_BeFire.dy;
		t ++;
		if(t > 20){
			t = -obj_BeFire.h/2;
		}
		x = obj_BeFire.x;
		y = indexY + t;
	}
	void pnt_eff_tutruong(mGraphics g){
		if(t < 5){
			fraImgEff.drawFrameEffectSkill(f/n_frame%fraImgEff.nFrame,
				x, y,0,33,g);
		}
	}
	#endregion
	
	#region effRinBac
	/// <summary>
	/// Starts at the camera's top edge above the target and falls to the first solid tile found by
	/// scanning down in one-tile steps, up to the screen height. If no solid tile is found, toY is
	/// left unchanged. Speed is random between 7 and 13.
	/// </summary>
	void crt_axe_riubac(){
		fRemove = 30;
		ftam = fRemove;
		
		fraImgEff = new FrameImage(160);
		isAdd_SubEff = false;
		
		x = obj_BeFire.x;
		y = MainScreen.cameraMain.yCam;
		toX = obj_BeFire.x;
		for (int i = 0; i < MotherCanvas.h; i += LoadMap.wTile) {
			if(GameCanvas.loadmap.isBlock(obj_BeFire.x, obj_BeFire.y + i)){
				int toY1 = (obj_BeFire.y + i)/LoadMap.wTile*LoadMap.wTile;
				toY = toY1;
				break;
			}
		}
		
		int speed = CRes.random(7,13);
		create_Speed_Time(speed, toX, toY);
	}
	void upd_axe_riubac(){
		// isAdd_SubEff is reused as a phase flag here: false while falling, true after landing.
		if(!isAdd_SubEff){
			moveTo_xy(toX,toY,fMove,-1);

			// A flying target is dragged down with the axe once the axe passes below it.
			if(CatalogyMonster.isMon_Fly(obj_BeFire.typeMove) && y > obj_BeFire.y){
				obj_BeFire.y = y;
			}
			
			// On arrival, effect 52 spawns and f restarts. Two ticks later, 132 spawns and the
			// effect ends.
			if(x == toX && y == toY){
				GameScreen.addEffectEnd(52,x,y,0,0);
				isAdd_SubEff = true;
				f = 0;
			}

		}else{
			if(f > 2){
				GameScreen.addEffectEnd(132,x,y,0,0);
				removeEff();
			}
		}
	}
	void pnt_axe_riubac(mGraphics g){
		// Drawn only while f < 30; f counts from creation during the fall and restarts on landing.
		if(f < fRemove){
			fraImgEff.drawFrame(0,x,y,0,33,g);
		}
	}
	#endregion

	/// <summary>
	/// Reuses the thienthach routines completely.
	/// </summary>
	void crt_axe_riulua(){
		crt_thienthach();
	}
	void upd_axe_riulua(){
		upd_thienthach();
	}
	void pnt_axe_riulua(mGraphics g){
		pnt_thienthach(g);
	}

	#region effRiuDianguc
	/// <summary>
	/// Starts at the attacker and flies at speed 10 toward the target, facing it. It differs from
	/// banhxelua only in speed and in the 118 passed to moveTo_xy, where banhxelua passes -1.
	/// </summary>
	void crt_axe_riudianguc(){
		if(!isXY){
			x = objFire.x;
			y = objFire.y + objFire.dy - 10;
			if(objFire.x > obj_BeFire.x){
				dir = 2;
			}else{
				dir = 0;
			}
		}
		ftam = 0;
		vMax = 10;
		fraImgEff = new FrameImage(140);
		create_Arrow(vMax, obj_BeFire);
	}
	void upd_axe_riudianguc(){
		moveTo_xy(toX,toY, 0, 118);
	}
	void pnt_axe_riudianguc(mGraphics g){
		if(f < fMove)
			return;
		fraImgEff.drawFrameEffectSkill(f/2 % fraImgEff.nFrame,x,y,dir,3,g);
	}
	void crt_axe_banhxelua(){
		if(!isXY){
			x = objFire.x;
			y = objFire.y + objFire.dy - 10;
			if(objFire.x > obj_BeFire.x){
				dir = 2;
			}else{
				dir = 0;
			}
		}
		ftam = 0;
		vMax = 6;
		fraImgEff = new FrameImage(140);
		create_Arrow(vMax, obj_BeFire);
	}
	void upd_axe_banhxelua(){
		moveTo_xy(toX,toY,0,-1);
	}
	void pnt_axe_banhxelua(mGraphics g){
		if(f < fMove)
			return;
		fraImgEff.drawFrameEffectSkill(f/2 % fraImgEff.nFrame,x,y,dir,3,g);
	}
	#endregion

	#region effMatDatChetChoc
	/// <summary>
	/// Anchors to the first solid tile below the target. fRemove = 3 * nFrame + 20 plays the
	/// animation at 3 ticks per frame and then holds the last frame; for example, 5 frames play
	/// over f 0–14 and hold until 35.
	/// </summary>
	void crt_axe_matdatchetchoc(){
		x = obj_BeFire.x;
		for (int i = 0; i < MotherCanvas.h; i += LoadMap.wTile) {
			if(GameCanvas.loadmap.isBlock(obj_BeFire.x, obj_BeFire.y + i)){
				int toY1 = (obj_BeFire.y + i)/LoadMap.wTile*LoadMap.wTile;
				y = toY1;
				break;
			}
		}
		fraImgEff = new FrameImage(149);
		fRemove = fraImgEff.nFrame*3 + 20;
		GameScreen.addEffectEnd(136,x,y,0,0);
	}
	void upd_axe_matdatchetchoc(){
		if(f > fRemove){
			removeEff();
			// Effect 136 spawns both at creation and at the end.
			GameScreen.addEffectEnd(136,x,y,0,0);
		}
	}
	void pnt_axe_matdatchetchoc(mGraphics g){
		int frame1 = f/3 %fraImgEff.nFrame;
		if(f >= fraImgEff.nFrame*3){
			frame1 = fraImgEff.nFrame-1;
		}
		if(f <= fRemove){
			fraImgEff.drawFrameEffectSkill(frame1,x,y,dir,33,g);
		}
	}
	#endregion

	#region effThanhKiemKhi
	/// <summary>
	/// Same launch as crt_atk_phongten, with speed 14 and image 117.
	/// </summary>
	void crt_phongkiemkhi(){
		if(!isXY){
			x = objFire.x + dx_Skill;
			y = objFire.y + objFire.dy + dy_Skill;
		}
		fraImgEff = new FrameImage(117);

		create_Arrow(14,obj_BeFire);
		fMove = 4;
	}
	void upd_phongkiemkhi(){
		moveTo_xy(toX,toY, fMove, 2);
	}
	void pnt_phongkiemkhi(mGraphics g){
		paint_Arrow(g, fraImgEff, frame, x,y, mGraphics.VCENTER|mGraphics.HCENTER, false);
	}
	#endregion
	
	#region effThanhKiemPhep
	/// <summary>
	/// A homing bolt created by createDanFocus, with its frame picked from the travel angle
	/// gocT_Arc. It steers for 60 ticks.
	/// </summary>
	void crt_phongphep(){
		if(!isXY){
			x = objFire.x + dx_Skill;
			y = objFire.y + objFire.dy + dy_Skill;
		}
		fRemove = 60;
		fraImgEff = new FrameImage(19);
		fraImgSubEff = new FrameImage(20);
		vMax = 30;
		createDanFocus(true,objFire);
		frame = setFrameAngle(gocT_Arc);
	}
	void upd_phongphep(){
		if(f < fRemove){
			updateAngleXP(fMove);
			frame = setFrameAngle(gocT_Arc);
		}
		// Ending needs both an empty VecEff and f past fRemove; a trail effect 16 is added on
		// every update regardless.
		if(VecEff.size() == 0 && f > fRemove){
			GameScreen.addEffectEnd(3,obj_BeFire.x,y,0,dir);
			removeEff();
		}
		addSubEffect(16,x,y,4,1,dir);
	}
	void pnt_phongphep(mGraphics g){
		paint_Arrow(g, fraImgEff, frame, x,y, mGraphics.VCENTER|mGraphics.HCENTER, false);
	}
	#endregion
	
	#region effSetPhep
	/// <summary>
	/// Places the origin 50 pixels above the target's head; this is the second assignment to y and
	/// replaces the first. fMove 7 delays the bolt and fRemove 10 ends it.
	/// </summary>
	void crt_phongset(){
		fRemove = 10;
		fMove = 7;
		x = obj_BeFire.x;
		y = MainScreen.cameraMain.yCam + 20;
		y = obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h - 50;
		GameScreen.addEffectEnd(40,x,y,0,dir);
	}
	/// <summary>
	/// From tick 8 on, the bolt is rebuilt every tick from the origin to the target. The endpoint
	/// is the origin plus distance d along angle goc, with the CRes.cos and CRes.sin results
	/// divided by 1000. It ends after tick 10 with impact 126 at the target.
	/// </summary>
	void upd_phongset() {
		if(f > fMove){
			int x0_ = x;
			int y0_ = y;
			int goc = CRes.angle(obj_BeFire.x - x0_, obj_BeFire.y - y0_);
			int d = CRes.abs(MainObject.getDistance(x0_, y0_, obj_BeFire.x, obj_BeFire.y));
			x1000 = x0_ + CRes.cos(goc) * d / 1000;
			y1000 = y0_ + CRes.sin(goc) * d / 1000;
			createLighting(x0_, y0_, x1000, y1000 , true, 30);
		}

		if(f > fRemove){
			GameScreen.addEffectEnd(126,obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy - 5,0,0);
			removeEff();
		}
	}
	void pnt_phongset(mGraphics g){
		// The two colors are handed to paintLighting for the bolt.
		int colora = 0xfff600;
		int colorb = 0xffffff;
		if(f >= fMove){
			if(fraImgEff != null)
				fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, 5,3,g);
			paintLighting(g,colora, colorb);
		}
	}
	#endregion

	#region khibay
	/// <summary>
	/// One-shot: spawns effect 34 on the target and 23 on each victim, then ends; removeEff applies
	/// the AOE damage.
	/// </summary>
	void upd_atk_khoicucdoc(){
		GameScreen.addEffectEnd(34,0,obj_BeFire.x,obj_BeFire.y + obj_BeFire.dy - 5,obj_BeFire,0,0,1000);
		// Entries of vec_ObjBeFire that no longer resolve to an object are skipped.
		for (int i = 0; i < vec_ObjBeFire.size(); i++) {
			MainObject objBef = Object_Effect_Skill.getMainObj(vec_ObjBeFire,i);
			if(objBef == null)
				continue;
			GameScreen.addEffectEnd(23,objBef.x,objBef.y + objBef.dy - objBef.h/2,0,0);
		}
		removeEff();
	}	

	/// <summary>
	/// One-shot: spawns effect 23 on the target and ends on the first update.
	/// </summary>
	void upd_atk_khoidoc(){
		GameScreen.addEffectEnd(23,obj_BeFire.x,obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h/2,0,0);
		removeEff();
	}
	#endregion

	#region ĐiệnCôngPhá
	/// <summary>
	/// Spawns effect 137 at the target at creation; the update then only waits 10 ticks. As an AOE
	/// type, its removal applies damage to every listed victim.
	/// </summary>
	void crt_atk_diencongpha(){
		fRemove = 10;
		fMove = 7;

		x = obj_BeFire.x;
		y = obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h/2;
		GameScreen.addEffectEnd(137,x,y,0,dir);
	}
	void upd_atk_diencongpha() {
		if(f > fRemove){
			removeEff();
		}
	}
	#endregion

	#region overPower
	/// <summary>
	/// Sets the image, trail type and end type for the variant, then flies at speed 6 from the
	/// attacker's mid-height toward the target.
	/// </summary>
	void crt_overpower(){
		if(typeEffect == overpower_arrow){
			fraImgEff = new FrameImage(184);
			typeSubEff = 22;
			typeEndEff = 145;
		}
		else if(typeEffect == overpower_axe){
			fraImgEff = new FrameImage(185);
			typeSubEff = 142;
			typeEndEff = 119;
		}else if(typeEffect == overpower_sword){
			fraImgEff = new FrameImage(187);
			typeSubEff = 143;
			typeEndEff = 30;
		}
		else if(typeEffect == overpower_staff){
			fraImgEff = new FrameImage(189);
			typeSubEff = 144;
			typeEndEff = 118;
		}

		if(!isXY){
			x = objFire.x;
			y = objFire.y + objFire.dy - objFire.h/2;
			if(objFire.x > obj_BeFire.x){
				dir = 2;
			}else{
				dir = 0;
			}
		}
		vMax = 6;
		create_Arrow(vMax, obj_BeFire);
		fMove = 2;
	}
	void upd_overpower(){
		moveTo_xy(toX,toY,fMove,typeEndEff);

		addSubEffect(typeSubEff,x,y,4,1,dir);
	}
	void pnt_overpower(mGraphics g){
		paint_Arrow(g, fraImgEff, frame, x,y, mGraphics.VCENTER|mGraphics.HCENTER, false);
	}
	#endregion

	#region rìuphatno
	/// <summary>
	/// One-shot: spawns 129 at the attacker and 119 on each victim that still resolves, then ends;
	/// removeEff applies the AOE damage.
	/// </summary>
	void upd_axe_phatno(){
		GameScreen.addEffectEnd(129,objFire.x, objFire.y + objFire.dy - objFire.h/2,0,0);
		for (int i = 0; i < vec_ObjBeFire.size(); i++) {
			Object_Effect_Skill objEF = (Object_Effect_Skill)vec_ObjBeFire.elementAt(i);
			MainObject objBef = MainObject.get_Object(objEF.id, objEF.typeObj);
			if(objBef == null)
				continue;
			GameScreen.addEffectEnd(119,objBef.x,objBef.y + objBef.dy - objBef.h/2,0,0);
		}
		removeEff();
	}
	/// <summary>
	/// Same pattern as upd_axe_phatno, using 148 at the attacker and 118 on each victim.
	/// </summary>
	void upd_axe_bungchay(){
		GameScreen.addEffectEnd(148,objFire.x, objFire.y + objFire.dy - objFire.h/2,0,0);
		for (int i = 0; i < vec_ObjBeFire.size(); i++) {
			Object_Effect_Skill objEF = (Object_Effect_Skill)vec_ObjBeFire.elementAt(i);
			MainObject objBef = MainObject.get_Object(objEF.id, objEF.typeObj);
			if(objBef == null)
				continue;
			GameScreen.addEffectEnd(118,objBef.x,objBef.y + objBef.dy - objBef.h/2,0,0);
		}
		removeEff();
	}
	#endregion

	#region hoinangluong
	/// <summary>
	/// Effect 141 spawns on the attacker every 20 game ticks; only the timer ends this effect.
	/// </summary>
	void upd_arrow_hoinangluong(){
		if(GameCanvas.gameTick%20 == 0)
			GameScreen.addEffectEnd(141,0,objFire.x,objFire.y + objFire.dy + objFire.dy - 10,0,0);
	}
	#endregion

	#region phapthuat-dien
	/// <summary>
	/// Lifetime is a random 15 to 20 ticks plus fMove 1; nothing is drawn before fMove.
	/// </summary>
	void crt_atk_lighting(){
		fraImgEff = new FrameImage(191);
		fraImgSubEff = new FrameImage(192);

		fMove = 1;
		fRemove = CRes.random(15,20) + fMove;

	}
	void upd_atk_lighting() {
		if(f > fRemove){
			removeEff();
		}
	}
	void pnt_atk_lighting(mGraphics g){
		if(f < fMove)
			return;
		paint_Magic_Judgment(g,fraImgEff, obj_BeFire.x, obj_BeFire.y, fraImgSubEff);
	}
	#endregion

	#region muabang
	/// <summary>
	/// Drops 3 to 5 shards from the camera's top edge around the target's x. Each shard waits up to
	/// ftam ticks before falling. Its frame sets the speed class: frame 0 falls at 9–12, frames 1
	/// and 2 at 6–8, others at 3–5. The first vy assignment is always replaced by one of these.
	/// </summary>
	void crt_muabang(){
		fraImgEff = new FrameImage(77);
		int n = CRes.random(3, 5);
		x = obj_BeFire.x;
		y = MainScreen.cameraMain.yCam;
		for (int i = 0; i < n; i++) {
			Point p = new Point();
			p.x = x + CRes.random_Am_0(20);
			p.y = y + CRes.random_Am_0(13);
			p.toY = obj_BeFire.y;
			p.frame = CRes.random(0,fraImgEff.nFrame);
			p.dis = CRes.random(2);
			p.ftam = CRes.random(15);
			p.vy = -CRes.random(6,9);
			if(p.frame == 0){
				p.vy = CRes.random(9,12);
			}else if(p.frame == 1 || p.frame == 2){
				p.vy = CRes.random(6,8);
			}else{
				p.vy = CRes.random(3,5);
			}
			VecEff.addElement(p);
		}
	}
	void upd_muabang(){
		for (int i = 0; i < VecEff.size(); i++) {
			Point p = (Point)VecEff.elementAt(i);
			p.f++;
			// After its delay, a shard moves and accelerates by 1 per tick. It is removed with a
			// splash on water, or with effect 30 when it hits a block while falling within 20
			// pixels above the target's y. The effect ends once no shards remain.
			if(p.f >= p.ftam){
				p.update_not_f();
				p.vy++;
				if(GameCanvas.loadmap.isWater(p.x,p.y)){
					short type = Effect_End.setSmokeWater();
					GameScreen.addEffectEnd(type,p.x,p.y,0,dir);
					VecEff.removeElementAt(i);
					i--;
				}
				if(p.y > p.toY - 20 && GameCanvas.loadmap.isBlock(p.x,p.y)&& p.vy >0){
					GameScreen.addEffectEnd(30,p.x,p.y,0,dir);
					VecEff.removeElementAt(i);
					i--;
				}

			}
			if(VecEff.size() == 0){
				removeEff();
			}
		}
	}
	void pnt_muabang(mGraphics g){
		for (int i = 0; i < VecEff.size(); i++) {
			Point p = (Point)VecEff.elementAt(i);

			// A shard stays invisible during its start delay.
			if(p.f >= p.ftam && fraImgEff != null){
				fraImgEff.drawFrameEffectSkill(p.frame,p.x,p.y,0,33,g);
			}
		}
	}
	#endregion
	
	#region thienthach
	/// <summary>
	/// Starts 10 to 20 pixels behind the attacker, or relative to the explicit point using
	/// dir_nguoc, at the camera's top edge. It spawns 3 to 5 meteors, each shifted 20 to 30 pixels
	/// toward the target. Landing points are spread by dis: with num 4 and 25, dis = 50, so targets
	/// fall near x - 50, -30, -10 and +10 when moving right.
	/// </summary>
	void crt_thienthach(){
		fRemove = 60;
		fraImgEff = new FrameImage(196);
		if(!isXY){
			x = objFire.x + (objFire.Direction == 0 ? -CRes.random(10,20) : CRes.random(10,20));
		}else{
			x += (dir_nguoc == 0 ? -CRes.random(10,20) : CRes.random(10,20));
		}
		y = MainScreen.cameraMain.yCam;
		
		int num = CRes.random(3,5);
		int dis = num*CRes.random(20,30)/2;
		for (int i = 0; i < num; i++) {
			Point p = new Point();
			p.dir = x>obj_BeFire.x ? 2 : 0;
			p.x = x + CRes.random(20,30)*(p.dir == 0 ? 1 : -1);
			p.y = y - CRes.random(20,30);
			p.frame = CRes.random(0,3);
			p.vMax = CRes.random(7,10);
			if(p.frame == 0){
				p.vMax = CRes.random(10,13);
			}
			p.toX = obj_BeFire.x + (p.dir == 0 ? i*CRes.random(20,21) - dis : 
				i*-CRes.random(20,21) + dis);
			p.toY = (int)(obj_BeFire.y);

			create_Arrow(p.vMax, null, false, p);
			p.fRe = fRemove;
			VecEff.addElement(p);
		}
	}
	/// <summary>
	/// A meteor within 20 pixels of its target whose next step enters a block snaps to the tile top
	/// and bursts there (134 for frame 0, otherwise 133). Otherwise it moves, and while the target
	/// is alive it bursts at toY when within one step or past fRe. The effect ends when none remain
	/// or after 60 ticks.
	/// </summary>
	void upd_thienthach(){
		for (int i = 0; i < VecEff.size(); i++) {
			Point objEF = (Point)VecEff.elementAt(i);
			if(objEF == null)
				continue;

			bool addEff = true;

			if(CRes.abs(objEF.x - objEF.toX) < 20 && CRes.abs(objEF.y - objEF.toY) < 20){
				if(GameCanvas.loadmap.isBlock(objEF.x + (int)objEF.vx, objEF.y + (int)objEF.vy)){
					int toyy = (objEF.y + (int)objEF.vy)/LoadMap.wTile;
						objEF.y = toyy*LoadMap.wTile;
						objEF.vy = 0;
						objEF.f = objEF.fRe;
						addEff = false;
					int type1 = 133;
					if(objEF.frame == 0){
						type1 = 134;
					}
					int indexY = addEff ? objEF.toY : objEF.y;
					GameScreen.addEffectEnd(type1,objEF.x,indexY,0,0);

					VecEff.removeElement(objEF);
					i--;
					continue;
				}
			}


			objEF.update();
	
			if(!obj_BeFire.isDie){
				if((CRes.abs(objEF.x - objEF.toX) < CRes.abs(objEF.vMax) && CRes.abs(objEF.y - objEF.toY) < CRes.abs(objEF.vMax) ) ||
					 objEF.f > objEF.fRe){
					
					int type1 = 133;
					if(objEF.frame == 0){
						type1 = 134;
					}
					int indexY = addEff ? objEF.toY : objEF.y;
					GameScreen.addEffectEnd(type1,objEF.x,indexY,0,0);

					VecEff.removeElement(objEF);
					i--;
				}

			}
		}
		if(VecEff.size() == 0 || f > fRemove){
			removeEff();
		}

	}
	void pnt_thienthach(mGraphics g){
		if(f <fRemove){
		for (int i = 0; i < VecEff.size(); i++) {
			Point p = (Point)VecEff.elementAt(i);
			// The frame alternates between p.frame and p.frame + 4 every 2 ticks of p.f; for
			// example, frame 1 gives 1, 1, 5, 5, and so on.
			fraImgEff.drawFrame(p.frame + p.f/2%2*4,p.x,p.y,
				p.dir,3, g);
			}
		}
	}
	#endregion

	#region phanSet
	/// <summary>
	/// Same timing as crt_atk_lighting, but with fMove 10, so it stays hidden for the first 10
	/// ticks.
	/// </summary>
	void crt_atk_staff_phanset(){
		fraImgEff = new FrameImage(53);
		fraImgSubEff = new FrameImage(54);
		
		fMove = 10;
		fRemove = CRes.random(15,20) + fMove;

	}
	void upd_atk_staff_phanset() {
		if(f > fRemove){
			removeEff();
		}
	}
	void pnt_atk_staff_phanset(mGraphics g){
		if(f < fMove)
			return;
		paint_Magic_Judgment(g,fraImgEff, obj_BeFire.x, obj_BeFire.y, fraImgSubEff);
	}
	#endregion
	#region boss_khi_nokhi
	/// <summary>
	/// Draws no frame image; it spawns 205 and 31 on every 20th game tick and two side 205s on
	/// every 50th, so all four appear on multiples of 100.
	/// </summary>
	void pnt_boss_khi_nokhi(mGraphics g){
		if(GameCanvas.gameTick % 20 == 0)
		{
			GameScreen.addEffectEnd(205, obj_BeFire.x, obj_BeFire.y, levelPaint, 0);
			GameScreen.addEffectEnd(31, obj_BeFire.x, obj_BeFire.y + 5, levelPaint, 0);
		}
		if(GameCanvas.gameTick % 50 == 0)
		{
			GameScreen.addEffectEnd (205, obj_BeFire.x - 10, obj_BeFire.y, levelPaint, 0);
			GameScreen.addEffectEnd (205, obj_BeFire.x + 10, obj_BeFire.y, levelPaint, 0);
		}
	}


	#endregion
	void crt_(){
	}
	void upd_(){
	}
	void pnt_(mGraphics g){
	}
}
