/// <summary>
/// Holds effect templates and the shared effect lists. `EffAtutoTemp` stores, per auto-effect id,
/// its image pieces, frame definitions, the frame order to show and timing values. `EffectManager`
/// is an `mVector` of `MainEffect`, with seven static instances for separate layers. The static
/// `update` advances five of them, leaving out both background lists, and removes an effect once
/// its `isRemove` is set. Painting skips removed effects, and while the loading screen is current
/// only effect types 0, 1, 2, 3 and 150 are drawn.
/// </summary>
public class EffAtutoTemp
{
    public short idEffAuto;

    // each frame will have a component of frame to be able to display the animation
    public ImageInfo[] imginfo;

    // frame for each conversion between frames
    public Frame[] frameEffAuto;

    // frame of displayed image
    public short[] frameRunning;

    // how long to turn images between frames or how long to turn 1 frame for hi
    public long timerequest;

    // storage time for hi to be able to create turnover for skill such as dancing, laughing and laying
    public long timeUse = mSystem.currentTimeMillis();

    public EffAtutoTemp()
    {
    }

    /// <summary>
    /// Indexes `imginfo` directly by frame; a negative or too-large frame throws
    /// `IndexOutOfRangeException`.
    /// </summary>
    public ImageInfo getImgInfo(sbyte frame)
    {
        return this.imginfo[(int)frame];
    }
}


/// <summary>
/// Each instance is a list of `MainEffect`; null entries are skipped in every loop.
/// </summary>
public class EffectManager : mVector
{
    public static EffectManager lowEffects = new EffectManager();
    public static EffectManager hiEffects = new EffectManager();
    public static EffectManager vecEffNum = new EffectManager();
    public static EffectManager bombEff = new EffectManager();
    public static EffectManager vAnimateEffect = new EffectManager();
    public static EffectManager vBgAnimateEffect = new EffectManager();
    public static EffectManager vBgAnimateEffect_2 = new EffectManager();

    public EffectManager()
    {
    }
    /// <summary>
    /// Walks backward so `removeElementAt(i)` only shifts elements already visited. A flagged
    /// effect is updated once more and then removed in the same pass.
    /// </summary>
    public void updateAll()
    {
        for (int i = size() - 1; i >= 0; i--)
        {
            MainEffect m = (MainEffect)elementAt(i);
            if (m != null)
            {
                m.update();
                if (m.isRemove)
                {
                    removeElementAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Advances the hi, low, number, bomb and animation lists in that order; the two background
    /// lists are not advanced here.
    /// </summary>
    public static void update()
    {
        hiEffects.updateAll();
        lowEffects.updateAll();
        vecEffNum.updateAll();
        bombEff.updateAll();
        vAnimateEffect.updateAll();
    }

    public static void sizeEff()
    {
    }
    /// <summary>
    /// Draws entries in list order, so later entries paint on top.
    /// </summary>
    public void paintAll(mGraphics g)
    {
        for (int i = 0; i < size(); i++)
        {
            MainEffect m = (MainEffect)elementAt(i);
            if (m != null)
            {
                if (!m.isRemove)
                {
                    if (isEffPaint_LoadingScr(m.typeEffect))
                    {
                        ((MainEffect)elementAt(i)).paint(g);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes the paint level to each live effect, which decides what to draw at that level.
    /// </summary>
    public void paint_lvPaint(mGraphics g, sbyte lvPaint)
    {
        for (int i = 0; i < size(); i++)
        {
            MainEffect m = (MainEffect)elementAt(i);
            if (m != null)
            {
                if (!m.isRemove)
                {
                    ((MainEffect)elementAt(i)).paint_lvPaint(g, lvPaint);
                }
            }
        }
    }

    /// <summary>
    /// Flags each effect before removing it, so code still holding a reference sees `isRemove`;
    /// null entries stay in the list.
    /// </summary>
    public void removeAll()
    {
        for (int i = size() - 1; i >= 0; i--)
        {
            MainEffect m = (MainEffect)elementAt(i);
            if (m != null)
            {
                m.isRemove = true;
                removeElementAt(i);
            }
        }
    }
    /// <summary>
    /// Clears the hi, low, number and bomb lists; the animation and background lists keep their
    /// entries, and `i` is not read.
    /// </summary>
    public static void remove(int i)
    {
        hiEffects.removeAll();
        lowEffects.removeAll();
        vecEffNum.removeAll();
        bombEff.removeAll();
    }

    public static void addHiEffect(MainEffect eff)
    {
        hiEffects.addElement(eff);
    }

    public static void removeHiEffect(MainEffect eff)
    {
        hiEffects.removeElement(eff);
    }

    public static void addLowEffect(MainEffect eff)
    {
        lowEffects.addElement(eff);
    }

    public static void removeLowEffect(MainEffect eff)
    {
        lowEffects.removeElement(eff);
    }

    public static void addNumEffect(MainEffect eff)
    {
        vecEffNum.addElement(eff);
    }

    // BOM - ATK - EFFECT
    public static void addBombEffect(MainEffect eff)
    {
        bombEff.addElement(eff);
    }
    public static void removeBombEffect(MainEffect eff)
    {
        bombEff.removeElement(eff);
    }
    /// <summary>
    /// Calls `removeEff` on every matching effect, not just the first, and leaves the entries in
    /// the list.
    /// </summary>
    public static void setRemoveBombEffect(int typeEff, int id)
    {
        for (int i = 0; i < bombEff.size(); i++)
        {
            MainEffect m = (MainEffect)bombEff.elementAt(i);
            if (m != null && m.typeEffect == typeEff && m.id == id)
                m.removeEff();
        }
    }
    /// <summary>
    /// Returns the first effect with this type and id, skipping those with `isAdd_SpecATK` set;
    /// returns null when none matches.
    /// </summary>
    public static MainEffect getBombEffect(int typeEff, int id)
    {
        for (int i = 0; i < bombEff.size(); i++)
        {
            MainEffect m = (MainEffect)bombEff.elementAt(i);
            if (m != null)
            {
                if (m.isAdd_SpecATK) continue; // hieu ung dac biet cua ATK - skill - k loai vao de k loi
                if (m.typeEffect == typeEff && m.id == id)
                {
                    return m;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// On the loading screen only types 0, 1, 2, 3 and 150 are painted; on any other screen every
    /// type is.
    /// </summary>
    public bool isEffPaint_LoadingScr(int typeEff)
    {
        bool result = false;
        if (GameCanvas.currentScreen == GameCanvas.loadScr)
        {
            if (typeEff == 0
                || typeEff == 2
                || typeEff == 1
                || typeEff == 3
                || typeEff == 150)
                result = true;
        }
        else
        {
            result = true;
        }
        return result;
    }
}
