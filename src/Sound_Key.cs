/// <summary>
/// Names the numeric ids handed to the sound layer: music tracks and sound effects, grouped by name
/// prefix. The 15 that setBoat passes to playMus has the value of MUSIC_OCEAN.
/// </summary>
public class Sound_Key
{
    /// <summary>
    /// Music ids run from 0 to 15 without gaps and are the values passed to mSound.playMus.
    /// </summary>
    public const sbyte MUSIC_BOSS = 0;
    public const sbyte MUSIC_CHAM_PA = 1;
    public const sbyte MUSIC_CHAM_PA_2 = 2;
    public const sbyte MUSIC_CHIEN_TRUONG = 3;
    public const sbyte MUSIC_DAY_BIEN_1 = 4;
    public const sbyte MUSIC_DAY_BIEN_2 = 5;
    public const sbyte MUSIC_HANG_DONG_2 = 6;
    public const sbyte MUSIC_KINH_THANH = 7;
    public const sbyte MUSIC_NUI_CAO = 8;
    public const sbyte MUSIC_NGHIA_DIA = 9;
    public const sbyte MUSIC_RUNG_RAM = 10;
    public const sbyte MUSIC_RUNG_XANH_1 = 11;
    public const sbyte MUSIC_LANG = 12;
    public const sbyte MUSIC_VINH_QUAI_THU = 13;
    public const sbyte MUSIC_VUONG_QUOC_RONG = 14;
    public const sbyte MUSIC_OCEAN = 15;
    /// <summary>
    /// Effect ids restart at 0, so they overlap the music ids; a value only has meaning together
    /// with the group it was taken from. The effect ids run without gaps up to 52.
    /// </summary>
    public const sbyte SOUND_SKILL_AXE_SLASH_1 = 0;
    public const sbyte SOUND_SKILL_AXE_SLASH_2 = 1;
    public const sbyte SOUND_SKILL_BOW_SHOT_1 = 2;
    public const sbyte SOUND_SKILL_BOW_SHOT_2 = 3;
    public const sbyte SOUND_SKILL_SWORD_SLASH_1 = 4;
    public const sbyte SOUND_SKILL_SWORD_SLASH_2 = 5;
    public const sbyte SOUND_SKILL_STAFF_SLASH_1 = 6;
    public const sbyte SOUND_SKILL_STAFF_SLASH_2 = 7;
    public const sbyte SOUND_SKILL_ENEGY_EXPLOSION_HIT = 8;
    public const sbyte SOUND_SKILL_HEAVEN_SWORD_HIT = 9;
    public const sbyte SOUND_SKILL_MELEE_HIT_1 = 10;
    public const sbyte SOUND_SKILL_MELEE_HIT_2 = 11;
    public const sbyte SOUND_SKILL_MELEE_HIT_3 = 12;
    public const sbyte SOUND_SKILL_METEOR_ROCK_HIT = 13;
    public const sbyte SOUND_SKILL_PUNCH_HIT_1 = 14;
    public const sbyte SOUND_SKILL_PUNCH_HIT_2 = 15;
    public const sbyte SOUND_SKILL_PUNCH_HIT_3 = 16;
    public const sbyte SOUND_SKILL_PUNCH_HIT_4 = 17;
    public const sbyte SOUND_SKILL_PUNCH_HIT_5 = 18;
    public const sbyte SOUND_SKILL_REFLECT_DAMAGE_1 = 19;
    public const sbyte SOUND_SKILL_REFLECT_DAMAGE_2 = 20;
    /// <summary>
    /// The SOUND_SPECIAL ids 21–32 continue the skill numbering instead of starting a range of
    /// their own.
    /// </summary>
    public const sbyte SOUND_SPECIAL_AXE_HEAVY_SLASH = 21;
    public const sbyte SOUND_SPECIAL_BOW_LIGHT_SHOT_1 = 22;
    public const sbyte SOUND_SPECIAL_BOW_MULTI_SHOT = 23;
    public const sbyte SOUND_SPECIAL_CHARGE_2 = 24;
    public const sbyte SOUND_SPECIAL_CHARGE_LASER = 25;
    public const sbyte SOUND_SPECIAL_ELECTRIC_1 = 26;
    public const sbyte SOUND_SPECIAL_FIRE_BURNING = 27;
    public const sbyte SOUND_SPECIAL_FLYING_BLADE = 28;
    public const sbyte SOUND_SPECIAL_SPECIAL_SLASH = 29;
    public const sbyte SOUND_SPECIAL_SWORD_ENERGY_SHOT = 30;
    public const sbyte SOUND_SPECIAL_SWORD_SPECIAL_SLASH = 31;
    public const sbyte SOUND_SPECIAL_TRAP_BLADES = 32;
    /// <summary>
    /// Misc and interface sounds follow from 33; the last entry, 52, comes after the equipment and
    /// footstep ids.
    /// </summary>
    public const sbyte SOUND_MISC_BITE_APPLE = 33;
    public const sbyte SOUND_MISC_DRINK_BOTTLE = 34;
    public const sbyte SOUND_MISC_DRINK_WATER = 35;
    public const sbyte SOUND_MISC_ITEM_SPECIAL = 36;
    public const sbyte SOUND_MISC_JUMP_ON_WATER = 37;
    public const sbyte SOUND_MISC_PAGE_TURN = 38;
    public const sbyte SOUND_MISC_CLICK = 39;
    public const sbyte SOUND_MISC_COIN_1 = 40;
    public const sbyte SOUND_MISC_COIN_2 = 41;
    public const sbyte SOUND_MISC_COIN_3 = 42;
    public const sbyte SOUND_JAR_BREAK = 43;
    public const sbyte SOUND_JUMP = 44;
    public const sbyte SOUND_UPGRADE_STONE = 45;
    public const sbyte SOUND_UPGRADE_SUCCESS = 46;
    public const sbyte SOUND_UPGRADE_FAILED = 47;
    public const sbyte SOUND_SELL_BUY_ITEM = 48;
    public const sbyte SOUND_REMOVE_EQUIP = 49;
    public const sbyte SOUND_FOOTSTEPS = 50;
    public const sbyte SOUND_FOOTSTEPS_MOUNT = 51;
    public const sbyte SOUND_SKILL_BOSS_MONKEY = 52;
}
