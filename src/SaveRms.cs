/// <summary>
/// Persists small game settings and downloaded-data versions through GameMidlet.saveRMS,
/// saveRMSShort and loadRMS, each record stored under a string key. Save methods build the bytes,
/// mostly with a DataOutputStream, and the matching load methods read them back in the same order
/// into static fields of GameCanvas, LoginScreen, GlobalService, Player, Tab_Skill and GameMidlet.
/// loadBeginGame runs the startup loads and calls loadGameVersion first, so a changed game version
/// clears storage through GameMidlet.delAllRms before any other record is read. Most read and write
/// errors are caught and logged with mSystem.printlnErr, so a missing or short record leaves the
/// fields it did not reach unchanged.
/// </summary>
public class SaveRms
{
    public void saveVerDownImg()
    {
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeUTF(DownImgScr.version);
            GameMidlet.saveRMS("MAIN_DownImgVersion", bystrem.toByteArray());
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// A missing record and a version that differs from DownImgScr.version are treated alike: every
    /// stored record is deleted, and then the current version is written back, so the next start
    /// finds a match and keeps its data.
    /// </summary>
    public void loadVerDownImg()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_DownImgVersion");
        if (dataRec == null)
        {
            // Deleting comes before saving on purpose: in the other order the freshly written
            // version record would be erased as well.
            GameMidlet.delAllRms();
            saveVerDownImg();
        }
        else
        {
            try
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                DataInputStream dis = new DataInputStream(bystrem);
                string ver = dis.readUTF();
                // Any difference counts, not only an older value: "1.2" stored against "1.3", or
                // "1.3" against "1.2", both clear storage.
                if (ver.CompareTo(DownImgScr.version) != 0)
                {
                    GameMidlet.delAllRms();
                    saveVerDownImg();
                }
                dis.close();
            }
            catch (System.Exception e)
            {
                mSystem.printlnErr(e.StackTrace);
            }
        }
    }

    /// <summary>
    /// Stores the one-byte GameCanvas.IndexServer as a one-element record, which loadIndexServer
    /// reads back from element 0.
    /// </summary>
    public void saveIndexServer()
    {
        try
        {
            sbyte[] dataSend = new sbyte[] { GameCanvas.IndexServer };
            GameMidlet.saveRMS("MAIN_IndexServer", dataSend);
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    public void loadIndexServer()
    {
        try
        {
            sbyte[] dataRec = GameMidlet.loadRMS("MAIN_IndexServer");
            // A missing record keeps the current IndexServer. An empty record makes dataRec[0]
            // throw, which is caught and logged, with the same result.
            if (dataRec != null)
            {
                GameCanvas.IndexServer = dataRec[0];
            }
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    public void saveListServer(string str)
    {
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeUTF(str);
            GameMidlet.saveRMS("MAIN_ListServer", bystrem.toByteArray());
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Reads no record. It installs one fixed server entry with port and language tables of length
    /// 2, and only then calls setPosServerList, so the login screen sees the filled tables.
    /// </summary>
    public void loadListServer()
    {
        GameCanvas.listServer = new string[][] { new string[] { "STPT", "login.game.example" } };
        GameCanvas.portServer = new int[2] { 19187, 19187 };
        GameCanvas.langServer = new int[2] { 0, 0 };
        GameCanvas.loginScr.setPosServerList();
    }

    /// <summary>
    /// The record layout is user, then pass, then typeAcc as one byte, the order in which
    /// loadUserPass reads them. An empty user returns before anything is written and keeps the
    /// previous record. user must not be null, because the check runs outside the try.
    /// </summary>
    public void saveUserPass(string user, string pass, sbyte typeAcc)
    {
        if (user.Equals(string.Empty))
            return;
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeUTF(user);
            dis.writeUTF(pass);
            dis.writeByte(typeAcc);
            GameMidlet.saveRMS("MAIN_user_pass", bystrem.toByteArray());
            dis.close();
            mSystem.println("saveUserPass:  typeAcc   =  " + typeAcc + ":" + user);
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Fields are assigned as they are read. A record cut short after the user name therefore
    /// updates username and leaves password and typeAcc unchanged.
    /// </summary>
    public void loadUserPass()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_user_pass");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            LoginScreen.username = dis.readUTF();
            LoginScreen.password = dis.readUTF();
            LoginScreen.typeAcc = dis.readByte();
            mSystem.println("loadUserPass:  typeAcc   =  " + LoginScreen.typeAcc + ":" + LoginScreen.username);
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// An empty name leaves the stored name untouched. As with saveUserPass, name must not be null,
    /// because the check sits outside the try.
    /// </summary>
    public void saveCharName(string name)
    {
        if (name.Equals(string.Empty))
            return;
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeUTF(name);
            GameMidlet.saveRMS("MAIN_char_name", bystrem.toByteArray());
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    public void loadCharName()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_char_name");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            LoginScreen.charname = dis.readUTF();
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Stores one short under MAIN_ plus name. For example, saveVer(3, "verdataItem") writes the
    /// record from which loadVer("verdataItem") later returns 3.
    /// </summary>
    public static void saveVer(short ver, string name)
    {
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeShort(ver);
            GameMidlet.saveRMS("MAIN_" + name, bystrem.toByteArray());
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    public void saveGameVersion()
    {
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeUTF(GameMidlet.version);
            GameMidlet.saveRMS("MAIN_gameversion", bystrem.toByteArray());
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Follows the same wipe-and-rewrite rule as loadVerDownImg, but it is keyed to
    /// GameMidlet.version.
    /// </summary>
    public void loadGameVersion()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_gameversion");
        if (dataRec == null)
        {
            GameMidlet.delAllRms();
            saveGameVersion();
        }
        else
        {
            try
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                DataInputStream dis = new DataInputStream(bystrem);
                string ver = dis.readUTF();
                if (ver.CompareTo(GameMidlet.version) != 0)
                {
                    GameMidlet.delAllRms();
                    saveGameVersion();
                }
                dis.close();
            }
            catch (System.Exception e)
            {
                mSystem.printlnErr(e.StackTrace);
            }
        }
    }

    /// <summary>
    /// Returns -1 when the record is missing or holds too few bytes for a short. That is why every
    /// GlobalService version filled by loadBeginGame can be -1.
    /// </summary>
    public static short loadVer(string name)
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_" + name);
        short ver = -1;
        try
        {
            if (dataRec != null)
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                DataInputStream dis = new DataInputStream(bystrem);
                ver = dis.readShort();
                dis.close();
            }
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
        return ver;
    }

    /// <summary>
    /// The record layout is idClass as one byte followed by the short version, and loadVerSkill
    /// reads them in that order.
    /// </summary>
    public static void saveVerSkill(sbyte idClass, short ver, string name)
    {
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeByte(idClass);
            dis.writeShort(ver);
            GameMidlet.saveRMS("MAIN_" + name, bystrem.toByteArray());
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    public static short loadVerSkill(string name)
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_" + name);
        short ver = -1;
        try
        {
            if (dataRec != null)
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                DataInputStream dis = new DataInputStream(bystrem);
                // idClass goes straight into GlobalService.VerSkill_idClass before the version is
                // read. A one-byte record therefore updates idClass yet still returns -1.
                GlobalService.VerSkill_idClass = dis.readByte();
                ver = dis.readShort();
                dis.close();
            }
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
        return ver;
    }

    /// <summary>
    /// loadGameVersion must stay first, so a wipe happens before any stored value is read. Each
    /// version loader after it yields -1 when its record is absent.
    /// </summary>
    public void loadBeginGame()
    {
        loadGameVersion();
        loadUserPass();
        loadIndexServer();
        loadListServer();
        GlobalService.VerItem = loadVer("verdataItem");
        GlobalService.VerPotion = loadVer("verdataPotion");
        GlobalService.VerAttribute = loadVer("verdataNameAttribute");
        GlobalService.VerSkill = loadVerSkill("verdataSkill");
        GlobalService.VerMon = loadVer("verdataMon");
        GlobalService.VerQuestItem = loadVer("verdataQuestItem");
        GlobalService.VerCharPart = loadVer("vercharPart");
        GlobalService.VerTableMap = loadVer("vertablemap");
        GlobalService.VerObjQuest = loadVer("verdataObjQuest");
        GlobalService.VerEff = loadVer("verdataEff");
        GlobalService.VerSkill_Default = loadVer("verdataSkill_default");
        GlobalService.VerSkill_Passive = loadVer("verdataSkill_passive");
        GlobalService.VerCharImage = loadVer("verdatacharImage");
        GlobalService.VerMisc = loadVer("verdatamisc");
    }

    /// <summary>
    /// Stores the raw bytes under MAIN_ plus name, which is the same key that loadData opens.
    /// </summary>
    public static void saveData(sbyte[] dataSave, string name)
    {
        try
        {
            GameMidlet.saveRMS("MAIN_" + name, dataSave);
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Returns a stream over the stored bytes, starting at their beginning, or null when no record
    /// exists. The stream is not closed here, so the caller reads from it directly.
    /// </summary>
    public static DataInputStream loadData(string name)
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_" + name);
        DataInputStream dis = null;
        if (dataRec == null)
        {
            return null;
        }
        else
        {
            try
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                dis = new DataInputStream(bystrem);
            }
            catch (System.Exception e)
            {
                mSystem.printlnErr(e.StackTrace);
            }
        }
        return dis;
    }

    /// <summary>
    /// Writes three shorts in the order HP, MP, mount. Each is the idTemplate of the chosen
    /// auto-use potion, or -1 when none is set, and loadRMS_auto_mp_hp reads them in the same
    /// order.
    /// </summary>
    public static void saveRMS_auto_mp_hp()
    {
        short[] v = new short[3];
        v[0] = Player.potion_hp_autouse == null ? (short)-1 : Player.potion_hp_autouse.idTemplate;
        v[1] = Player.potion_mp_autouse == null ? (short)-1 : Player.potion_mp_autouse.idTemplate;
        v[2] = Player.potion_mount_autouse == null ? (short)-1 : Player.potion_mount_autouse.idTemplate;
        GameMidlet.saveRMSShort("PLAYER_AUTO_HPMP", v);
    }

    public static void loadRMS_auto_mp_hp()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("PLAYER_AUTO_HPMP");
        if (dataRec != null)
        {
            try
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                DataInputStream dis = new DataInputStream(bystrem);
                // These -1 defaults survive when the record holds fewer than three shorts. The
                // inner catch swallows the failed read, and the loader carries on with whatever
                // ids it got.
                short id_hp = -1;
                short id_mp = -1;
                short id_mount = -1;
                try
                {
                    id_hp = dis.readShort();
                    id_mp = dis.readShort();
                    id_mount = dis.readShort();
                }
                catch (System.Exception)
                {
                }
                // A slot is restored only while Player has none yet, so a potion already chosen is
                // kept. If the template already has its data, a new Potion copies it. Otherwise a
                // bare Potion is built and added to Potion.vecPotionDonotData. Either way the
                // potion is registered as a ServerBuff with secondCount -1, which ServerBuff.paint
                // draws with no countdown until it is stopped.
                if (Player.potion_hp_autouse == null && id_hp >= 0)
                {
                    Potion it = Potion.getTemplatePotion(id_hp);
                    Potion ip = null;
                    if (it.isUpdateTem)
                    {
                        ip = new Potion(4, id_hp, 0);
                        ip.setdata(it.idIcon, it.name, it.lv_upGradeItem, it.using_name, it.description, it.typePotion, it.valueUse, it.time_use, it.time_duration, it.idIcon_DaKham);
                        ip.setdataOther(0, it.priceBuyCoin, it.priceBuyGem, it.priceSellCoin, 0, string.Empty);
                        ip.setInfoPotion(it.description, null, null, null);
                    }
                    else
                    {
                        ip = new Potion(4, id_hp, 0, false);
                        Potion.vecPotionDonotData.addElement(ip);
                    }
                    Player.potion_hp_autouse = ip;
                    ServerBuff.addServerBuff(ServerBuff.ID_AUTO_HP, Player.potion_hp_autouse, GameCanvas.timeNow, -1);
                    ip.isAutoUse = true;
                }
                if (Player.potion_mp_autouse == null && id_mp > 0)
                {
                    Potion it = Potion.getTemplatePotion(id_mp);
                    Potion ip = null;
                    if (it.isUpdateTem)
                    {
                        ip = new Potion(4, id_mp, 0);
                        ip.setdata(it.idIcon, it.name, it.lv_upGradeItem, it.using_name, it.description, it.typePotion, it.valueUse, it.time_use, it.time_duration, it.idIcon_DaKham);
                    }
                    else
                    {
                        ip = new Potion(4, id_mp, 0, false);
                        Potion.vecPotionDonotData.addElement(ip);
                    }
                    Player.potion_mp_autouse = ip;
                    ServerBuff.addServerBuff(ServerBuff.ID_AUTO_MP, Player.potion_mp_autouse, GameCanvas.timeNow, -1);
                    ip.isAutoUse = true;
                }
                if (Player.potion_mount_autouse == null && id_mount > 0)
                {
                    Potion it = Potion.getTemplatePotion(id_mount);
                    Potion ip = null;
                    if (it.isUpdateTem)
                    {
                        ip = new Potion(4, id_mount, 0);
                        ip.setdata(it.idIcon, it.name, it.lv_upGradeItem, it.using_name, it.description, it.typePotion, it.valueUse, it.time_use, it.time_duration, it.idIcon_DaKham);
                    }
                    else
                    {
                        ip = new Potion(4, id_mount, 0, false);
                        Potion.vecPotionDonotData.addElement(ip);
                    }
                    Player.potion_mount_autouse = ip;
                    ServerBuff.addServerBuff(ServerBuff.ID_AUTO_MOUNT, Player.potion_mount_autouse, GameCanvas.timeNow, -1);
                    ip.isAutoUse = true;
                }
            }
            catch (System.Exception e)
            {
                mSystem.printlnErr(e.StackTrace);
            }
        }
    }

    /// <summary>
    /// The record is a count followed by that many skill ids. For example, arrAutoUse {5, 7} is
    /// saved as {2, 5, 7}.
    /// </summary>
    public static void saveRMS_auto_skill()
    {
        short[] v = new short[Tab_Skill.arrAutoUse.Length + 1];
        v[0] = (short)Tab_Skill.arrAutoUse.Length;
        for (short i = 0; i < Tab_Skill.arrAutoUse.Length; i++)
        {
            v[i + 1] = Tab_Skill.arrAutoUse[i];
        }
        GameMidlet.saveRMSShort("PLAYER_AUTO_SKILL", v);
    }

    public static void loadRMS_auto_skill()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("PLAYER_AUTO_SKILL");
        if (dataRec != null)
        {
            try
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                DataInputStream dis = new DataInputStream(bystrem);
                // The array is replaced with one of length n before the ids are read. A record
                // that ends early therefore leaves Tab_Skill.arrAutoUse at length n, with the
                // unread entries at 0.
                short n = dis.readShort();
                Tab_Skill.arrAutoUse = new short[n];
                for (short i = 0; i < n; i++)
                {
                    Tab_Skill.arrAutoUse[i] = dis.readShort();
                }
            }
            catch (System.Exception e)
            {
                mSystem.printlnErr(e.StackTrace);
            }
        }
    }

    /// <summary>
    /// Keeps at most two potions: the first two hotkey slots that hold an item, in slot order,
    /// padded with -1. With slot 0 empty and items 12, 30 and 40 in slots 1, 2 and 3, it saves {12,
    /// 30}.
    /// </summary>
    public static void saveRMS_itemHotkey()
    {
        short[] idp = new short[] { (short)-1, (short)-1 };
        int n = 0;
        if (n < 2)
        {
            for (int i = 0; i < Player.hotkeyPlayer.Length; i++)
            {
                if (n < 2 && Player.hotkeyPlayer[i].itemcur != null)
                {
                    idp[n] = Player.hotkeyPlayer[i].itemcur.idTemplate;
                    n++;
                }
            }
        }
        GameMidlet.saveRMSShort("PLAYER_HOTKEY_POTION", idp);
    }

    public static void loadRMS_itemHotkey()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("PLAYER_HOTKEY_POTION");
        short[] id_potion = new short[2];
        if (dataRec != null)
        {
            try
            {
                ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
                DataInputStream dis = new DataInputStream(bystrem);
                id_potion[0] = dis.readShort();
                id_potion[1] = dis.readShort();
                // Ids of -1 or below are skipped. Each other id is rebuilt from its template, as
                // the auto-use potions are, and passed to Hotkey.addHotKeyPotion in stored order.
                for (int i = 0; i < id_potion.Length; i++)
                {
                    Potion it = null;
                    if (id_potion[i] > -1)
                    {
                        Potion pt = Potion.getTemplatePotion(id_potion[i]);
                        if (pt.isUpdateTem)
                        {
                            it = new Potion(4, id_potion[i], 0);
                            it.setdata(pt.idIcon, pt.name, pt.lv_upGradeItem, pt.using_name, pt.description, pt.typePotion, pt.valueUse, pt.time_use, pt.time_duration, pt.idIcon_DaKham);
                        }
                        else
                        {
                            it = new Potion(4, id_potion[i], 0, false);
                            Potion.vecPotionDonotData.addElement(it);
                        }
                    }
                    if (it != null)
                    {
                        Hotkey.addHotKeyPotion(it);
                    }
                }
            }
            catch (System.Exception e)
            {
                mSystem.printlnErr(e.StackTrace);
            }
        }
    }

    /// <summary>
    /// Stores lowGraphic as one byte: 1 for true and 0 for false.
    /// </summary>
    public static void savelowGraphic()
    {
        sbyte tempLow = GameMidlet.lowGraphic ? (sbyte)1 : (sbyte)0;
        sbyte[] dataLow = new sbyte[] { (sbyte)tempLow };
        try
        {
            GameMidlet.saveRMS("isLowDevice", dataLow);
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Without a record, the current lowGraphic value is saved unchanged. With one, the stored flag
    /// is loaded. On J2ME, a screen whose width times height is at most 82500 then forces low
    /// graphics and saves that choice: 240 by 320 gives 76800, so it is forced on.
    /// </summary>
    public static void loadlowGraphic()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("isLowDevice");
        if (dataRec != null)
        {
            // Only a stored 1 gives true; any other byte gives false.
            GameMidlet.lowGraphic = dataRec[0] == 1 ? true : false;
            if (GameCanvas.isJ2ME() && MotherCanvas.w * MotherCanvas.h <= 82500)
            {
                GameMidlet.lowGraphic = true;
                savelowGraphic();
            }
        }
        else
        {
            savelowGraphic();
        }
    }

    /// <summary>
    /// loadErr to loadErr5 share one shape: each reads a single string from its Err_ record into a
    /// GameCanvas field and prints it. A missing record leaves the field unchanged.
    /// </summary>
    static void loadErr()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("Err_run");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            GameCanvas.errIphone = dis.readUTF();
            mSystem.println("Err_run" + GameCanvas.errIphone);
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    static void loadErr1()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("Err_Update");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            GameCanvas.errIphoneUp = dis.readUTF();
            mSystem.println("Err_Update" + GameCanvas.errIphoneUp);
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    static void loadErr2()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("Err_Render");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            GameCanvas.errIphoneRen = dis.readUTF();
            mSystem.println("Err_Render" + GameCanvas.errIphoneRen);
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    static void loadErr3()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("Err_cmd");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            GameCanvas.errIphoneCMD = dis.readUTF();
            mSystem.println("Err_cmd" + GameCanvas.errIphoneCMD);
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    static void loadErr4()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("Err_upd");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            GameCanvas.errIphoneRenUpd = dis.readUTF();
            mSystem.println("Err_upd" + GameCanvas.errIphoneRenUpd);
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    static void loadErr5()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("Err_pnt");
        if (dataRec == null)
            return;
        try
        {
            ByteArrayInputStream bystrem = new ByteArrayInputStream(dataRec);
            DataInputStream dis = new DataInputStream(bystrem);
            GameCanvas.errIphoneRenPnt = dis.readUTF();
            mSystem.println("Err_pnt" + GameCanvas.errIphoneRenPnt);
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    public static void loadErrIphone()
    {
    }

    /// <summary>
    /// Saves err as the error text of kind type, under the record that loadErr (type 0) to
    /// loadErr5 (type 5) read back into GameCanvas.errIphone to errIphoneRenPnt.
    /// </summary>
    public static void saveErrIphone(int type, string err)
    {
        string[] names = new string[] { "Err_run", "Err_Update", "Err_Render", "Err_cmd", "Err_upd", "Err_pnt" };
        ByteArrayOutputStream bystrem = new ByteArrayOutputStream();
        DataOutputStream dis = new DataOutputStream(bystrem);
        try
        {
            dis.writeUTF(err);
            // A type outside 0 to 5 makes names[type] throw inside the try, so the error is only
            // logged and nothing is saved.
            GameMidlet.saveRMS(names[type], bystrem.toByteArray());
            dis.close();
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Stores 2 when isX2 is true and 1 otherwise, and loadLvScr turns that byte back into a bool.
    /// </summary>
    public static void saveLvScr(bool isX2)
    {
        try
        {
            sbyte[] dataSend = new sbyte[] { (sbyte)1 };
            if (isX2)
                dataSend = new sbyte[] { (sbyte)2 };
            GameMidlet.saveRMS("MAIN_LevelScreen", dataSend);
        }
        catch (System.Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Returns false only when the stored byte is 1. saveLvScr(false) followed by loadLvScr() gives
    /// false, while saveLvScr(true), or no save at all, gives true.
    /// </summary>
    public static bool loadLvScr()
    {
        sbyte[] dataRec = GameMidlet.loadRMS("MAIN_LevelScreen");
        if (dataRec != null)
        {
            int lv = (int)dataRec[0];
            if (lv == 1)
                return false;
        }
        return true;
    }
}
