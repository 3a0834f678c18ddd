/*
 * Shows a one-line request bar: a text strip with a row of caption buttons, kept in mVector queues
 * where only the first element is updated, painted and given keys. Each createRequest variant sets
 * the text, id, type and button list, and lays the buttons out to the right of the text. update
 * then runs a state machine held in stt. The bar slides in when dx starts above 0, scrolls
 * overlong text, and after a 10-second timer and enough full scrolls it slides out and flags
 * isRemove. A pressed button reaches commandPointer, which maps the command's indexMenu to a
 * GlobalService request and usually flags isRemove.
 */
using UnityEngine;

/// <summary>
/// update and commandPointer both end by calling the AvMain versions.
/// </summary>
public class RequestPopup : AvMain
{
    public RequestPopup()
    {
        // Builds the template commands once. Their indexMenu values are the cases of
        // commandPointer, and the create methods copy captions and indexes from them.
        this.initCmd();
    }

    /// <summary>
    /// Builds an upgrade bar for a list of items. vecItem is kept for the Upgrade calls in
    /// commandPointer. Each given command is copied with this popup as its handler, so a tap
    /// reaches this popup's commandPointer with the original indexMenu and subIndex. The type is
    /// TYPE_SELLITEM, so removeVec_id and removeVec_type drop this bar at once instead of sliding
    /// it out.
    /// </summary>
    public void createRequest_lvUPStone(string info, mVector vecItem, mVector veccmd)
    {
        this.type = RequestPopup.TYPE_SELLITEM;
        this.font = mFont.pixel_white;
        this.info = info;
        this.id = 0;
        this.vecItem = vecItem;
        this.cmdAutoSend = null;
        this.vecCmd = new mVector();
        // A null veccmd leaves no buttons, and the text strip then takes the whole width.
        if (veccmd != null)
        {
            for (int i = 0; i < veccmd.size(); i++)
            {
                iCommand iCommand = (iCommand)veccmd.elementAt(i);
                this.vecCmd.addElement(new iCommand(iCommand.caption, iCommand.indexMenu, iCommand.subIndex, this));
            }
        }
        int num = iCommand.wButtonCmd;
        int num2 = iCommand.hButtonCmd;
        int num3 = 2;
        // The strip is the tab area plus 12, less one button and a 2-pixel gap per command, so
        // text and buttons together span that width. For example, with a 200-pixel total, two
        // commands and 30-pixel buttons, w = 200 - 2*32 = 136.
        this.w = MainTab.wTab + MainTab.wInfo + 12 - this.vecCmd.size() * (num + num3);
        this.wpStr = this.w;
        this.h = num2;
        this.x = MainTab.xTab;
        this.y = MainTab.yTab + MainTab.hTab;
        // Button j starts at x + w + 2 + j*(button width + 2). With w = 136 and 30-pixel buttons,
        // button 0 starts at x+138 and button 1 at x+170.
        for (int j = this.vecCmd.size() - 1; j >= 0; j--)
        {
            iCommand iCommand2 = (iCommand)this.vecCmd.elementAt(j);
            int x = this.x + this.w + 2 + j * (num + num3);
            iCommand2.setPosBtn(x, this.y, num, this.h, iCommand2.caption);
        }
        // -1 marks the 10-second close timer as not started; update starts it once dx reaches 0.
        this.timeRemove = -1L;
        this.stt = 0;
        // maxdx is the full bar width, where update's slide-out ends. dx is then zeroed, so this
        // bar appears in place without sliding in, unlike createRequest.
        this.dx = (this.maxdx = this.w + this.vecCmd.size() * (num + num3));
        this.dx = 0;
        this.vx = 0;
    }

    /// <summary>
    /// Builds a one-button sell bar for an inventory item. id becomes the item's slot so that
    /// removeVec_id can find the bar. num is stored as the button's subIndex, which case 4 of
    /// commandPointer passes as the last argument of sellItem.
    /// </summary>
    public void createRequest_SellItem(string info, MainItem item, int num, sbyte typeInven)
    {
        this.type = RequestPopup.TYPE_SELLITEM;
        this.font = mFont.pixel_white;
        this.info = info;
        this.item = item;
        this.id = this.item.idSlot;
        this.typeInven = typeInven;
        this.cmdAutoSend = null;
        this.vecCmd = new mVector("msgdialog set_SellIem_info");
        this.vecCmd.addElement(new iCommand(this.cmdSellItem.caption, this.cmdSellItem.indexMenu, num, this));
        int num2 = iCommand.wButtonCmd;
        int num3 = iCommand.hButtonCmd;
        int num4 = 2;
        this.w = MainTab.wTab + MainTab.wInfo + 12 - this.vecCmd.size() * (num2 + num4);
        this.wpStr = this.w;
        this.h = num3;
        this.x = MainTab.xTab;
        this.y = MainTab.yTab + MainTab.hTab;
        for (int i = this.vecCmd.size() - 1; i >= 0; i--)
        {
            iCommand iCommand = (iCommand)this.vecCmd.elementAt(i);
            int x = this.x + this.w + 2 + i * (num2 + num4);
            iCommand.setPosBtn(x, this.y, num2, this.h, iCommand.caption);
        }
        this.timeRemove = -1L;
        this.stt = 0;
        // Same full-width layout and instant appearance as createRequest_lvUPStone, here with one
        // button.
        this.dx = (this.maxdx = this.w + this.vecCmd.size() * (num2 + num4));
        this.dx = 0;
        this.vx = 0;
    }

    /// <summary>
    /// Like createRequest_lvUPStone, but it keeps the item and stores the shop id as id. Cases 5 to
    /// 7 of commandPointer send that id together with the item's template id.
    /// </summary>
    public void createRequest_BuyItem(string info, MainItem item, short idShop, mVector veccmd)
    {
        this.type = RequestPopup.TYPE_SELLITEM;
        this.font = mFont.pixel_white;
        this.info = info;
        this.item = item;
        this.id = idShop;
        this.cmdAutoSend = null;
        this.vecCmd = new mVector();
        if (veccmd != null)
        {
            for (int i = 0; i < veccmd.size(); i++)
            {
                iCommand iCommand = (iCommand)veccmd.elementAt(i);
                this.vecCmd.addElement(new iCommand(iCommand.caption, iCommand.indexMenu, iCommand.subIndex, this));
            }
        }
        int num = iCommand.wButtonCmd;
        int num2 = iCommand.hButtonCmd;
        int num3 = 2;
        this.w = MainTab.wTab + MainTab.wInfo + 12 - this.vecCmd.size() * (num + num3);
        this.wpStr = this.w;
        this.h = num2;
        this.x = MainTab.xTab;
        this.y = MainTab.yTab + MainTab.hTab;
        for (int j = this.vecCmd.size() - 1; j >= 0; j--)
        {
            iCommand iCommand2 = (iCommand)this.vecCmd.elementAt(j);
            int x = this.x + this.w + 2 + j * (num + num3);
            iCommand2.setPosBtn(x, this.y, num, this.h, iCommand2.caption);
        }
        this.timeRemove = -1L;
        this.stt = 0;
        this.dx = (this.maxdx = this.w + this.vecCmd.size() * (num + num3));
        this.dx = 0;
        this.vx = 0;
    }

    /// <summary>
    /// Builds a PvP, clan or server-message bar with one accept button. For these three types it
    /// also keeps a cancel command off screen in cmdAutoSend, which update performs when the bar
    /// finishes sliding out. Any other type gets no new button and no auto command.
    /// </summary>
    public void createRequest(short id, sbyte type, string info)
    {
        // isRemove and nRead are reset, so the close logic starts fresh for a reused instance.
        this.isRemove = false;
        this.nRead = 0;
        this.font = mFont.pixel_white;
        this.id = id;
        this.type = type;
        this.info = info;
        // A non-empty command list is kept, so the new button is appended after the existing ones
        // instead of replacing them.
        if (this.vecCmd == null || this.vecCmd.size() == 0)
        {
            this.vecCmd = new mVector("vecCmd PVPrequest");
        }
        this.cmdAutoSend = null;
        if (this.type == RequestPopup.TYPE_PVP)
        {
            this.vecCmd.addElement(new iCommand(this.cmdPvP_ok.caption, this.cmdPvP_ok.indexMenu, this));
            this.cmdAutoSend = new iCommand(this.cmdPvP_cancel.caption, this.cmdPvP_cancel.indexMenu, this);
        }
        else if (this.type == RequestPopup.TYPE_CLAN)
        {
            this.vecCmd.addElement(new iCommand(this.cmdClan_ok.caption, this.cmdClan_ok.indexMenu, this));
            this.cmdAutoSend = new iCommand(this.cmdClan_cancel.caption, this.cmdClan_cancel.indexMenu, this);
        }
        else if (this.type == RequestPopup.TYPE_SERVER_MESS)
        {
            this.vecCmd.addElement(new iCommand(this.cmdServer_ok.caption, this.cmdServer_ok.indexMenu, this));
            this.cmdAutoSend = new iCommand(this.cmdServer_cancel.caption, this.cmdServer_cancel.indexMenu, this);
        }
        int num = 24;
        int num2 = 2;
        // Here the text's pixel width sets the strip, less 26 pixels per 24-pixel square button,
        // capped at MotherCanvas.hw.
        this.w = mFont.pixel_white.getWidth(this.info) - this.vecCmd.size() * (num + num2);
        if (this.w > MotherCanvas.hw)
        {
            this.w = MotherCanvas.hw;
        }
        this.wpStr = this.w;
        this.h = num;
        // Right-aligns the bar: strip plus buttons end 1 pixel plus getIPdx() left of the canvas's
        // right edge, and the top sits getIPdx() down.
        this.x = MotherCanvas.w - this.w - this.vecCmd.size() * (num + num2) - 1 - GameCanvas.getIPdx();
        this.y = GameCanvas.getIPdx();
        for (int i = this.vecCmd.size() - 1; i >= 0; i--)
        {
            iCommand iCommand = (iCommand)this.vecCmd.elementAt(i);
            int x = this.x + this.w + 2 + i * (num + num2);
            iCommand.setPosBtn(x, this.y, num, this.h, iCommand.caption);
        }
        this.timeRemove = -1L;
        this.stt = 0;
        // dx starts at maxdx, so the bar begins pushed fully off to the right and update slides it
        // in.
        this.dx = (this.maxdx = this.w + this.vecCmd.size() * (num + num2));
        this.vx = 0;
    }

    public void initCmd()
    {
        this.cmdPvP_ok = new iCommand(Lang.ok, 0, this);
        this.cmdPvP_cancel = new iCommand(Lang.cancel, 1, this);
        this.cmdClan_ok = new iCommand(Lang.ok, 2, this);
        this.cmdClan_cancel = new iCommand(Lang.cancel, 3, this);
        this.cmdSellItem = new iCommand(Lang.ok, 4, this);
        this.cmdOk_buyitem = new iCommand(Lang.ok, 5, this);
        this.cmdOk_buyCloak_quybang = new iCommand(Lang.money_clan, 6, this);
        this.cmdRemoveItemLocked = new iCommand(Lang.remove, 8, this);
        this.cmdOk_useItem = new iCommand(Lang.useItem, 9, this);
        this.cmdQuest_cancel = new iCommand(Lang.cancel, 10, this);
        this.cmdServer_ok = new iCommand(Lang.ok, 11, this);
        this.cmdServer_cancel = new iCommand(Lang.cancel, 12, this);
        this.cmdLvUpStone = new iCommand(Lang.level_up, 13, this);
        this.cmdSplitStone = new iCommand(Lang.split, 14, this);
        this.cmdNotiEnchantStone = new iCommand(Lang.enchant, 15, this);
        this.cmdAuoLvUpStone = new iCommand(Lang.auto, 16, this);
        this.cmdLvUpItem = new iCommand(Lang.enhancement, 17, this);
        this.cmdRepairItem = new iCommand(Lang.repair, 18, this);
    }

    /// <summary>
    /// Publishes the bar's rectangle to PaintInfoGameScreen's static fields, then draws everything
    /// shifted right by dx. The text is clipped to the strip inset by 7 pixels on each side and
    /// shifted left by dxStr to scroll. The clip is reset before the buttons, which are drawn at
    /// their laid-out positions plus dx.
    /// </summary>
    public override void paint(mGraphics g)
    {
        PaintInfoGameScreen.xRequest_popup = this.x;
        PaintInfoGameScreen.yRequest_popup = this.y;
        PaintInfoGameScreen.wRequest_popup = this.w;
        PaintInfoGameScreen.hRequest_popup = this.h;
        AvMain.paintbutton_vuong(g, 0, this.x + this.dx, this.y, this.w, this.h);
        g.setClip(this.x + 7 + this.dx, this.y, this.wpStr - 14, this.h);
        mFont.pixel_brown.drawString(g, this.info, this.x + 7 - this.dxStr + this.dx, this.y + 4, 0);
        GameCanvas.resetTrans(g);
        for (int i = this.vecCmd.size() - 1; i >= 0; i--)
        {
            iCommand iCommand = (iCommand)this.vecCmd.elementAt(i);
            iCommand.paintOnlyCaption(g, iCommand.xCmd + this.dx, iCommand.yCmd, 0, 2);
        }
    }

    public override void update()
    {
        if (this.stt == 0)
        {
            // Easing: each step moves by half the remaining distance, at least 2. vx starts at 0,
            // so the first call only sets it. For example, dx 100 goes 100, 50, 25, 13, 7, 4, 2,
            // 0.
            if (this.dx > 0)
            {
                this.dx -= this.vx;
                if (this.dx < 0)
                {
                    this.dx = 0;
                }
            }
            this.vx = this.dx / 2;
            if (this.vx < 2)
            {
                this.vx = 2;
            }
            if (this.dx == 0)
            {
                // The timer is set once, on the first frame the bar is at rest.
                if (this.timeRemove == -1L)
                {
                    this.timeRemove = GameCanvas.timeNow + 10000L;
                }
                // Buttons respond to the pointer only while the bar is at rest.
                for (int i = 0; i < this.vecCmd.size(); i++)
                {
                    iCommand iCommand = (iCommand)this.vecCmd.elementAt(i);
                    iCommand.updatePointer();
                }
                // Marquee for text wider than the strip. After 20 frames dxStr advances one pixel
                // per frame until the text's end is visible. A further 20 frames later it jumps
                // back to 0, and nRead counts one full read.
                if (this.font.getWidth(this.info + 10) > this.wpStr)
                {
                    if (this.dxStr < this.font.getWidth(this.info + 10) - this.wpStr)
                    {
                        this.timeRun++;
                        if (this.timeRun > 20)
                        {
                            this.dxStr++;
                            this.timewait = 0;
                        }
                    }
                    else
                    {
                        this.timewait++;
                        if (this.timewait > 20)
                        {
                            this.nRead++;
                            this.timeRun = 0;
                            this.dxStr = 0;
                        }
                    }
                }
                // Sliding out needs both the 10 seconds to have passed and nRead above 3; nRead
                // only grows in the scroll branch above.
                if (GameCanvas.timeNow - this.timeRemove >= 0L && this.nRead > 3)
                {
                    this.stt = 1;
                    this.vx = 5;
                }
            }
        }
        // The slide-out accelerates: vx starts at 5 and grows by 2 per frame, so dx goes 5, 12, 21
        // and so on. Once dx passes maxdx the bar is flagged and the auto command, if any, runs.
        // updateVec removes the bar in that same call, so along that path the auto command runs
        // once.
        if (this.stt == 1)
        {
            this.dx += this.vx;
            this.vx += 2;
            if (this.dx > this.maxdx)
            {
                this.isRemove = true;
                if (this.cmdAutoSend != null)
                {
                    this.cmdAutoSend.perform();
                }
            }
        }
        base.update();
    }

    /// <summary>
    /// The fire key or held key 13 performs the first button, then clears the fire key so it is not
    /// handled again.
    /// </summary>
    public void updatekey_vec()
    {
        bool flag = false;
        if (GameCanvas.keyFire() || GameCanvas.keyMyHold[13])
        {
            flag = true;
        }
        if (flag)
        {
            iCommand iCommand = (iCommand)this.vecCmd.elementAt(0);
            iCommand.perform();
            GameCanvas.clearKeyFire();
        }
    }

    /// <summary>
    /// Only the front popup of the queue gets keys. paintVec and updateVec follow the same
    /// front-only rule, so queued popups show one at a time in insertion order.
    /// </summary>
    public void updatekeyVec(mVector vec)
    {
        if (vec.size() > 0)
        {
            RequestPopup requestPopup = (RequestPopup)vec.elementAt(0);
            requestPopup.updatekey_vec();
        }
    }

    public void paintVec(mGraphics g, mVector vec)
    {
        if (vec.size() > 0)
        {
            RequestPopup requestPopup = (RequestPopup)vec.elementAt(0);
            requestPopup.paint(g);
        }
    }

    /// <summary>
    /// Removal follows the update that set isRemove, so the next queued popup moves to the front
    /// for the following call.
    /// </summary>
    public void updateVec(mVector vec)
    {
        if (vec.size() > 0)
        {
            RequestPopup requestPopup = (RequestPopup)vec.elementAt(0);
            requestPopup.update();
            if (requestPopup.isRemove)
            {
                vec.removeElement(requestPopup);
            }
        }
    }

    /// <summary>
    /// Matches on both type and id. Sell bars are dropped at once; other types are set to slide out
    /// and leave through update.
    /// </summary>
    public void removeVec_id(mVector vec, sbyte type, short id)
    {
        if (vec.size() > 0)
        {
            for (int i = 0; i < vec.size(); i++)
            {
                RequestPopup requestPopup = (RequestPopup)vec.elementAt(i);
                if (requestPopup.type == type && requestPopup.id == id)
                {
                    if (type != RequestPopup.TYPE_SELLITEM)
                    {
                        requestPopup.stt = 1;
                    }
                    else
                    {
                        vec.removeElement(requestPopup);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works on this instance's own list fields: sell bars come from vecRequest_sellItem, all other
    /// types from vecRequest_mics. The backward loop keeps indexes valid when an element is
    /// removed.
    /// </summary>
    public void removeVec_type(sbyte type)
    {
        mVector mVector = this.vecRequest_mics;
        if (type == RequestPopup.TYPE_SELLITEM)
        {
            mVector = this.vecRequest_sellItem;
        }
        if (mVector.size() > 0)
        {
            for (int i = mVector.size() - 1; i >= 0; i--)
            {
                RequestPopup requestPopup = (RequestPopup)mVector.elementAt(i);
                if (requestPopup.type == type)
                {
                    if (type != RequestPopup.TYPE_SELLITEM)
                    {
                        requestPopup.stt = 1;
                    }
                    else
                    {
                        mVector.removeElement(requestPopup);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps each command's indexMenu, as set in initCmd, to a server request, and then mostly flags
    /// the bar for removal.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        switch (index)
        {
            case 0:
                // The id is a short: the (short) casts below keep it as it is, the (int) casts widen it.
                GlobalService.gI().accept_pvp((short)this.id);
                this.isRemove = true;
                break;
            case 1:
                GlobalService.gI().cancel_pvp((short)this.id);
                this.isRemove = true;
                break;
            case 2:
                GlobalService.gI().Clan_CMD(1, string.Empty, (int)this.id, 1);
                this.isRemove = true;
                break;
            case 3:
                GlobalService.gI().Clan_CMD(2, string.Empty, (int)this.id, 1);
                this.isRemove = true;
                break;
            // Sells using the stored inventory type and item. Then, instead of setting isRemove,
            // it removes every sell bar with this id from this instance's vecRequest_sellItem.
            case 4:
                if (this.item != null)
                {
                    GlobalService.gI().sellItem(this.typeInven, (sbyte)this.item.typeObject, (short)this.item.idSlot, (int)subIndex);
                }
                this.removeVec_id(this.vecRequest_sellItem, RequestPopup.TYPE_SELLITEM, this.id);
                break;
            case 5:
                this.isRemove = true;
                if (this.item != null)
                {
                    GlobalService.gI().buyItem((short)this.id, (short)this.item.idTemplate);
                }
                break;
            case 6:
                this.isRemove = true;
                if (this.item != null)
                {
                    GlobalService.gI().buyItemCloak((short)this.id, (short)this.item.idTemplate, 12);
                }
                break;
            case 7:
                this.isRemove = true;
                if (this.item != null)
                {
                    GlobalService.gI().buyItemCloak((short)this.id, (short)this.item.idTemplate, 11);
                }
                break;
            case 8:
                this.isRemove = true;
                if (this.item != null)
                {
                    GlobalService.gI().remove_Item((sbyte)this.id, (sbyte)this.item.typeObject, (short)this.item.idSlot);
                }
                break;
            case 9:
                this.isRemove = true;
                if (this.item != null)
                {
                    GlobalService.gI().useItem((sbyte)this.id, (sbyte)this.item.typeObject, (short)this.item.idSlot);
                }
                break;
            case 10:
                this.isRemove = true;
                GlobalService.gI().quest(4, this.id);
                break;
            case 11:
                // Server-message accept and cancel send the same notify_mess call, differing only
                // in the last argument, 0 or 1.
                GlobalService.gI().notify_mess(6, (short)this.id, 0);
                this.isRemove = true;
                break;
            case 12:
                GlobalService.gI().notify_mess(6, (short)this.id, 1);
                this.isRemove = true;
                break;
            case 13:
                // The upgrade buttons send the item list kept by createRequest_lvUPStone, with 0,
                // 1, 4 or 6 as the first argument depending on the button.
                GlobalService.gI().Upgrade(0, this.vecItem);
                this.isRemove = true;
                break;
            case 14:
                GlobalService.gI().Upgrade(1, this.vecItem);
                this.isRemove = true;
                break;
            case 15:
                GlobalService.gI().enchantStone((short)this.id, (short)this.item.idSlot);
                this.isRemove = true;
                break;
            case 16:
                // This button sends nothing itself; it hands the item list to
                // Tab_lvupStone.setIsAuto.
                Tab_lvupStone.setIsAuto(true, this.vecItem);
                this.isRemove = true;
                break;
            case 17:
                GlobalService.gI().Upgrade(4, this.vecItem);
                this.isRemove = true;
                break;
            case 18:
                GlobalService.gI().Upgrade(6, this.vecItem);
                this.isRemove = true;
                break;
        }
        base.commandPointer(index, subIndex);
    }

    public const sbyte TYPE_PVP = 0;

    public const sbyte TYPE_CLAN = 1;

    public const sbyte TYPE_SELLITEM = 2;

    public const sbyte TYPE_SERVER_MESS = 3;

    /// <summary>
    /// Key used by removeVec_id and sent by commandPointer. It holds a request id, an item slot or
    /// a shop id, depending on which create method set it.
    /// </summary>
    public short id;

    /// <summary>
    /// One of the TYPE_ constants. It picks the list in removeVec_type and chooses slide-out or
    /// instant removal in both remove methods.
    /// </summary>
    public sbyte type;

    public sbyte typeInven;

    public string info;

    private mFont font;

    private mVector vecCmd = new mVector("vecCmd PVPrequest");

    public int w;

    public int h;

    public int x;

    public int y;

    /// <summary>
    /// Visible text width; text wider than this scrolls.
    /// </summary>
    public int wpStr;

    /// <summary>
    /// Current marquee offset in pixels, subtracted from the text's x in paint.
    /// </summary>
    public int dxStr;

    /// <summary>
    /// Time at which the bar may start closing, or -1 before the timer starts.
    /// </summary>
    private long timeRemove;

    public iCommand cmdPvP_ok;

    public iCommand cmdPvP_cancel;

    public iCommand cmdClan_ok;

    public iCommand cmdClan_cancel;

    /// <summary>
    /// Command performed when the bar finishes sliding out, or null for none.
    /// </summary>
    public iCommand cmdAutoSend;

    public iCommand cmdOk_buyitem;

    public iCommand cmdOk_buyCloak_quybang;

    public iCommand cmdSellItem;

    public iCommand cmdRemoveItemLocked;

    public iCommand cmdOk_useItem;

    public iCommand cmdQuest_cancel;

    public iCommand cmdServer_ok;

    public iCommand cmdServer_cancel;

    public iCommand cmdLvUpStone;

    public iCommand cmdAuoLvUpStone;

    public iCommand cmdSplitStone;

    public iCommand cmdNotiEnchantStone;

    public iCommand cmdLvUpItem;

    public iCommand cmdRepairItem;

    /// <summary>
    /// Queues whose front element is driven by the Vec methods; removeVec_type chooses between
    /// them.
    /// </summary>
    public mVector vecRequest_sellItem = new mVector("vecRequest_sellItem");

    public mVector vecRequest_mics = new mVector("vecRequest_mics");

    public mVector vecItem = new mVector("vecItem");

    private MainItem item;

    /// <summary>
    /// 0 while sliding in or at rest, 1 while sliding out.
    /// </summary>
    private int stt;

    /// <summary>
    /// Horizontal offset of the whole bar; 0 means fully shown.
    /// </summary>
    private int dx;

    /// <summary>
    /// Offset past which a sliding-out bar counts as gone.
    /// </summary>
    private int maxdx;

    private bool isRemove;

    private int timewait;

    private int timeRun;

    /// <summary>
    /// Completed marquee passes; more than 3 are needed before closing.
    /// </summary>
    private int nRead;

    /// <summary>
    /// Per-frame step of dx, used both for easing in and accelerating out.
    /// </summary>
    private int vx;
}
