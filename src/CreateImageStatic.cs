/// <summary>
/// Loads the game's interface and misc image assets from fixed resource paths and stores each one
/// in a static field on the class that uses it, either as a plain image from mImage.createImage or
/// wrapped in a FrameImage together with two integer constants. All the work happens in the static
/// LoadImage, which runs top to bottom with no try/catch of its own. Two blocks depend on platform
/// flags from GameMidlet and GameCanvas, and two loops fill existing arrays by index. Loading is
/// also handed to BoatSeaScr, Button and ItemMap, and GameScreen.infoGame is called as well.
/// </summary>
public class CreateImageStatic
{
    /// <summary>
    /// Does nothing. Instances carry no state, since everything the class sets is static.
    /// </summary>
    public CreateImageStatic()
    {
    }

    /// <summary>
    /// Must run only after PopupChat.mPopup, AvMain.imgTab and GameScreen.infoGame exist. The loops
    /// read the arrays' lengths and a method is called on infoGame, so a null in any of them throws
    /// NullReferenceException. Calling it again reloads every asset and replaces the stored
    /// references.
    /// </summary>
    public static void LoadImage()
    {
        BoatSeaScr.loadImg();
        // This is skipped when the low-graphics setting is on or the canvas reports J2ME. In that
        // case fraBg_info keeps whatever value it had before this call.
        if (!GameMidlet.lowGraphic && !GameCanvas.isJ2ME())
        {
            AvMain.fraBg_info = new FrameImage(mImage.createImage("/interface/i_bg_info.png"), 84, 77);
        }
        // The two analog-stick images for GamePad are loaded on every platform except PC, where
        // they are left untouched.
        if (!GameCanvas.isPc())
        {
            GamePad.imgAnalog1 = mImage.createImage("/interface/btn_icon_hd/analog1.png");
            GamePad.imgAnalog2 = mImage.createImage("/interface/btn_icon_hd/analog2.png");
        }
        AvMain.fraNoti = new FrameImage(mImage.createImage("/interface/i_noti.png"), 8, 13);
        AvMain.fraDOT = new FrameImage(mImage.createImage("/misc/m_dot.png"), 7, 7);
        AvMain.imgVS = mImage.createImage("/interface/i_vs.png");
        AvMain.fra_PVE_Bar_0 = new FrameImage(mImage.createImage("/interface/i_pve_bar_0.png"), 6, 15);
        AvMain.fra_PVE_Bar_1 = new FrameImage(mImage.createImage("/interface/i_pve_bar_1.png"), 34, 21);
        AvMain.fraCorner = new FrameImage(mImage.createImage("/interface/i_corner.png"), 6, 6);
        AvMain.imgMain_Corner = mImage.createImage("/interface/i_corner_main.png");
        AvMain.imgBg_corner = mImage.createImage("/interface/i_corner_bg.png");
        AvMain.imgBoard = mImage.createImage("/interface/iconnpc_board.png");
        AvMain.fraRank = new FrameImage(mImage.createImage("/interface/i_rank.png"), 14, 14);
        AvMain.fraSmallArrow = new FrameImage(mImage.createImage("/interface/i_smallarrow.png"), 5, 6);
        AvMain.fraAura = new FrameImage(mImage.createImage("/interface/i_auraicon.png"), 12, 12);
        AvMain.fraResist = new FrameImage(mImage.createImage("/interface/i_resist.png"), 7, 8);
        AvMain.fraPlusSkillPoint = new FrameImage(mImage.createImage("/interface/i_plus.png"), 10, 10);
        AvMain.fraIconNpc = new FrameImage(mImage.createImage("/interface/iconnpc.png"), 23, 18);
        AvMain.fraIconHoatDong = new FrameImage(mImage.createImage("/interface/i_hoatdongpoint.png"), 19, 17);
        AvMain.fraSkull = new FrameImage(mImage.createImage("/interface/i_skull.png"), 13, 13);
        AvMain.fraHPboss_1 = new FrameImage(mImage.createImage("/interface/i_hp_boss_1.png"), 10, 10);
        AvMain.fraHPMon = new FrameImage(mImage.createImage("/interface/i_hp_mon.png"), 60, 7);
        AvMain.fraHPboss = new FrameImage(mImage.createImage("/interface/i_hp_boss.png"), 10, 10);
        AvMain.imgItem_bound = mImage.createImage("/misc/item_bound.png");
        AvMain.fraStarIcon = new FrameImage(mImage.createImage("/misc/star_icon.png"), 9, 9);
        AvMain.fraDelay = new FrameImage(mImage.createImage("/interface/i_delayskill2.png"), 32, 32);
        AvMain.fraDelay2 = new FrameImage(mImage.createImage("/interface/i_delayskill3.png"), 24, 24);
        Item_Drop.fraChest = new FrameImage(mImage.createImage("/misc/m_item_drop.png"), 16, 10);
        AvMain.fraPk = new FrameImage(mImage.createImage("/interface/i_iconpk.png"), 12, 12);
        AvMain.fraQuest = new FrameImage(mImage.createImage("/interface/i_quest.png"), 23, 18);
        MainTab.fra_closeTab = new FrameImage(mImage.createImage("/interface/i_close_tab.png"), 24, 24);
        Tab_Skill.skill_dot = mImage.createImage("/interface/i_skill_dot.png");
        AvMain.fra_Money = new FrameImage(mImage.createImage("/interface/i_money_tab.png"), 8, 8);
        EagleTeleport.fraChimThan = new FrameImage(mImage.createImage("/misc/m_thuxaphu_chimthan.png"), 47, 38);
        EagleTeleport.fraCaDuoi = new FrameImage(mImage.createImage("/misc/m_thuxaphu_tt.png"), 107, 44);
        EagleTeleport.fraImg = new FrameImage(mImage.createImage("/misc/m_thuxaphu.png"), 42, 42);
        EagleTeleport.fraImg_truoc = new FrameImage(mImage.createImage("/misc/m_thuxaphu_truoc.png"), 42, 42);
        EagleTeleport.imgGio = mImage.createImage("/misc/m_thuxaphu_gio.png");
        AvMain.frabtn_vuong0 = new FrameImage(mImage.createImage("/interface/btn_cmd_0.png"), 10, 10);
        AvMain.frabtn_vuong1 = new FrameImage(mImage.createImage("/interface/btn_cmd_1.png"), 10, 10);
        AvMain.frabtn_vuong_1_0 = new FrameImage(mImage.createImage("/interface/btn_cmd_1_0.png"), 10, 10);
        AvMain.frabtn_vuong_1_1 = new FrameImage(mImage.createImage("/interface/btn_cmd_1_1.png"), 10, 10);
        AvMain.imgDelay = mImage.createImage("/interface/i_delayskill.png");
        AvMain.imgDelay4 = mImage.createImage("/interface/i_delayskill4.png");
        AvMain.imgLoadImage = new FrameImage(mImage.createImage("/interface/i_loadimg.png"), 16, 16);
        AvMain.imgHpBar_0 = mImage.createImage("/interface/i_hp_bar_0.png");
        AvMain.imgHpBar_1 = mImage.createImage("/interface/i_hp_bar_1.png");
        AvMain.imgHpBar_2 = mImage.createImage("/interface/i_hp_bar_2.png");
        AvMain.fraTextField = new FrameImage(mImage.createImage("/interface/tf_0.png"), 4, 8);
        AvMain.fraTextField1 = new FrameImage(mImage.createImage("/interface/tf_1.png"), 4, 8);
        PaintInfoGameScreen.fraCloseMenu = new FrameImage(mImage.createImage("/interface/i_close.png"), 18, 16);
        AvMain.fraFogetPass = new FrameImage(mImage.createImage("/interface/i_fgpass.png"), 14, 14);
        LoginScreen.logo = mImage.createImage("/interface/i_logo.png");
        AvMain.imgSelected_hand = mImage.createImage("/interface/select_hand.png");
        // The array's existing length decides how many files are read, and the index is built into
        // each path. A length of 3 loads chatpopup0.png, chatpopup1.png and chatpopup2.png into
        // slots 0 to 2, and a length of 0 loads none.
        for (int i = 0; i < PopupChat.mPopup.Length; i++)
        {
            PopupChat.mPopup[i] = mImage.createImage("/interface/chatpopup" + i + ".png");
        }
        LoginScreen.logo_Plus12 = mImage.createImage("/interface/i_plus12.png");
        // This uses the same scheme as the popup loop. There is one file per existing slot of
        // imgTab, named tab_0.png, tab_1.png and upward.
        for (int j = 0; j < AvMain.imgTab.Length; j++)
        {
            AvMain.imgTab[j] = mImage.createImage("/interface/tab_" + j + ".png");
        }
        WorldMap.fraPointer = new FrameImage(mImage.createImage("/minimap/minimap_pointer.png"), 6, 6);
        AvMain.imgFocus = mImage.createImage("/interface/select.png");
        AvMain.imgFocus_rec = mImage.createImage("/interface/select_rec.png");
        // Button fills in its own images rather than having them assigned here.
        Button.loadImg();
        // This is an instance call on the infoGame object rather than a static load. It runs after
        // Button.loadImg and the image assignments above it.
        GameScreen.infoGame.setPosPointer();
        LoadMap.fraPortal = new FrameImage(mImage.createImage("/misc/m_portal.png"), 26, 27);
        LoadMap.fraArrow = new FrameImage(mImage.createImage("/interface/btn_icon/btn_focus_1.png"), 21, 21);
        MainObject.fraChopmat = new FrameImage(mImage.createImage("/misc/m_chopmat.png"), 7, 3);
        // ItemMap prepares its item animation through its own static method, in place of any
        // createImage call here.
        ItemMap.set_animate_item();
        iCommand.imgBtnBg_0 = mImage.createImage("/interface/btn_icon/btn_bg_0.png");
        AvMain.imgMax = mImage.createImage("/interface/i_max.png");
    }
}
