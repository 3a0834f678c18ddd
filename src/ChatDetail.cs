/// <summary>
/// Holds one drawable row of a chat list, and builds the rows for each incoming message. The static
/// builders wrap the message text and append a fixed block to a shared mVector: a header row, one
/// row per wrapped line, a timestamp row and a spacer row. Only the header has a positive nline,
/// which holds the block's row count. Painting stacks rows by chaining each row's stored y, and the
/// height helpers sum hLine values. Selection code finds header rows by their positive nline, and
/// removal matches every row of a message by idChat.
/// </summary>
public class ChatDetail
{
    /// <summary>
    /// Has no initializer, so it is 0; setChatClan tags its rows with this value.
    /// </summary>
    public static sbyte TYPE_CLAN_CHAT;
    public sbyte typeChat;
    public string chatText;
    /// <summary>
    /// On a header row this is the number of rows in the message block. Body and spacer rows use 0,
    /// and the timestamp row from the inbox, world and clan builders uses -1. findMain_index and
    /// getHSelect rely on only headers being positive.
    /// </summary>
    public int nline;
    public int x;
    public int y;
    public int idObjChat;
    public int color;
    /// <summary>
    /// Vertical space the row takes; chatClanPaint adds it to a row's y to place the next row.
    /// </summary>
    public int hLine;
    public static sbyte TYPE_TEXT = 1;
    public static sbyte TYPE_CLAN_XIN_VAO = 2;
    public static sbyte TYPE_CHATWORLD = 3;
    public static sbyte TYPE_CHATINBOX = 4;
    public static sbyte TYPE_CHAT_SYSTEM_NHANQUA = 5;
    public int align;
    public int colorbg;
    public short idChat;
    /// <summary>
    /// -1 on every row except timestamp rows; when set, each paint rebuilds chatText from it.
    /// </summary>
    private long timeChat;
    private mFont fStr;
    private bool isMe;
    /// <summary>
    /// Margin in pixels, subtracted from the wrap width and used as the bubble indent when
    /// painting.
    /// </summary>
    public static int wnull = 30;
    public InfoMemList objShow;
    public mVector vecItemShow;
    /// <summary>
    /// These three values match the type argument of findMain_index.
    /// </summary>
    public const int FIND_INDEX_UP = 0;
    public const int FIND_INDEX_DOWN = 1;
    public const int TYPE_FIND_IDOBJ = 2;
    /// <summary>
    /// Row cap for the inbox, world and clan vectors; the oldest rows are dropped one at a time, so
    /// a block at the front can lose its header.
    /// </summary>
    private static int max = 80;

    public ChatDetail(short idChat, int nline, sbyte typeChat, int idObjChat, string chatText, int color, int typefont, int align, int hText, int colorbg)
    {
        this.timeChat = -1L;
        this.idChat = idChat;
        this.nline = nline;
        this.typeChat = typeChat;
        this.idObjChat = idObjChat;
        // Marks rows sent by the local player; paintText shifts their background to the right.
        if (idObjChat == GameScreen.player.ID)
        {
            this.isMe = true;
        }
        this.chatText = chatText;
        this.fStr = AvMain.setTextColor(color, typefont);
        // An explicit hText overrides the font height. For example, a font height of 12 with hText
        // 0 and a background colour gives hLine 14.
        if (hText > 0)
        {
            this.hLine = hText;
        }
        else
        {
            this.hLine = this.fStr.getHeight();
        }
        this.align = align;
        this.colorbg = colorbg;
        // A colorbg of -1 means no background; any other value adds 2 pixels of height for the
        // rounded bubble.
        if (colorbg != -1)
        {
            this.hLine += 2;
        }
        this.objShow = null;
        this.vecItemShow = null;
    }

    /// <summary>
    /// Appends an inbox message block to vec, creating vec if null, and returns it so the caller
    /// can keep the new vector.
    /// </summary>
    public static mVector setChatInbox(short idChat, int idObjChat, string nameObjChat, string chatText, sbyte levelInClan, long timeChat, int wpaint, mVector vec)
    {
        if (vec == null)
        {
            vec = new mVector();
        }
        sbyte typeChat = ChatDetail.TYPE_CHATINBOX;
        int color = AvMain.getColor_ChatClan(levelInClan);
        // Wraps to the paint width minus margins; for wpaint 200 each line fits in 160 pixels.
        string[] array = mFont.pixel_white.splitFontArray(chatText, wpaint - ChatDetail.wnull - 10);
        // Block size is header + wrapped lines + timestamp + spacer; two wrapped lines give nline
        // 5.
        int num = 3 + ((array != null) ? array.Length : 0);
        bool flag = false;
        if (idObjChat == GameScreen.player.ID)
        {
            flag = true;
        }
        // Other senders get a name header at font height; the local player gets an empty header
        // only 7 pixels tall.
        if (!flag)
        {
            ChatDetail chatDetail = new ChatDetail(idChat, num, typeChat, idObjChat, nameObjChat, color, 2, 0, 0, -1);
            vec.addElement(chatDetail);
            // Trimming after every single add keeps the vector at no more than max rows at any
            // point.
            if (vec.size() > ChatDetail.max)
            {
                vec.removeElementAt(0);
            }
        }
        else
        {
            ChatDetail chatDetail2 = new ChatDetail(idChat, num, typeChat, idObjChat, string.Empty, color, 2, 0, 7, -1);
            vec.addElement(chatDetail2);
            if (vec.size() > ChatDetail.max)
            {
                vec.removeElementAt(0);
            }
        }
        if (array != null)
        {
            int colorbg = 4079166;
            if (flag)
            {
                colorbg = 4079166;
            }
            for (int i = 0; i < array.Length; i++)
            {
                // Body rows carry nline 0 so they are never picked as a selectable header.
                ChatDetail chatDetail3 = new ChatDetail(idChat, 0, typeChat, idObjChat, array[i], 0, 0, 0, 0, colorbg);
                vec.addElement(chatDetail3);
                if (vec.size() > ChatDetail.max)
                {
                    vec.removeElementAt(0);
                }
            }
        }
        string chatText2 = CRes.setTimePaint(timeChat);
        // Align 1 puts the timestamp at the right edge; storing timeChat lets paint refresh the
        // label.
        ChatDetail chatDetail4 = new ChatDetail(idChat, -1, typeChat, idObjChat, chatText2, 4, 0, 1, 0, -1);
        chatDetail4.timeChat = timeChat;
        vec.addElement(chatDetail4);
        if (vec.size() > ChatDetail.max)
        {
            vec.removeElementAt(0);
        }
        // An empty 2-pixel row separates this block from the next message.
        ChatDetail chatDetail5 = new ChatDetail(idChat, 0, typeChat, idObjChat, string.Empty, color, 2, 0, 2, -1);
        vec.addElement(chatDetail5);
        if (vec.size() > ChatDetail.max)
        {
            vec.removeElementAt(0);
        }
        return vec;
    }

    /// <summary>
    /// Appends a world-chat block to GameScreen.infoGame.vecChatWorld, using the same row layout
    /// and cap as setChatInbox.
    /// </summary>
    public static void setChatWorld(InfoMemList objShow, short idChat, int idObjChat, string nameObjChat, string chatText, sbyte levelInClan, long timeChat, int wpaint)
    {
        sbyte typeChat = ChatDetail.TYPE_CHATWORLD;
        int color = AvMain.getColor_ChatClan(levelInClan);
        // A levelInClan of -1 replaces the clan-rank colour with colour 1.
        if (levelInClan == -1)
        {
            color = 1;
        }
        string[] array = mFont.pixel_white.splitFontArray(chatText, wpaint - ChatDetail.wnull - 10);
        int num = 3 + ((array != null) ? array.Length : 0);
        bool flag = false;
        if (idObjChat == GameScreen.player.ID)
        {
            flag = true;
        }
        if (!flag)
        {
            ChatDetail chatDetail = new ChatDetail(idChat, num, typeChat, idObjChat, nameObjChat, color, 2, 0, 0, -1);
            GameScreen.infoGame.vecChatWorld.addElement(chatDetail);
            if (GameScreen.infoGame.vecChatWorld.size() > ChatDetail.max)
            {
                GameScreen.infoGame.vecChatWorld.removeElementAt(0);
            }
            // Only headers of other senders get objShow; setting it after the add still reaches
            // the stored row, because the same object was added.
            chatDetail.objShow = objShow;
        }
        else
        {
            ChatDetail chatDetail2 = new ChatDetail(idChat, num, typeChat, idObjChat, string.Empty, color, 2, 0, 7, -1);
            GameScreen.infoGame.vecChatWorld.addElement(chatDetail2);
            if (GameScreen.infoGame.vecChatWorld.size() > ChatDetail.max)
            {
                GameScreen.infoGame.vecChatWorld.removeElementAt(0);
            }
        }
        if (array != null)
        {
            int colorbg = 4079166;
            if (flag)
            {
                colorbg = 4079166;
            }
            for (int i = 0; i < array.Length; i++)
            {
                ChatDetail chatDetail3 = new ChatDetail(idChat, 0, typeChat, idObjChat, array[i], 0, 0, 0, 0, colorbg);
                GameScreen.infoGame.vecChatWorld.addElement(chatDetail3);
                if (GameScreen.infoGame.vecChatWorld.size() > ChatDetail.max)
                {
                    GameScreen.infoGame.vecChatWorld.removeElementAt(0);
                }
            }
        }
        string chatText2 = CRes.setTimePaint(timeChat);
        ChatDetail chatDetail4 = new ChatDetail(idChat, -1, typeChat, idObjChat, chatText2, 4, 0, 1, 0, -1);
        chatDetail4.timeChat = timeChat;
        GameScreen.infoGame.vecChatWorld.addElement(chatDetail4);
        if (GameScreen.infoGame.vecChatWorld.size() > ChatDetail.max)
        {
            GameScreen.infoGame.vecChatWorld.removeElementAt(0);
        }
        ChatDetail chatDetail5 = new ChatDetail(idChat, 0, typeChat, idObjChat, string.Empty, color, 2, 0, 2, -1);
        GameScreen.infoGame.vecChatWorld.addElement(chatDetail5);
        if (GameScreen.infoGame.vecChatWorld.size() > ChatDetail.max)
        {
            GameScreen.infoGame.vecChatWorld.removeElementAt(0);
        }
    }

    /// <summary>
    /// Same block layout and cap as setChatInbox, but rows go to the local player's clan vector and
    /// are tagged TYPE_CLAN_CHAT.
    /// </summary>
    public static void setChatClan(short idChat, int idObjChat, string nameObjChat, string chatText, sbyte levelInClan, long timeChat, int wpaint)
    {
        sbyte typeChat = ChatDetail.TYPE_CLAN_CHAT;
        int color = AvMain.getColor_ChatClan(levelInClan);
        string[] array = mFont.pixel_white.splitFontArray(chatText, wpaint - ChatDetail.wnull - 10);
        int num = 3 + ((array != null) ? array.Length : 0);
        bool flag = false;
        if (idObjChat == GameScreen.player.ID)
        {
            flag = true;
        }
        if (!flag)
        {
            ChatDetail chatDetail = new ChatDetail(idChat, num, typeChat, idObjChat, nameObjChat, color, 2, 0, 0, -1);
            GameScreen.player.clan.vecChat.addElement(chatDetail);
            if (GameScreen.player.clan.vecChat.size() > ChatDetail.max)
            {
                GameScreen.player.clan.vecChat.removeElementAt(0);
            }
        }
        else
        {
            ChatDetail chatDetail2 = new ChatDetail(idChat, num, typeChat, idObjChat, string.Empty, color, 2, 0, 7, -1);
            GameScreen.player.clan.vecChat.addElement(chatDetail2);
            if (GameScreen.player.clan.vecChat.size() > ChatDetail.max)
            {
                GameScreen.player.clan.vecChat.removeElementAt(0);
            }
        }
        if (array != null)
        {
            int colorbg = 4079166;
            if (flag)
            {
                colorbg = 4079166;
            }
            for (int i = 0; i < array.Length; i++)
            {
                ChatDetail chatDetail3 = new ChatDetail(idChat, 0, typeChat, idObjChat, array[i], 0, 0, 0, 0, colorbg);
                GameScreen.player.clan.vecChat.addElement(chatDetail3);
                if (GameScreen.player.clan.vecChat.size() > ChatDetail.max)
                {
                    GameScreen.player.clan.vecChat.removeElementAt(0);
                }
            }
        }
        string chatText2 = CRes.setTimePaint(timeChat);
        ChatDetail chatDetail4 = new ChatDetail(idChat, -1, typeChat, idObjChat, chatText2, 4, 0, 1, 0, -1);
        chatDetail4.timeChat = timeChat;
        GameScreen.player.clan.vecChat.addElement(chatDetail4);
        if (GameScreen.player.clan.vecChat.size() > ChatDetail.max)
        {
            GameScreen.player.clan.vecChat.removeElementAt(0);
        }
        ChatDetail chatDetail5 = new ChatDetail(idChat, 0, typeChat, idObjChat, string.Empty, color, 2, 0, 2, -1);
        GameScreen.player.clan.vecChat.addElement(chatDetail5);
        if (GameScreen.player.clan.vecChat.size() > ChatDetail.max)
        {
            GameScreen.player.clan.vecChat.removeElementAt(0);
        }
    }

    /// <summary>
    /// Appends a block to vec with caller-chosen name, text and background colours and no row cap.
    /// Here the timestamp row has nline 0 rather than -1.
    /// </summary>
    public static void setClanText(short idChat, mVector vec, sbyte typeChat, int idObj, string nameObj, string chatText, long timeChat, int wpaint, int namecolor, int textcolor, int bgcolor)
    {
        string[] array = mFont.pixel_white.splitFontArray(chatText, wpaint - ChatDetail.wnull - 10);
        int num = 3 + ((array != null) ? array.Length : 0);
        bool flag = false;
        if (idObj == GameScreen.player.ID)
        {
            flag = true;
        }
        if (!flag)
        {
            ChatDetail chatDetail = new ChatDetail(idChat, num, typeChat, idObj, nameObj, namecolor, 2, 0, 0, -1);
            vec.addElement(chatDetail);
        }
        else
        {
            ChatDetail chatDetail2 = new ChatDetail(idChat, num, typeChat, idObj, string.Empty, namecolor, 2, 0, 7, -1);
            vec.addElement(chatDetail2);
        }
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                ChatDetail chatDetail3 = new ChatDetail(idChat, 0, typeChat, idObj, array[i], textcolor, 0, 0, 0, bgcolor);
                vec.addElement(chatDetail3);
            }
        }
        string chatText2 = CRes.setTimePaint(timeChat);
        ChatDetail chatDetail4 = new ChatDetail(idChat, 0, typeChat, idObj, chatText2, 4, 0, 1, 0, -1);
        chatDetail4.timeChat = timeChat;
        vec.addElement(chatDetail4);
        ChatDetail chatDetail5 = new ChatDetail(idChat, 0, typeChat, idObj, string.Empty, namecolor, 2, 0, 2, -1);
        vec.addElement(chatDetail5);
    }

    /// <summary>
    /// Same layout as setClanText, plus the header row carries objShow so paintObjEvent can draw
    /// that character beside it.
    /// </summary>
    public static void setObjEvent(short idChat, mVector vec, sbyte typeChat, InfoMemList objShow, int idObj, string nameObj, string chatText, long timeChat, int wpaint, int namecolor, int textcolor, int bgcolor)
    {
        string[] array = mFont.pixel_white.splitFontArray(chatText, wpaint - ChatDetail.wnull - 10);
        int num = 3 + ((array != null) ? array.Length : 0);
        bool flag = false;
        if (idObj == GameScreen.player.ID)
        {
            flag = true;
        }
        if (!flag)
        {
            ChatDetail chatDetail = new ChatDetail(idChat, num, typeChat, idObj, nameObj, namecolor, 2, 0, 0, -1);
            chatDetail.objShow = objShow;
            vec.addElement(chatDetail);
        }
        else
        {
            ChatDetail chatDetail2 = new ChatDetail(idChat, num, typeChat, idObj, string.Empty, namecolor, 2, 0, 7, -1);
            chatDetail2.objShow = objShow;
            vec.addElement(chatDetail2);
        }
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                ChatDetail chatDetail3 = new ChatDetail(idChat, 0, typeChat, idObj, array[i], textcolor, 0, 0, 0, bgcolor);
                vec.addElement(chatDetail3);
            }
        }
        string chatText2 = CRes.setTimePaint(timeChat);
        ChatDetail chatDetail4 = new ChatDetail(idChat, 0, typeChat, idObj, chatText2, 4, 0, 1, 0, -1);
        chatDetail4.timeChat = timeChat;
        vec.addElement(chatDetail4);
        ChatDetail chatDetail5 = new ChatDetail(idChat, 0, typeChat, idObj, string.Empty, namecolor, 2, 0, 2, -1);
        vec.addElement(chatDetail5);
    }

    /// <summary>
    /// Same layout as setClanText, plus the header row carries the item list that paintNhanQuaEvent
    /// draws beside it.
    /// </summary>
    public static void setNhanQuaEvent(short idChat, mVector vec, sbyte typeChat, mVector vecItem, int idObj, string nameObj, string chatText, long timeChat, int wpaint, int namecolor, int textcolor, int bgcolor)
    {
        string[] array = mFont.pixel_white.splitFontArray(chatText, wpaint - ChatDetail.wnull - 10);
        int num = 3 + ((array != null) ? array.Length : 0);
        bool flag = false;
        if (idObj == GameScreen.player.ID)
        {
            flag = true;
        }
        if (!flag)
        {
            ChatDetail chatDetail = new ChatDetail(idChat, num, typeChat, idObj, nameObj, namecolor, 2, 0, 0, -1);
            chatDetail.vecItemShow = vecItem;
            vec.addElement(chatDetail);
        }
        else
        {
            ChatDetail chatDetail2 = new ChatDetail(idChat, num, typeChat, idObj, string.Empty, namecolor, 2, 0, 7, -1);
            chatDetail2.vecItemShow = vecItem;
            vec.addElement(chatDetail2);
        }
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                ChatDetail chatDetail3 = new ChatDetail(idChat, 0, typeChat, idObj, array[i], textcolor, 0, 0, 0, bgcolor);
                vec.addElement(chatDetail3);
            }
        }
        string chatText2 = CRes.setTimePaint(timeChat);
        ChatDetail chatDetail4 = new ChatDetail(idChat, 0, typeChat, idObj, chatText2, 4, 0, 1, 0, -1);
        chatDetail4.timeChat = timeChat;
        vec.addElement(chatDetail4);
        ChatDetail chatDetail5 = new ChatDetail(idChat, 0, typeChat, idObj, string.Empty, namecolor, 2, 0, 2, -1);
        vec.addElement(chatDetail5);
    }

    /// <summary>
    /// Stores x and y even when nothing is drawn, so chatClanPaint can place the next row under
    /// this one while scrolled off-screen.
    /// </summary>
    public void paint(mGraphics g, int x, int y, int w, int yMin, int yMax)
    {
        this.x = x;
        this.y = y;
        bool flag = false;
        // Draws only within 20 pixels of the visible band, so partly visible rows at the edges
        // still appear.
        if (y > yMin - 20 && y < yMax + 20)
        {
            flag = true;
        }
        if (flag)
        {
            // Row type picks the renderer: reward rows draw items, clan join requests draw a
            // character, and everything else draws text.
            if (this.isTypePaintItem())
            {
                this.paintNhanQuaEvent(g, x, y, w, yMin, yMax);
            }
            else if (this.isTypePaintObj())
            {
                this.paintObjEvent(g, x, y, w, yMin, yMax);
            }
            else
            {
                this.paintText(g, x, y, w, yMin, yMax);
            }
        }
    }

    private bool isTypePaintItem()
    {
        return this.typeChat == ChatDetail.TYPE_CHAT_SYSTEM_NHANQUA;
    }

    private bool isTypePaintObj()
    {
        return this.typeChat == ChatDetail.TYPE_CLAN_XIN_VAO;
    }

    /// <summary>
    /// Draws the row's text, either in a rounded bubble when colorbg is set or as plain aligned
    /// text.
    /// </summary>
    public void paintText(mGraphics g, int x, int y, int w, int yMin, int yMax)
    {
        // Integer division gives 7 with wnull at 30.
        int num = ChatDetail.wnull / 4;
        if (this.timeChat != -1L)
        {
            this.chatText = CRes.setTimePaint(this.timeChat);
        }
        if (this.colorbg != -1)
        {
            int num2 = 3;
            int num3 = x + num;
            int num4 = w - ChatDetail.wnull;
            // With w 200, another sender's bubble spans x+4 to x+180, while the local player's
            // spans x+20 to x+196.
            if (this.isMe)
            {
                num3 = x + ChatDetail.wnull - num;
            }
            g.setColor(this.colorbg);
            g.fillRoundRect(num3 - num2, y, num4 + 2 * num2, this.hLine, 4, 4);
            this.fStr.drawString(g, this.chatText, num3, y, this.align);
        }
        else
        {
            // Without a background, align 1 anchors the text at the right edge and align 2 at the
            // centre.
            if (this.align == 1)
            {
                x += w;
            }
            else if (this.align == 2)
            {
                x += w / 2;
            }
            this.fStr.drawString(g, this.chatText, x, y, this.align);
        }
    }

    /// <summary>
    /// Draws the attached character at the left, then a background from the margin and the text 3
    /// pixels inside it.
    /// </summary>
    public void paintObjEvent(mGraphics g, int x, int y, int w, int yMin, int yMax)
    {
        if (this.timeChat != -1L)
        {
            this.chatText = CRes.setTimePaint(this.timeChat);
        }
        if (this.objShow != null)
        {
            // Drawn offset 30 pixels down from the row top, so it extends below the header row.
            this.objShow.charShow.paintCharShow(g, x + 10, y + 30, 0, true, false);
        }
        int num = x + ChatDetail.wnull;
        int num2 = 3;
        if (this.colorbg != -1)
        {
            int num3 = w - ChatDetail.wnull;
            g.setColor(this.colorbg);
            g.fillRoundRect(num, y, num3, this.hLine, 4, 4);
        }
        if (this.align == 1)
        {
            num = x + w;
        }
        else if (this.align == 2)
        {
            num = x + w / 2;
        }
        this.fStr.drawString(g, this.chatText, num + num2, y, this.align);
    }

    /// <summary>
    /// Lists the attached items down the left side, then draws the background and text like
    /// paintObjEvent.
    /// </summary>
    public void paintNhanQuaEvent(mGraphics g, int x, int y, int w, int yMin, int yMax)
    {
        if (this.timeChat != -1L)
        {
            this.chatText = CRes.setTimePaint(this.timeChat);
        }
        if (this.vecItemShow != null)
        {
            for (int i = 0; i < this.vecItemShow.size(); i++)
            {
                MainItem mainItem = (MainItem)this.vecItemShow.elementAt(i);
                int x2 = x + 5;
                // Items stack at a pitch of the tab image width plus 4 pixels.
                int num = y + i * (mImage.getImageWidth(AvMain.imgTab[4].image) + 4);
                // A lone item is shifted 10 pixels down instead of sitting at the row top.
                if (this.vecItemShow.size() < 2)
                {
                    num = y + 10;
                }
                mainItem.paint(g, x2, num, mImage.getImageWidth(AvMain.imgTab[4].image), true, true);
            }
        }
        int num2 = x + ChatDetail.wnull;
        int num3 = 3;
        if (this.colorbg != -1)
        {
            int num4 = w - ChatDetail.wnull;
            g.setColor(this.colorbg);
            g.fillRoundRect(num2, y, num4, this.hLine, 4, 4);
        }
        if (this.align == 1)
        {
            num2 = x + w;
        }
        else if (this.align == 2)
        {
            num2 = x + w / 2;
        }
        this.fStr.drawString(g, this.chatText, num2 + num3, y, this.align);
    }

    /// <summary>
    /// Total height of the first n rows, skipping null entries; n must not exceed the vector size.
    /// </summary>
    public static int getH(int n, mVector vecChat)
    {
        int num = 0;
        for (int i = 0; i < n; i++)
        {
            ChatDetail chatDetail = (ChatDetail)vecChat.elementAt(i);
            if (chatDetail != null)
            {
                num += chatDetail.hLine;
            }
        }
        return num;
    }

    /// <summary>
    /// Height of the whole message block starting at nfrom, by summing the nline rows beginning
    /// there. A non-header row has nline 0 or -1, so it yields 0.
    /// </summary>
    public static int getHSelect(int nfrom, mVector vecChat)
    {
        int num = 0;
        int num2 = 0;
        ChatDetail chatDetail = (ChatDetail)vecChat.elementAt(nfrom);
        if (chatDetail != null)
        {
            num2 = nfrom + chatDetail.nline;
        }
        if (num2 > 0)
        {
            for (int i = nfrom; i < num2; i++)
            {
                ChatDetail chatDetail2 = (ChatDetail)vecChat.elementAt(i);
                if (chatDetail2 != null)
                {
                    num += chatDetail2.hLine;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Paints rows top to bottom; every row after the first is placed at the previous row's stored
    /// y plus its hLine.
    /// </summary>
    public static void chatClanPaint(mGraphics g, mVector vec, int x, int y, int w, int ymin, int ymax)
    {
        for (int i = 0; i < vec.size(); i++)
        {
            ChatDetail chatDetail = (ChatDetail)vec.elementAt(i);
            ChatDetail chatDetail2 = (ChatDetail)vec.elementAt(i - 1);
            if (chatDetail2 != null)
            {
                y = chatDetail2.y + chatDetail2.hLine;
            }
            chatDetail.paint(g, x, y, w, ymin, ymax);
        }
    }

    /// <summary>
    /// Finds the nearest header row (nline &gt; 0) for selection. Type 0 scans forward from
    /// curIndex+1, type 1 scans backward from curIndex-1, and type 2 scans backward from curIndex
    /// itself. Each returns curIndex when nothing is found.
    /// </summary>
    public static int findMain_index(int type, mVector vec, int curIndex)
    {
        if (type == 0)
        {
            int num = curIndex + 1;
            if (num > vec.size() - 1)
            {
                // Clamps the start so a selection on the last row rescans that last row.
                num = vec.size() - 1;
            }
            for (int i = num; i < vec.size(); i++)
            {
                ChatDetail chatDetail = (ChatDetail)vec.elementAt(i);
                if (chatDetail != null && chatDetail.nline > 0)
                {
                    return i;
                }
            }
        }
        else
        {
            if (type == 1)
            {
                int num2 = curIndex - 1;
                if (num2 < 0)
                {
                    num2 = 0;
                }
                for (int j = num2; j >= 0; j--)
                {
                    ChatDetail chatDetail2 = (ChatDetail)vec.elementAt(j);
                    if (chatDetail2 != null && chatDetail2.nline > 0)
                    {
                        return j;
                    }
                }
                return curIndex;
            }
            if (type == 2)
            {
                int num3 = curIndex;
                if (num3 < 0)
                {
                    num3 = 0;
                }
                for (int k = num3; k >= 0; k--)
                {
                    ChatDetail chatDetail3 = (ChatDetail)vec.elementAt(k);
                    if (chatDetail3 != null && chatDetail3.nline > 0)
                    {
                        return k;
                    }
                }
                return curIndex;
            }
        }
        return curIndex;
    }

    /// <summary>
    /// Returns null for out-of-range indexes as well as for null entries.
    /// </summary>
    public static ChatDetail getChatDetail(mVector vec, int curIndex)
    {
        if (curIndex >= 0 && curIndex < vec.size())
        {
            ChatDetail chatDetail = (ChatDetail)vec.elementAt(curIndex);
            if (chatDetail != null)
            {
                return chatDetail;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the command list for the row's type; any other type gets an empty list.
    /// </summary>
    public mVector getAction()
    {
        mVector mVector = new mVector("action chat");
        if (this.typeChat == ChatDetail.TYPE_CLAN_XIN_VAO)
        {
            // Join-request commands are offered only when the local player's clan level is below
            // 3.
            if (Player.levelMe_InClan < 3)
            {
                mVector.addElement(GameCanvas.tabClan_History.cmdPlayerInfo);
                mVector.addElement(GameCanvas.tabClan_History.cmdChoVaoClan);
                mVector.addElement(GameCanvas.tabClan_History.cmdTuChoiChoVaoClan);
            }
        }
        else if (this.typeChat == ChatDetail.TYPE_CHAT_SYSTEM_NHANQUA)
        {
            mVector.addElement(GameCanvas.tab_Chat_System.cmdNhanQuaChatSysTem);
        }
        else if (this.typeChat == ChatDetail.TYPE_CHATWORLD)
        {
            mVector.addElement(GameCanvas.tab_ChatWorld.cmdPlayerInfo);
            mVector.addElement(GameCanvas.tab_ChatWorld.cmdChatInbox);
        }
        return mVector;
    }

    /// <summary>
    /// Removes every row sharing idChat, which clears a whole message block.
    /// </summary>
    public static void removeChatDetail_idChat(mVector vec, short idChat)
    {
        for (int i = 0; i < vec.size(); i++)
        {
            ChatDetail chatDetail = (ChatDetail)vec.elementAt(i);
            if (chatDetail != null)
            {
                if (chatDetail.idChat == idChat)
                {
                    vec.removeElement(chatDetail);
                    // Steps back so the element shifted into slot i is also checked.
                    i--;
                }
            }
        }
    }
}
