using System;

/// <summary>
/// One hotkey slot of the game screen (Player.hotkeyPlayer, Player.captchaPlayer): a skill or a
/// potion, shown on the matching button (PaintInfoGameScreen.btn_Skill). indexHotKey counts the
/// filled slots of Player.hotkeyPlayer; the filled slots come first. The potions on hotkeys are
/// kept in local storage by template id (SaveRms.saveRMS_itemHotkey).
/// </summary>
public class Hotkey
{
    public static int indexHotKey;

    public MainSkill skill;

    public MainItem itemcur;

    public void setSkill(MainSkill skill, short idIcon)
    {
        this.skill = skill;
        this.skill.idIcon = idIcon;
        this.itemcur = null;
    }

    public void setPotion(MainItem item)
    {
        this.itemcur = item;
        this.skill = null;
    }

    /// <summary>
    /// Empties the slot; a potion on it is no longer marked as on a hotkey.
    /// </summary>
    public void remove_hotItem()
    {
        if (this.itemcur != null)
        {
            this.itemcur.isSetHotKey = false;
        }
        this.itemcur = null;
        this.skill = null;
    }

    /// <summary>
    /// Puts a potion on the first free slot, unless one of its kind (template) is there already,
    /// and saves the potion hotkeys. The potion of that kind in the bag is used when there is one,
    /// so that a potion read from local storage uses the bag's slot.
    /// </summary>
    public static void addHotKeyPotion(MainItem item)
    {
        if (item == null || Player.hotkeyPlayer == null || Hotkey.getIndexPotion(item) >= 0)
        {
            return;
        }
        for (int i = 0; i < Player.vecInventory.size(); i++)
        {
            MainItem it = (MainItem)Player.vecInventory.elementAt(i);
            if (it != null && it.typeObject == item.typeObject && it.idTemplate == item.idTemplate)
            {
                item = it;
                break;
            }
        }
        Player.setHotKey(Hotkey.indexHotKey, null, item);
        SaveRms.saveRMS_itemHotkey();
    }

    /// <summary>
    /// Takes the potion's kind off the hotkeys, moves the filled slots up and saves the potion
    /// hotkeys.
    /// </summary>
    public static void removeHotKeyPotion(MainItem item)
    {
        if (item == null || Player.hotkeyPlayer == null)
        {
            return;
        }
        int index = Hotkey.getIndexPotion(item);
        item.isSetHotKey = false;
        if (index < 0)
        {
            return;
        }
        Player.hotkeyPlayer[index].remove_hotItem();
        PaintInfoGameScreen.btn_Skill[index].removeBtn();
        Hotkey.indexHotKey--;
        Player.sortHotKey();
        Player.sortHotKeySkill();
        SaveRms.saveRMS_itemHotkey();
    }

    /// <summary>
    /// A potion of the bag was read again: the hotkey for its kind now points at it, so its count
    /// and slot are current.
    /// </summary>
    public static void checkUpdatePotion(MainItem potion)
    {
        int index = Hotkey.getIndexPotion(potion);
        if (index < 0)
        {
            return;
        }
        Player.hotkeyPlayer[index].setPotion(potion);
        potion.isSetHotKey = true;
        PaintInfoGameScreen.btn_Skill[index].setBtn(Player.hotkeyPlayer[index]);
    }

    /// <summary>
    /// A potion left the bag: a hotkey for its kind stays, showing none left, as the auto-use
    /// potions do (Player.outOf_auto_mp_hp).
    /// </summary>
    public static void outOf_Potion(MainItem item)
    {
        int index = Hotkey.getIndexPotion(item);
        if (index < 0)
        {
            return;
        }
        Player.hotkeyPlayer[index].itemcur.numPotion = 0;
    }

    /// <summary>
    /// Slot holding a potion of the item's kind (same object type and template), or -1.
    /// </summary>
    private static int getIndexPotion(MainItem item)
    {
        if (item == null || Player.hotkeyPlayer == null)
        {
            return -1;
        }
        for (int i = 0; i < Player.hotkeyPlayer.Length; i++)
        {
            MainItem it = Player.hotkeyPlayer[i].itemcur;
            if (it != null && it.typeObject == item.typeObject && it.idTemplate == item.idTemplate)
            {
                return i;
            }
        }
        return -1;
    }
}
