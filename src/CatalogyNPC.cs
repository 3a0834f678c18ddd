/// <summary>
/// Frame tables of NPCs and quest objects drawn from one vertical sprite strip. A table holds one
/// row per action (0 stand, 1 move, 2 special, 3 hurt, 4 dead, 5 unused, 6 fall, 7 unused) and
/// each row lists the strip frame shown on each tick; the drawing code resets to frame 0 when a
/// strip has a single frame.
/// </summary>
public class CatalogyNPC
{
    /// <summary>
    /// Two-frame idle and walk; the special action shows a third frame.
    /// </summary>
    private static readonly sbyte[][] mActionNormal = new sbyte[][]
    {
        new sbyte[] { 0, 0, 0, 0, 0, 1, 1, 1, 1, 1 },
        new sbyte[] { 0, 0, 1, 1 },
        new sbyte[] { 0, 0, 0, 2, 2, 2, 1, 1, 1, 2, 2, 2 },
        new sbyte[] { 0, 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 }
    };

    /// <summary>
    /// Bird (typeMove 7): perched, flying, and a pecking action that plays once when collected.
    /// </summary>
    private static readonly sbyte[][] mActionBird = new sbyte[][]
    {
        new sbyte[] { 0, 0, 0, 0, 1, 1, 1, 1 },
        new sbyte[] { 2, 2, 3, 3 },
        new sbyte[] { 4, 4, 5, 5, 4, 4, 5, 5 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 2, 2, 3, 3 },
        new sbyte[] { 0 }
    };

    /// <summary>
    /// Opening object (typeMove 9): shut, then the opening frames, of which the last is held.
    /// </summary>
    private static readonly sbyte[][] mActionOpen = new sbyte[][]
    {
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0, 0, 0, 1, 1, 1, 2, 2, 2 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 }
    };

    /// <summary>
    /// Object eaten away by hits (typeMove 11): whole (action 0), half (2) and nearly gone (3).
    /// </summary>
    private static readonly sbyte[][] mActionEaten = new sbyte[][]
    {
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 1 },
        new sbyte[] { 2 },
        new sbyte[] { 2 },
        new sbyte[] { 0 },
        new sbyte[] { 0 },
        new sbyte[] { 0 }
    };

    /// <summary>
    /// The frame table for a movement type. Types without their own table share the normal
    /// one.
    /// </summary>
    public static sbyte[][] setMAction(sbyte typeMove)
    {
        switch (typeMove)
        {
            case 7:
                return CatalogyNPC.mActionBird;
            case 9:
                return CatalogyNPC.mActionOpen;
            case 11:
                return CatalogyNPC.mActionEaten;
            default:
                return CatalogyNPC.mActionNormal;
        }
    }
}
