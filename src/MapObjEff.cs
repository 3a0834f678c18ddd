/// <summary>
/// Keeps a static list of pending map effects, each drawing a warning at its position while stt is
/// 0. Callers add entries with addMapObjEff, then run upd_vec and pnt_vec each frame. When an
/// effect with a given id should go off, set_stt_vec sets its stt, marks it and launches the skill
/// effect through GameScreen.addEffectSkill. The next upd_vec removes marked entries, and also
/// entries whose firing object has died.
/// </summary>
public class MapObjEff : AvMain
{
	public const sbyte SPEC_ATK_NON = -1;

	public const sbyte SPEC_ATK_CHARGE = 0;

	public const sbyte SPEC_ATK_ACTION = 1;

	public static mVector vecMapObj_eff = new mVector();

	public short id;

	public short idSkill;

	public int x;

	public int y;

	public int w;

	public int h;

	public int f;

	public sbyte stt;

	public MainObject objFire;

	private bool isaddEff;

	public MapObjEff(short id, short idSkill, MainObject objFire, int x, int y, int w)
	{
		this.id = id;
		this.idSkill = idSkill;
		this.objFire = objFire;
		this.x = x;
		this.y = y;
		this.w = w;
		this.isaddEff = false;
		this.stt = 0;
	}

	public override void update()
	{
		// f counts frames and wraps back to 0 after 19999.
		this.f++;
		if (this.f > 19999)
		{
			this.f = 0;
		}
		if (this.objFire != null && this.objFire.isDie)
		{
			this.isaddEff = true;
		}
	}

	public override void paint(mGraphics g)
	{
		// Only stt 0 draws the warning; any other stt draws nothing.
		if (this.stt == 0)
		{
			this.paintWarning(g, this.x, this.y, this.w);
		}
	}

	public static void addMapObjEff(short id, short idSkill, MainObject objFire, int x, int y, int w)
	{
		MapObjEff mapObjEff = new MapObjEff(id, idSkill, objFire, x, y, w);
		MapObjEff.vecMapObj_eff.addElement(mapObjEff);
	}

	public static void upd_vec()
	{
		for (int i = 0; i < MapObjEff.vecMapObj_eff.size(); i++)
		{
			MapObjEff mapObjEff = (MapObjEff)MapObjEff.vecMapObj_eff.elementAt(i);
			if (mapObjEff != null)
			{
				mapObjEff.update();
				if (mapObjEff.isaddEff)
				{
					MapObjEff.vecMapObj_eff.removeElement(mapObjEff);
				}
			}
		}
	}

	public static void pnt_vec(mGraphics g)
	{
		for (int i = 0; i < MapObjEff.vecMapObj_eff.size(); i++)
		{
			MapObjEff mapObjEff = (MapObjEff)MapObjEff.vecMapObj_eff.elementAt(i);
			if (mapObjEff != null)
			{
				mapObjEff.paint(g);
			}
		}
	}

	public static void set_stt_vec(short id, sbyte stt)
	{
		for (int i = 0; i < MapObjEff.vecMapObj_eff.size(); i++)
		{
			MapObjEff mapObjEff = (MapObjEff)MapObjEff.vecMapObj_eff.elementAt(i);
			if (mapObjEff != null)
			{
				if (mapObjEff.id == id)
				{
					mapObjEff.stt = stt;
					// The flag lets each entry launch its skill effect at most once. An entry
					// whose firer has already died was flagged by update, so it launches nothing.
					if (!mapObjEff.isaddEff)
					{
						mapObjEff.isaddEff = true;
						// The skill is built from the entry id, and its effect type comes from
						// idSkill.
						MainSkill mainSkill = new MainSkill(id);
						mainSkill.typeEffSkill = mapObjEff.idSkill;
						mVector vLockServer = new mVector();
						GameScreen.addEffectSkill((int)id, mainSkill, mapObjEff.objFire, vLockServer, mapObjEff.x, mapObjEff.y, mapObjEff.w);
					}
				}
			}
		}
	}

	public static void remove_vec()
	{
		MapObjEff.vecMapObj_eff.removeAllElements();
	}
}
