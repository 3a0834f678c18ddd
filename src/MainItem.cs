/*
 * Holds the data for one item entry (type, ids, prices, stack count, attribute and effect arrays)
 * and draws it in an item cell. Drawing starts from getImage, which picks an icon table by
 * typeObject unless imgPaint was set. paint and paintAllItem then layer the background, icon,
 * bound marker, class marker, count and the animated upgrade border. Tooltip rows build up in
 * vecInfo through setInfoItem, setInfoPotion and setInfoQuest, and every add recomputes hItemInfo.
 * The static tables mNameAttributes and mNameEff are filled by LoadDataAttribute and LoadDataEff,
 * and they must be loaded before any addInfo_Attributes, addInfo_Aff, addInfo_Eff or
 * getInfoEveryWhere call reads them.
 */
using System;

public class MainItem
{
    public const sbyte ID_ITEM_COIN = 13;
    public const sbyte ID_ITEM_EXP = 76;
    public const sbyte ID_ITEM_GEM = 15;
    /// <summary>
    /// setObjType and setServerType convert between two type numberings. The typeObject checks in
    /// this class use the values setObjType returns (3, 4, 5, 6), plus 8.
    /// </summary>
    public const sbyte TYPE_MONEY = 0;
    public const sbyte TYPE_POTION = 1;
    public const sbyte TYPE_ITEM = 2;
    public const sbyte TYPE_QUEST = 3;
    public const sbyte TYPE_POTION_HAIR = 4;
    public const sbyte TYPE_FASHION = 5;
    public const sbyte MONEY_GOLD = 0;
    public const sbyte MONEY_GOLD_PLUS = 1;
    public const sbyte MONEY_GEM = 2;
    public const short ID_GOLD = 69;
    public const short ID_GOLD_PLUS = 68;
    public const short ID_GEM = 209;
    public const sbyte AFF_NONE = 0;
    public const sbyte AFF_PLAYER = 1;
    public const sbyte AFF_MONTER = 2;
    /// <summary>
    /// Used as row ids in vecInfo. setInfoItem and setInfoPotion pass -11 to addInfoPrice, and
    /// removePrice looks for rows with id -10.
    /// </summary>
    public const sbyte PRICE_BUY_INFO = -10;
    public const sbyte PRICE_SELL_INFO = -11;
    public const sbyte SUCCESS = 0;
    public const sbyte FAILED = 1;
    public const sbyte FAILED_PROTEC = 2;
    /// <summary>
    /// Index shared by the star frame, the name text colour and the cell background colour.
    /// </summary>
    public sbyte colorName;
    public sbyte typeObject;
    public sbyte trade;
    public sbyte idClass;
    /// <summary>
    /// Number of star frames that paintName draws before the name.
    /// </summary>
    public sbyte nRare;
    /// <summary>
    /// Stays -1 until set. checkVecEnchantStone reads the values 11 to 14, and Potion.isPotionStone
    /// decides whether the stone layer and cost row appear.
    /// </summary>
    public sbyte typePotion = (sbyte) -1;
    public sbyte typeItem = (sbyte) -1;
    public short idTemplate;
    public short idSlot;
    public short idIcon = (short) -1;
    /// <summary>
    /// Only values above 0 produce a layer. getImageDakham returns null for 0 or -1.
    /// </summary>
    public short idIcon_DaKham = (short) -1;
    public short lv_require;
    public short numPotion;
    public short timeDelayPotion;
    public short partID;
    /// <summary>
    /// Any value above 0 draws the upgrade border. Odd levels draw two trails and even levels draw
    /// one.
    /// </summary>
    public short lv_upGradeItem;
    public short idPaintEquip;
    public short time_use;
    public short enchantPoint;
    public short enchantPointMax;
    public short enchantPointOriginal = (short) 100;
    public int priceSellCoin;
    public int priceBuyCoin;
    public int priceBuyGem;
    public int priceBuySpec;
    /// <summary>
    /// Stack count. paint hides it below 2 unless isAutoUse is set.
    /// </summary>
    public int amount;
    public int expire;
    public int exp;
    public int valueUse;
    public int time_duration;
    public bool isUpdateTem;
    /// <summary>
    /// These strings start as "" so concatenation never meets null. For dayExpired, "" also means
    /// no expiry row is added.
    /// </summary>
    public string name = "";
    public string description = "";
    public string using_name = "";
    public string namepaint = "";
    public string dayExpired = "";
    /// <summary>
    /// Filled by LoadDataAttribute and indexed directly by attribute id. Only getInfoEveryWhere
    /// checks the bound first.
    /// </summary>
    public static MainInfoItem[] mNameAttributes;
    /// <summary>
    /// Filled by LoadDataEff. Lookups go through MainInfoEff.idInfoEff rather than indexing by raw
    /// id.
    /// </summary>
    public static MainInfoEff[] mNameEff;
    public MainInfoItem[] mInfoItem;
    public MainInfoEff[] mEffItem;
    public MainInfoItem[] mAffItem;
    /// <summary>
    /// Six slots, each starting at -1.
    /// </summary>
    public short[] mwearing = new short[6]
    {
      (short) -1,
      (short) -1,
      (short) -1,
      (short) -1,
      (short) -1,
      (short) -1
    };
    /// <summary>
    /// Sort key for SortVecItem_indexSort.
    /// </summary>
    public short indexSort;
    /// <summary>
    /// When set, getImage wraps this image and skips the icon tables.
    /// </summary>
    public mImage imgPaint;
    public bool isAutoUse;
    public bool isSetHotKey;
    /// <summary>
    /// When false, paint draws the item_bound overlay and the info builders add a "(bound)" row.
    /// </summary>
    public bool isCanTrade;
    public bool isShop;
    /// <summary>
    /// Tooltip rows (infoShow objects) in display order. addInfoPrice puts its rows at the front.
    /// </summary>
    public mVector vecInfo = new mVector("vecInfo");
    /// <summary>
    /// Starts at 40 until the first updateHInfo replaces it with rows times text height.
    /// </summary>
    public int hItemInfo = 40;
    public static mHashtable hashItemTem = new mHashtable();
    public static mHashtable hashPotionTem = new mHashtable();
    public static mHashtable hashQuestItemTem = new mHashtable();
    public static mHashtable hashMaterialTem = new mHashtable();

    public MainItem()
    {
    }

    /// <summary>
    /// Sets only the type, template and slot. All other fields keep their initialisers.
    /// </summary>
    public MainItem(sbyte typeObject, short idTemplate, short idSlot)
    {
      this.typeObject = typeObject;
      this.idTemplate = idTemplate;
      this.idSlot = idSlot;
    }

    /// <summary>
    /// Maps 0 to 5, 3 to 6 and 2 to 3. Every other input, 1 included, becomes 4.
    /// </summary>
    public static sbyte setObjType(sbyte typeItem)
    {
      if ((int) typeItem == 0)
        return (sbyte) 5;
      if ((int) typeItem == 3)
        return (sbyte) 6;
      return (int) typeItem == 2 ? (sbyte) 3 : (sbyte) 4;
    }

    /// <summary>
    /// Maps 5 to 0, 6 to 3 and 3 to 2. Every other input, 4 included, becomes 1. This makes a round
    /// trip of setObjType for the inputs 0, 1, 2 and 3. Any other input, such as 7, comes back as 1
    /// (7 to 4 to 1).
    /// </summary>
    public static sbyte setServerType(sbyte typeItem)
    {
      if ((int) typeItem == 5)
        return (sbyte) 0;
      if ((int) typeItem == 6)
        return (sbyte) 3;
      return (int) typeItem == 3 ? (sbyte) 2 : (sbyte) 1;
    }

    public void setImgPaint(mImage img)
    {
      this.imgPaint = img;
    }

    /// <summary>
    /// Returns null when typeObject matches no branch or a lookup throws; the exception is only
    /// logged. Callers treat a null result, or a null img, as still loading and draw the loading
    /// placeholder. Types 4 and 5 share the potion table with kind 2.
    /// </summary>
    public virtual MainImage getImage()
    {
      MainImage mainImage = null;
      try
      {
        if (this.imgPaint == null)
        {
          if ((int) this.typeObject == 5 || (int) this.typeObject == 4)
            mainImage = ObjectData.getImageAll((sbyte) 2, this.idIcon, ObjectData.hashImagePotion);
          else if ((int) this.typeObject == 3)
            mainImage = ObjectData.getImageAll((sbyte) 3, this.idIcon, ObjectData.hashImageItem);
          else if ((int) this.typeObject == 6)
            mainImage = ObjectData.getImageAll((sbyte) 9, this.idIcon, ObjectData.hashImageQuestItem);
          else if ((int) this.typeObject == 8)
            mainImage = ObjectData.getImageAll((sbyte) 15, this.idIcon, ObjectData.hashImageMisc);
        }
        else
          mainImage = new MainImage(this.imgPaint);
      }
      catch (Exception ex)
      {
        mSystem.printlnErr(ex.StackTrace);
      }
      return mainImage;
    }

    /// <summary>
    /// Only typeObject 4, 6 and 8 (potion table) and 3 (item table) give an image, and only when
    /// idIcon_DaKham is above 0. paint asks for it only on type 4, and paintAllItem only for stone
    /// potions.
    /// </summary>
    public virtual MainImage getImageDakham()
    {
      MainImage mainImage = null;
      try
      {
        if ((int) this.idIcon_DaKham > 0)
        {
          if ((int) this.typeObject == 4 || (int) this.typeObject == 6 || (int) this.typeObject == 8)
            mainImage = ObjectData.getImageAll((sbyte) 2, this.idIcon_DaKham, ObjectData.hashImagePotion);
          else if ((int) this.typeObject == 3)
            mainImage = ObjectData.getImageAll((sbyte) 3, this.idIcon_DaKham, ObjectData.hashImageItem);
        }
      }
      catch (Exception ex)
      {
        mSystem.printlnErr(ex.StackTrace);
      }
      return mainImage;
    }

    /// <summary>
    /// Stars overlap by one pixel, since each step is frameWidth - 1. With frameWidth 9 and nRare
    /// 3, stars go at x, x+8 and x+16, and the name at x+25. While the star frame is unloaded, this
    /// call only starts the load and draws nothing; the name appears on a later frame.
    /// </summary>
    public void paintName(mGraphics g, int x, int y, int align)
    {
      if (AvMain.fraStarIcon != null && AvMain.fraStarIcon.imgFrame != null)
      {
        int num = AvMain.fraStarIcon.frameWidth - 1;
        for (int index = 0; index < (int) this.nRare; ++index)
          AvMain.fraStarIcon.drawFrame((int) this.colorName, x + index * num, y + 1, 0, g);
        AvMain.setTextColor(this.colorName, 1).drawString(g, this.namepaint, x + 1 + (int) this.nRare * num, y, align);
      }
      else
        AvMain.fraStarIcon = AvMain.getFraImage("/misc/", "star_icon", 8);
    }

    /// <summary>
    /// Draws in layers: background, stone layer, main icon, bound overlay, class corner, count,
    /// then upgrade border. Later layers cover earlier ones. Icons are anchored at the cell's
    /// middle point (x1, y1).
    /// </summary>
    public virtual void paint(mGraphics g, int x, int y, int wItem, bool isPaintbg, bool isPaintnum)
    {
      MainImage image = this.getImage();
      int x1 = x + wItem / 2;
      int y1 = y + wItem / 2;
      // Coloured background only for typeObject 3 with idClass below 5.
      if ((int) this.typeObject == 3 && isPaintbg && (int) this.idClass < 5)
      {
        g.setColor(AvMain.getColor_ItemBg((int) this.colorName));
        g.fillRect(x + 1, y + 1, wItem - 2, wItem - 2);
      }
      // The stone layer is drawn before the main icon, so the main icon sits on top of it.
      if ((int) this.typeObject == 4)
      {
        MainImage imageDakham = this.getImageDakham();
        if (imageDakham != null && imageDakham.img != null)
          g.drawImage(imageDakham.img, x1, y1, 3);
      }
      if (image != null && image.img != null)
        g.drawImage(image.img, x1, y1, 3);
      else
        AvMain.paintLoadImg(g, -1, x1, y1, 3);
      // The overlay loads lazily, so the frame that starts the load shows no overlay.
      if (!this.isCanTrade)
      {
        if (AvMain.imgItem_bound != null && AvMain.imgItem_bound.image != null)
          g.drawImage(AvMain.imgItem_bound, x + 1, y + 1, 0);
        else
          AvMain.imgItem_bound = AvMain.getImage("/misc/", "item_bound");
      }
      // Marks items meant for class 1 to 4 when the current player has a different class.
      if ((int) this.typeObject == 3 && (int) this.idClass > 0 && (int) this.idClass < 5 && (GameScreen.player != null && (int) GameScreen.player.idClass != (int) this.idClass))
        AvMain.fraCorner.drawFrame(1, x + wItem - AvMain.fraCorner.frameWidth - 1, y + wItem - AvMain.fraCorner.frameHeight - 1, 0, g);
      if (isPaintnum)
      {
        // Type 5 shows its name string in the count corner instead of a number. Type 3 shows no
        // count at all.
        if ((int) this.typeObject == 5)
          mFont.small_yellow.drawString(g, "" + this.name, x + wItem - 2, y + wItem - GameCanvas.hText + 4, 1);
        else if ((int) this.typeObject != 3)
        {
          int num = 2;
          // Auto-use lowers the threshold to 0, so even an empty stack shows its count. At exactly
          // 0 the delay icon is also drawn. Without auto-use, a count of 1 stays hidden.
          if (this.isAutoUse)
          {
            num = 0;
            if ((int) this.numPotion == num)
              g.drawRegion(AvMain.imgDelay, 0, 0, 16, 16, 0, x1, y1, 3);
          }
          if ((int) this.numPotion >= num)
            mFont.small_yellow.drawString(g, "" + CRes.convert1k((int) this.numPotion), x + wItem - 2, y + wItem - GameCanvas.hText + 4, 1);
        }
      }
      if ((int) this.lv_upGradeItem <= 0)
        return;
      sbyte colorUpgradeItem = AvMain.getColor_Item_Upgrade((short) this.lv_upGradeItem);
      // Level 3 gives 2 trails and level 4 gives 1.
      int nline = (int) this.lv_upGradeItem % 2 != 0 ? 2 : 1;
      MainItem.paintUpgradeEffect(x + 1, y + 1, wItem - 2, nline, (int) colorUpgradeItem, g);
    }

    /// <summary>
    /// Here x and y are the icon centre, not a cell corner. The label is placed relative to
    /// MainTab.wItemCur. The upgrade border always uses a fixed 16-pixel box starting at x+1, y+1.
    /// </summary>
    public void paintAllItem(mGraphics g, int x, int y, int w, int lech, sbyte color)
    {
      MainImage image = this.getImage();
      if ((int) this.typeObject == 4 && Potion.isPotionStone((sbyte) this.typePotion))
      {
        MainImage imageDakham = this.getImageDakham();
        if (imageDakham != null && imageDakham.img != null)
          g.drawImage(imageDakham.img, x, y, 3);
      }
      if (image != null && image.img != null)
        g.drawImage(image.img, x, y, 3);
      else
        AvMain.paintLoadImg(g, -1, x, y, 3);
      // Equipment shows "Lv." and its upgrade level. Other types show the stack count, only when
      // it is above 0.
      if ((int) this.typeObject == 3)
        AvMain.setTextColor(color, 0).drawString(g, "Lv." + this.lv_upGradeItem, x + MainTab.wItemCur / 2 - 2, y + MainTab.wItemCur / 2 - 9 - 2, 1);
      else if ((int) this.numPotion > 0)
        AvMain.setTextColor(color, 0).drawString(g, "" + this.numPotion, x + MainTab.wItemCur / 2 - 2, y + MainTab.wItemCur / 2 - 9 - 2, 1);
      if ((int) this.lv_upGradeItem <= 0)
        return;
      sbyte colorUpgradeItem = AvMain.getColor_Item_Upgrade((short) this.lv_upGradeItem);
      int nline = (int) this.lv_upGradeItem % 2 != 0 ? 2 : 1;
      MainItem.paintUpgradeEffect(x + 1, y + 1, 16, nline, (int) colorUpgradeItem, g);
    }

    /// <summary>
    /// Maps a tick to an x offset on a square loop of side wItem with period 4*wItem. The quarters
    /// are: top edge moving right, right edge, bottom edge moving left, and left edge. Subtracting
    /// wSize keeps the segment inside on the right and bottom. For wItem 20, wSize 2 and tick 45:
    /// num is 45, which is in the third quarter, so x = 20 - 5 - 2 = 13.
    /// </summary>
    private static int upgradeEffectX(int tick, int wItem, int wSize)
    {
      int num = tick % (4 * wItem);
      if (0 <= num && num < wItem)
        return num % wItem;
      if (wItem <= num && num < wItem * 2)
        return wItem - wSize;
      if (wItem * 2 <= num && num < wItem * 3)
        return wItem - num % wItem - wSize;
      return 0;
    }

    /// <summary>
    /// Companion to upgradeEffectX. y is 0 on the top edge, rises on the right edge, stays at wItem
    /// - wSize on the bottom, and falls on the left edge. For tick 45 with wItem 20 and wSize 2, y
    /// = 18, so the segment sits at (13, 18).
    /// </summary>
    private static int upgradeEffectY(int tick, int wItem, int wSize)
    {
      int num = tick % (4 * wItem);
      if (0 <= num && num < wItem)
        return 0;
      if (wItem <= num && num < wItem * 2)
        return num % wItem;
      if (wItem * 2 <= num && num < wItem * 3)
        return wItem - wSize;
      return wItem - num % wItem - wSize;
    }

    /// <summary>
    /// Each entry of AvMain.sizeUpgradeEff is one square segment of a trail. Segment k runs 4 ticks
    /// behind segment k-1 and uses colour AvMain.colorUpgradeEffect[cl][k]. Extra trails are
    /// phase-shifted by 2*wItem (the opposite side), then wItem, then 3*wItem, so up to four trails
    /// sit a quarter loop apart. Any exception, such as cl being out of range, is logged and the
    /// rest of the drawing is skipped.
    /// </summary>
    public static void paintUpgradeEffect(int x, int y, int wItem, int nline, int cl, mGraphics g)
    {
      try
      {
        int index = 0;
        for (int index1 = index; index1 < AvMain.sizeUpgradeEff.Length; ++index1)
        {
          // Inset used to keep larger segments inside the box: a size of 4 gives 3, and a size of
          // 1 or less gives 1.
          int wSize = AvMain.sizeUpgradeEff[index1] <= 1 ? 1 : AvMain.sizeUpgradeEff[index1] / 2 + 1;
          int x1 = x + MainItem.upgradeEffectX(GameCanvas.gameTick - index1 * 4, wItem, wSize);
          int y1 = y + MainItem.upgradeEffectY(GameCanvas.gameTick - index1 * 4, wItem, wSize);
          g.setColor(AvMain.colorUpgradeEffect[cl][index1]);
          g.fillRect(x1, y1, AvMain.sizeUpgradeEff[index1], AvMain.sizeUpgradeEff[index1]);
        }
        if (nline > 1)
        {
          for (int index1 = index; index1 < AvMain.sizeUpgradeEff.Length; ++index1)
          {
            int wSize = AvMain.sizeUpgradeEff[index1] <= 1 ? 1 : AvMain.sizeUpgradeEff[index1] / 2 + 1;
            int x1 = x + MainItem.upgradeEffectX(GameCanvas.gameTick - wItem * 2 - index1 * 4, wItem, wSize);
            int y1 = y + MainItem.upgradeEffectY(GameCanvas.gameTick - wItem * 2 - index1 * 4, wItem, wSize);
            g.setColor(AvMain.colorUpgradeEffect[cl][index1]);
            g.fillRect(x1, y1, AvMain.sizeUpgradeEff[index1], AvMain.sizeUpgradeEff[index1]);
          }
        }
        if (nline > 2)
        {
          for (int index1 = index; index1 < AvMain.sizeUpgradeEff.Length; ++index1)
          {
            int wSize = AvMain.sizeUpgradeEff[index1] <= 1 ? 1 : AvMain.sizeUpgradeEff[index1] / 2 + 1;
            int x1 = x + MainItem.upgradeEffectX(GameCanvas.gameTick - wItem - index1 * 4, wItem, wSize);
            int y1 = y + MainItem.upgradeEffectY(GameCanvas.gameTick - wItem - index1 * 4, wItem, wSize);
            g.setColor(AvMain.colorUpgradeEffect[cl][index1]);
            g.fillRect(x1, y1, AvMain.sizeUpgradeEff[index1], AvMain.sizeUpgradeEff[index1]);
          }
        }
        if (nline <= 3)
          return;
        for (int index1 = index; index1 < AvMain.sizeUpgradeEff.Length; ++index1)
        {
          int wSize = AvMain.sizeUpgradeEff[index1] <= 1 ? 1 : AvMain.sizeUpgradeEff[index1] / 2 + 1;
          int x1 = x + MainItem.upgradeEffectX(GameCanvas.gameTick - wItem * 3 - index1 * 4, wItem, wSize);
          int y1 = y + MainItem.upgradeEffectY(GameCanvas.gameTick - wItem * 3 - index1 * 4, wItem, wSize);
          g.setColor(AvMain.colorUpgradeEffect[cl][index1]);
          g.fillRect(x1, y1, AvMain.sizeUpgradeEff[index1], AvMain.sizeUpgradeEff[index1]);
        }
      }
      catch (Exception ex)
      {
        mSystem.printlnErr("err paint eff upgrade:");
        mSystem.printlnErr(ex.StackTrace);
      }
    }

    /// <summary>
    /// Opens a price input dialog. Its command carries idSlot, so the chosen slot travels with the
    /// confirmed input.
    /// </summary>
    public void chatSell_Item(int idSlot)
    {
      GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(Lang.chatsell_inputPrice + " " + this.name + " (" + Lang.chatsell_rangePrice + " " + Lang.xu + ")", (iCommand) new iCommand(InputDialog.cmdSendCoinChatSell.caption, InputDialog.cmdSendCoinChatSell.indexMenu, idSlot), true, Lang.chatSell, 8);
    }

    /// <summary>
    /// Two numeric fields: a quantity, labelled as at most num, and a price. The command carries
    /// idSlot.
    /// </summary>
    public void chatSell_Potion(int idSlot, int num)
    {
      iCommand iCommand = new iCommand(InputDialog.cmdSendCoinChatSell_Potion.caption, InputDialog.cmdSendCoinChatSell_Potion.indexMenu, idSlot);
      GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(new TField[2]
      {
        new TField(Lang.NumItem + " <=" + num, TField.INPUT_TYPE_NUMERIC),
        new TField(Lang.chatsell_inputPrice, TField.INPUT_TYPE_NUMERIC)
      }, Lang.chatSell, (iCommand) iCommand, "*" + Lang.price + " (" + Lang.chatsell_rangePrice + " " + Lang.xu + ")");
    }

    /// <summary>
    /// Base version does nothing. The getAction* methods below return null, so callers must handle
    /// null for a plain MainItem.
    /// </summary>
    public virtual void Use_Item(sbyte typeShop)
    {
    }

    public virtual mVector getActionInven(sbyte typeShop)
    {
      return null;
    }

    public virtual mVector getActionEquip(int typeItem)
    {
      return null;
    }

    public virtual mVector getActionShop(sbyte typeShop)
    {
      return null;
    }

    /// <summary>
    /// Returns null for a null item and an empty vector otherwise.
    /// </summary>
    public static mVector getInfoSS(MainItem itemSet)
    {
      mVector vec = new mVector("main item getInfoSS");
      if (itemSet == null)
        return null;
      return vec;
    }

    /// <summary>
    /// Returns the literal "null" for a null info or an id past the end of the table. Otherwise it
    /// gives the short name plus the value on that attribute's scale; for example, a value of 125
    /// with is_percent 1 gives "name 12,5%". Only the upper bound is checked.
    /// </summary>
    public static string getInfoEveryWhere(MainInfoItem info)
    {
      if (info == null || (int) info.id >= MainItem.mNameAttributes.Length)
        return "null";
      return MainItem.mNameAttributes[(int) info.id].zip_name + " " + MainItem.strGetPercent(info.value, MainItem.mNameAttributes[(int) info.id].is_percent);
    }

    /// <summary>
    /// Removes every entry whose type and slot match, not just the first. The index is decremented
    /// after each removal because later elements shift down. When typeInven is 0, the item is also
    /// taken out of auto-use and the hotkeys before removal.
    /// </summary>
    public static void removeUpdateItemVec(sbyte type, short id, mVector vec, sbyte typeInven)
    {
      for (int index = 0; index < vec.size(); ++index)
      {
        MainItem e = (MainItem) vec.elementAt(index);
        if (e != null && (int) e.typeObject == (int) type && (int) e.idSlot == (int) id)
        {
          if ((int) typeInven == 0)
          {
            Player.outOf_auto_mp_hp(e);
            Hotkey.outOf_Potion(e);
          }
          vec.removeElement(e);
          --index;
        }
      }
    }

    /// <summary>
    /// All three of type, template and slot must match. Passing idSlot -1 therefore always returns
    /// null.
    /// </summary>
    public static MainItem getItem_Template_Vec(sbyte typeObject, short idTemplate, short idSlot, mVector vec)
    {
      for (int index = 0; index < vec.size(); ++index)
      {
        MainItem mainItem = (MainItem) vec.elementAt(index);
        if ((int) mainItem.typeObject == (int) typeObject && (int) mainItem.idTemplate == (int) idTemplate && ((int) idSlot != -1 && (int) mainItem.idSlot == (int) idSlot))
          return mainItem;
      }
      return null;
    }

    /// <summary>
    /// Returns the first entry matching type and slot, whatever its template.
    /// </summary>
    public static MainItem getItem_ID_Vec(sbyte typeObject, short idSlot, mVector vec)
    {
      for (int index = 0; index < vec.size(); ++index)
      {
        MainItem mainItem = (MainItem) vec.elementAt(index);
        if ((int) mainItem.typeObject == (int) typeObject && (int) mainItem.idSlot == (int) idSlot)
          return mainItem;
      }
      return null;
    }

    /// <summary>
    /// A null stream means no data is held yet. The call requests category 2 from the server and
    /// returns; a later call with the stream fills the table. Each record is a byte id, two UTF
    /// strings and two bytes. The array index follows read order, not the id byte, so direct
    /// lookups by id rely on the two agreeing. Any read error is swallowed and leaves
    /// isDownDataDone[2] unset and the version unsaved.
    /// </summary>
    public static void LoadDataAttribute(DataInputStream iss, bool isSave)
    {
      if (iss == null)
      {
        GlobalService.gI().get_DATA((sbyte) 2);
        return;
      }
      try
      {
        short count = iss.readShort();
        MainItem.mNameAttributes = new MainInfoItem[(int) count];
        for (int index = 0; index < (int) count; ++index)
        {
          sbyte id = iss.readByte();
          string text1 = iss.readUTF();
          string text2 = iss.readUTF();
          sbyte flag1 = iss.readByte();
          sbyte flag2 = iss.readByte();
          MainItem.mNameAttributes[index] = new MainInfoItem(id, text1, text2, flag1, flag2);
        }
        // Set only after every record is read.
        GlobalService.gI().isDownDataDone[2] = true;
        if (isSave)
          SaveRms.saveVer(GlobalService.VerAttribute, "verdataNameAttribute");
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Same flow as LoadDataAttribute, for category 10. Each record is a short id, one UTF string
    /// and two bytes. The done flag and the version save happen only after a full read.
    /// </summary>
    public static void LoadDataEff(DataInputStream iss, bool isSave)
    {
      if (iss == null)
      {
        GlobalService.gI().get_DATA((sbyte) 10);
        return;
      }
      try
      {
        short count = iss.readShort();
        MainItem.mNameEff = new MainInfoEff[(int) count];
        for (int index = 0; index < (int) count; ++index)
        {
          short id = iss.readShort();
          string text = iss.readUTF();
          sbyte flag1 = iss.readByte();
          sbyte flag2 = iss.readByte();
          MainItem.mNameEff[index] = new MainInfoEff(id, text, flag1, flag2);
        }
        GlobalService.gI().isDownDataDone[10] = true;
        if (isSave)
          SaveRms.saveVer(GlobalService.VerEff, "verdataEff");
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// isPer picks the scale. 0 prints the value as is. 1 is tenths shown as a percent, so 125
    /// becomes "12,5%". 2 is hundredths, so 1205 becomes "12,05%". 10 is tenths of a second, so 35
    /// becomes "3,5s". Any other value gives an empty string.
    /// </summary>
    public static string strGetPercent(int value, sbyte isPer)
    {
      string str = "";
      // Scale 0 adds no unit at all.
      if ((int) isPer == 0)
        str += value;
      else if ((int) isPer == 1)
        str = str + (value / 10) + (CRes.abs(value) % 10 > 0 ? "," + (CRes.abs(value) % 10) : "") + "%";
      else if ((int) isPer == 2)
        str = str + (value / 100) + (CRes.abs(value) % 100 > 0 ? "," + (CRes.abs(value) % 100).ToString("00") : "") + "%";
      else if ((int) isPer == 10)
        str = str + (value / 10) + (CRes.abs(value) % 10 > 0 ? "," + (CRes.abs(value) % 10) : "") + "s";
      return str;
    }

    /// <summary>
    /// Any index error on Lang.affStr, such as a negative type or one past the end, is caught and
    /// yields "".
    /// </summary>
    public static string strGetTypeAff(sbyte type)
    {
      string str = "";
      try
      {
        str = Lang.affStr[(int) type];
      }
      catch (Exception)
      {
      }
      return str;
    }

    /// <summary>
    /// The row keeps the raw id and value. The text is just the short name and a space. id must lie
    /// inside the loaded mNameAttributes, since it is indexed without a check.
    /// </summary>
    public void addInfo_Attributes(short id, int value, int align)
    {
      string str = MainItem.mNameAttributes[(int) id].zip_name + " ";
      this.vecInfo.addElement(new infoShow((int) id, value, str, MainItem.mNameAttributes[(int) id].color, align, (sbyte) 0));
      this.updateHInfo();
    }

    /// <summary>
    /// Unknown effect ids (idInfoEff returns -1) are skipped silently. The text is the rate on the
    /// effect's scale, then the name, then, when time is above 0, Lang.in_ and the time in tenths
    /// of seconds. For example, rate 150 on scale 1 with time 30 gives "15% name" followed by
    /// Lang.in_ and "3s". Long text is split to width w - 2, one row per line.
    /// </summary>
    public void addInfo_Eff(short id, short rate, short time, int w, int align)
    {
      int index = MainInfoEff.idInfoEff(id);
      if ((int) index == -1)
        return;
      string strGetPercent = MainItem.strGetPercent((int) rate, MainItem.mNameEff[index].percent);
      string str = strGetPercent + " " + MainItem.mNameEff[index].name + ((int) time > 0 ? " " + Lang.in_ + " " + MainItem.strGetPercent((int) time, (sbyte) 10) : "");
      foreach (string info in mFont.pixel_white.splitFontArray(str, w - 2))
        this.addInfo(info, MainItem.mNameEff[index].color, align);
      this.updateHInfo();
    }

    /// <summary>
    /// Text is the value on the attribute's scale, then the short name, then the affect-type label
    /// from strGetTypeAff. It wraps like addInfo_Eff, with one row per line in the attribute's
    /// colour.
    /// </summary>
    public void addInfo_Aff(sbyte type, short id, short value, int w, int align)
    {
      string strGetPercent = MainItem.strGetPercent((int) value, MainItem.mNameAttributes[(int) id].is_percent);
      string strGetTypeAff = MainItem.strGetTypeAff(type);
      string str = strGetPercent + " " + MainItem.mNameAttributes[(int) id].zip_name + " " + strGetTypeAff;
      foreach (string info in mFont.pixel_white.splitFontArray(str, w - 2))
        this.addInfo(info, MainItem.mNameAttributes[(int) id].color, align);
      this.updateHInfo();
    }

    public void addInfo_value(int value, string str, string subStr_value, sbyte color, int align)
    {
      this.vecInfo.addElement(new infoShow(-1, value, str, subStr_value, color, align, (FrameImage) null, 1, 0, (sbyte) 0));
      this.updateHInfo();
    }

    /// <summary>
    /// Every add recomputes hItemInfo, so the height stays in step with the row count.
    /// </summary>
    public void addInfo(string str, sbyte color, int align)
    {
      this.vecInfo.addElement(new infoShow(-1, 0, str, color, align, (sbyte) 0));
      this.updateHInfo();
    }

    /// <summary>
    /// Inserting at index 0 makes the price the first row whenever this is called, and a discount
    /// row goes straight after it at index 1. Both rows carry the money frame and money type for
    /// drawing the currency icon.
    /// </summary>
    public void addInfoPrice(sbyte type, string str, sbyte color, int align, sbyte typeMonney, int discounted)
    {
      FrameImage fraMoney = AvMain.fra_Money;
      this.vecInfo.insertElementAt(new infoShow((int) type, str, color, align, fraMoney, 1, (int) typeMonney, (sbyte) 3), 0);
      if (discounted > 0)
        this.vecInfo.insertElementAt(new infoShow(-1, discounted, Lang.discounted, "", color, 3, fraMoney, 1, (int) typeMonney, (sbyte) 0), 1);
      this.updateHInfo();
    }

    /// <summary>
    /// Deletes rows whose id is -10.
    /// </summary>
    public void removePrice()
    {
      for (int index = 0; index < this.vecInfo.size(); ++index)
      {
        infoShow object1 = (infoShow) this.vecInfo.elementAt(index);
        if (object1 != null && object1.id == -10)
          this.vecInfo.removeElement(object1);
      }
    }

    /// <summary>
    /// With 5 rows and a text height of 12, the height is 60.
    /// </summary>
    public void updateHInfo()
    {
      this.hItemInfo = this.vecInfo.size() * GameCanvas.hText;
    }

    /// <summary>
    /// Selection sort in place, ascending by indexSort, returning the same vector. The inner scan
    /// runs from the end toward index1. Comparisons skip null entries, and a null entry never
    /// moves. For keys [5,3,4]: pass 0 swaps positions 0 and 1, giving [3,5,4]; pass 1 gives
    /// [3,4,5].
    /// </summary>
    public static mVector SortVecItem_indexSort(mVector vec)
    {
      int num1 = vec.size();
      for (int index1 = 0; index1 < num1 - 1; ++index1)
      {
        int index2 = index1;
        for (int index3 = num1 - 1; index3 > index1; --index3)
        {
          MainItem mainItem1 = (MainItem) vec.elementAt(index2);
          MainItem mainItem2 = (MainItem) vec.elementAt(index3);
          if (mainItem1 != null && mainItem2 != null && (int) mainItem2.indexSort < (int) mainItem1.indexSort)
            index2 = index3;
        }
        if (index2 != index1)
          CRes.swapIndexVec(vec, index1, index2);
      }
      return vec;
    }

    /// <summary>
    /// Same selection sort as SortVecItem_indexSort, keyed on idTemplate.
    /// </summary>
    public static mVector SortVecItem_idTemplate(mVector vec)
    {
      int num1 = vec.size();
      for (int index1 = 0; index1 < num1 - 1; ++index1)
      {
        int index2 = index1;
        for (int index3 = num1 - 1; index3 > index1; --index3)
        {
          MainItem mainItem1 = (MainItem) vec.elementAt(index2);
          MainItem mainItem2 = (MainItem) vec.elementAt(index3);
          if (mainItem1 != null && mainItem2 != null && (int) mainItem2.idTemplate < (int) mainItem1.idTemplate)
            index2 = index3;
        }
        if (index2 != index1)
          CRes.swapIndexVec(vec, index1, index2);
      }
      return vec;
    }

    /// <summary>
    /// Adds a quest header row, the description wrapped to the info width, and then a count row.
    /// The count row is left out only when the isShop argument is true and the count is 1 or less.
    /// Rows are appended to whatever vecInfo already holds.
    /// </summary>
    public void setInfoQuest(string info, bool isShop)
    {
      string[] info1 = mFont.pixel_white.splitFontArray(info, MainTab.wInfo - 2);
      this.addInfo(Lang.itemQuest, (sbyte) 6, 1);
      for (int index = 0; index < info1.Length; ++index)
        this.addInfo(info1[index], (sbyte) 0, 0);
      if (isShop && (int) this.numPotion <= 1)
        return;
      this.addInfo(Lang.NumItem + ": " + this.numPotion, (sbyte) 0, 0);
    }

    /// <summary>
    /// Stores the three array references only; no rows are added here.
    /// </summary>
    public void setArrEff(MainInfoItem[] mInfoItem, MainInfoEff[] mEffItem, MainInfoItem[] mAffItem)
    {
      this.mInfoItem = mInfoItem;
      this.mEffItem = mEffItem;
      this.mAffItem = mAffItem;
    }

    /// <summary>
    /// Rows come out as: sell price (inserted first), class note, wrapped description, and count.
    /// The count row is left out in shops when the count is 1 or less. Level, stone cost,
    /// attributes, effects, affects, bound and expiry rows appear only when mInfoItem is non-null.
    /// The level row is colour 4 when the requirement is met and 6 otherwise. Item type 2 compares
    /// against the clan level and counts a missing clan as not met. GameScreen.player must be set.
    /// </summary>
    public void setInfoPotion(string info, MainInfoItem[] mInfoItem, MainInfoEff[] mEffItem, MainInfoItem[] mAffItem)
    {
      if ((int) this.priceSellCoin > 0)
        this.addInfoPrice((sbyte) -11, this.priceSellCoin + "", (sbyte) 5, 1, (sbyte) 0, 0);
      if ((int) this.idClass < 5 && (int) this.idClass > 0 && !Player.isClass((sbyte) this.idClass))
        this.addInfo(Lang.mClass[(int) this.idClass], (sbyte) 6, 0);
      string[] info1 = mFont.pixel_white.splitFontArray(info, MainTab.wInfo - 2);
      for (int index = 0; index < info1.Length; ++index)
        this.addInfo(info1[index], (sbyte) 0, 0);
      if (!this.isShop || (int) this.numPotion > 1)
        this.addInfo(Lang.NumItem + ": " + this.numPotion, (sbyte) 0, 0);
      if (mInfoItem == null)
        return;
      if ((int) this.idClass < 5 && (int) this.idClass > 0 && !Player.isClass((sbyte) this.idClass))
        this.addInfo(Lang.mClass[(int) this.idClass], (sbyte) 6, 0);
      if ((int) this.lv_require > 0)
      {
        string str;
        sbyte col;
        if ((int) this.typeItem == 2)
        {
          str = Lang.clan + " ";
          col = GameScreen.player.clan == null ? (sbyte) 6 : ((int) this.lv_require <= (int) GameScreen.player.clan.level ? (sbyte) 4 : (sbyte) 6);
        }
        else
        {
          str = "";
          col = (int) this.lv_require <= (int) GameScreen.player.Lv ? (sbyte) 4 : (sbyte) 6;
        }
        this.addInfo(str + Lang.Lv + "." + this.lv_require, col, 0);
      }
      if ((int) this.valueUse > 0 && Potion.isPotionStone((sbyte) this.typePotion))
        this.addInfo(Lang.Cost + " " + this.valueUse + " " + Lang.enchant_point + ".", (sbyte) 6, 0);
      if (mInfoItem != null)
      {
        for (int index = 0; index < mInfoItem.Length; ++index)
          this.addInfo_Attributes(mInfoItem[index].id, (int) mInfoItem[index].value, 3);
      }
      this.setEffItem(mEffItem);
      this.setAffItem(mAffItem);
      if (!this.isCanTrade)
        this.addInfo("(" + Lang.bound + ")", (sbyte) 6, 1);
      if (this.dayExpired.Equals(""))
        return;
      this.addInfo(Lang.dayExpired + ": " + this.dayExpired, (sbyte) 6, 1);
    }

    /// <summary>
    /// Same row order as setInfoPotion, but it reads this.description and adds no count row. Level,
    /// attribute, effect and affect rows are always considered. An enchant row shows
    /// enchantPoint/enchantPointMax when the maximum is above 0.
    /// </summary>
    public void setInfoItem(MainInfoItem[] mInfoItem, MainInfoEff[] mEffItem, MainInfoItem[] mAffItem)
    {
      if ((int) this.priceSellCoin > 0)
        this.addInfoPrice((sbyte) -11, this.priceSellCoin + "", (sbyte) 5, 1, (sbyte) 0, 0);
      if ((int) this.idClass < 5 && (int) this.idClass > 0 && !Player.isClass((sbyte) this.idClass))
        this.addInfo(Lang.mClass[(int) this.idClass], (sbyte) 6, 0);
      string[] info = mFont.pixel_white.splitFontArray(this.description, MainTab.wInfo - 2);
      for (int index = 0; index < info.Length; ++index)
        this.addInfo(info[index], (sbyte) 0, 0);
      if ((int) this.lv_require > 0)
      {
        string str;
        sbyte col;
        if ((int) this.typeItem == 2)
        {
          str = Lang.clan + " ";
          col = GameScreen.player.clan == null ? (sbyte) 6 : ((int) this.lv_require <= (int) GameScreen.player.clan.level ? (sbyte) 4 : (sbyte) 6);
        }
        else
        {
          str = "";
          col = (int) this.lv_require <= (int) GameScreen.player.Lv ? (sbyte) 4 : (sbyte) 6;
        }
        this.addInfo(str + Lang.Lv + "." + this.lv_require, col, 0);
      }
      if (mInfoItem != null)
      {
        for (int index = 0; index < mInfoItem.Length; ++index)
          this.addInfo_Attributes(mInfoItem[index].id, (int) mInfoItem[index].value, 3);
      }
      this.setEffItem(mEffItem);
      this.setAffItem(mAffItem);
      if (!this.isCanTrade)
        this.addInfo("(" + Lang.bound + ")", (sbyte) 6, 1);
      if ((int) this.enchantPointMax > 0)
        this.addInfo(Lang.enchant + ":" + this.enchantPoint + "/" + this.enchantPointMax, (sbyte) 5, 1);
      if (this.dayExpired.Equals(""))
        return;
      this.addInfo(Lang.dayExpired + ": " + this.dayExpired, (sbyte) 6, 1);
    }

    /// <summary>
    /// Each effect is added at the full info width, left aligned. A null array adds nothing.
    /// </summary>
    public void setEffItem(MainInfoEff[] effItem)
    {
      if (effItem == null)
        return;
      for (int index = 0; index < effItem.Length; ++index)
      {
        MainInfoEff mainInfoEff = effItem[index];
        this.addInfo_Eff(mainInfoEff.id, (short) mainInfoEff.rate, mainInfoEff.time, MainTab.wInfo, 0);
      }
    }

    /// <summary>
    /// Each affect is added at the full info width. The value is narrowed to short on the way in.
    /// </summary>
    public void setAffItem(MainInfoItem[] affItem)
    {
      if (affItem == null)
        return;
      for (int index = 0; index < affItem.Length; ++index)
      {
        MainInfoItem mainInfoItem = affItem[index];
        this.addInfo_Aff(mainInfoItem.typeAff, mainInfoItem.id, (short) mainInfoItem.value, MainTab.wInfo, 0);
      }
    }

    /// <summary>
    /// Treats this item as a stone and returns a new vector of inventory equipment (typeObject 3
    /// with enchantPointMax above 0) it can apply to. Stone type 14 accepts any such item, 11
    /// accepts typeItem 3, 12 accepts typeItem 1 or 4, and 13 accepts typeItem 6 or 7. Any other
    /// typePotion gives an empty vector, and the inventory itself is not changed.
    /// </summary>
    public mVector checkVecEnchantStone()
    {
      mVector vec = new mVector();
      for (int index = 0; index < Player.vecInventory.size(); ++index)
      {
        MainItem mainItem = (MainItem) Player.vecInventory.elementAt(index);
        if (mainItem != null && (int) mainItem.typeObject == 3 && (int) mainItem.enchantPointMax > 0)
        {
          if ((int) this.typePotion == 14)
            vec.addElement(mainItem);
          else if ((int) this.typePotion == 11)
          {
            if ((int) mainItem.typeItem == 3)
              vec.addElement(mainItem);
          }
          else if ((int) this.typePotion == 12)
          {
            if ((int) mainItem.typeItem == 1 || (int) mainItem.typeItem == 4)
              vec.addElement(mainItem);
          }
          else if ((int) this.typePotion == 13)
          {
            if ((int) mainItem.typeItem == 6 || (int) mainItem.typeItem == 7)
              vec.addElement(mainItem);
          }
        }
      }
      return vec;
    }

    /// <summary>
    /// Builds a fresh Potion (type 4), Item (type 3) or QuestItem (type 6) from the source's fields
    /// and rebuilds its tooltip rows. Any other type gives null. A num above 0 overrides the stack
    /// count, otherwise the source count is used: with num 0 and a source count of 7 the copy holds
    /// 7, and with num 3 it holds 3. The Item branch ignores num.
    /// </summary>
    public static MainItem setItemtoItem(MainItem it, short num)
    {
      if (it == null)
        return null;
      short num1 = num;
      if ((int) it.typeObject == 4)
      {
        Potion potion = new Potion((sbyte) 4, it.idTemplate, it.idSlot);
        potion.setdata(it.idIcon, it.name, it.lv_upGradeItem, it.using_name, it.description, it.typePotion, it.valueUse, it.time_use, it.time_duration, it.idIcon_DaKham);
        if ((int) num1 <= 0)
          num1 = it.numPotion;
        potion.setdataOther(num1, it.priceBuyCoin, it.priceBuyGem, it.priceSellCoin, it.trade, it.dayExpired);
        potion.setArrEff(it.mInfoItem, it.mEffItem, it.mAffItem);
        potion.setInfoPotion(it.description, it.mInfoItem, it.mEffItem, it.mAffItem);
        // isCanTrade is copied after the info rows are built.
        potion.isCanTrade = it.isCanTrade;
        return (MainItem) potion;
      }
      if ((int) it.typeObject == 3)
      {
        Item obj = new Item((sbyte) 3, it.idTemplate, it.idSlot);
        obj.setData(it.idIcon, it.name, it.description, it.lv_require, it.lv_upGradeItem, it.idClass, it.colorName, it.partID, it.typeItem);
        obj.setDataOther(it.priceBuyCoin, it.priceBuyGem, it.priceSellCoin, it.nRare, it.enchantPoint, it.enchantPointMax, it.trade, it.dayExpired);
        obj.setArrEff(it.mInfoItem, it.mEffItem, it.mAffItem);
        obj.setInfoItem(it.mInfoItem, it.mEffItem, it.mAffItem);
        obj.isCanTrade = it.isCanTrade;
        return (MainItem) obj;
      }
      if ((int) it.typeObject != 6)
        return null;
      QuestItem questItem = new QuestItem((sbyte) 6, it.idTemplate, it.idSlot);
      if ((int) num1 <= 0)
        num1 = it.numPotion;
      questItem.setdata(it.idIcon, it.name, it.lv_upGradeItem, it.using_name, it.description, it.typePotion, num1, it.priceBuyCoin, it.priceBuyGem);
      questItem.setInfoQuest(it.description, false);
      questItem.isCanTrade = it.isCanTrade;
      return (MainItem) questItem;
    }
}
