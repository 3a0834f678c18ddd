/// <summary>
/// Chat tab variants: inbox and world differ in the type code (3 and 1) they pass to MainTabChat,
/// and the system tab adds a claim command. Each commandPointer handles its own indexes for the
/// selected chatcur and then always forwards to the base class, so shared indexes keep working.
/// </summary>
public class Tab_Chat_Inbox : MainTabChat
{
	public Tab_Chat_Inbox(sbyte type, string name, int idObjChat, mVector vec)
		: base(3, name, idObjChat, vec)
	{
		indexIconTab = 10;
	}
}
public class Tab_Chat_System : MainTab_ChatDetail
{
	public Tab_Chat_System(string name, mVector vec)
		: base(name, vec)
	{
	}

	public override void initcmd()
	{
		cmdNhanQuaChatSysTem = new iCommand(Lang.nhan, 2, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 2:
			if (chatcur != null)
			{
				// The claim request is sent only while an entry is selected, and it carries that
				// entry's idChat.
				GlobalService.gI().chatSystem_NhanThuong(chatcur.idChat);
			}
			break;
		}
		base.commandPointer(index, subIndex);
	}
}
public class Tab_Chat_World : MainTabChat
{
	public Tab_Chat_World(string name, mVector vec)
		: base(1, name, -1, vec)
	{
	}

	public override void initcmd()
	{
		cmdPlayerInfo = new iCommand(Lang.thongTin, 2, this);
		cmdChatInbox = new iCommand(Lang.inbox, 3, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 2:
			// Info and inbox need both a selected entry and its objShow. Without them the command
			// does nothing.
			if (chatcur != null && chatcur.objShow != null)
			{
				GlobalService.gI().request_info(chatcur.objShow.id);
			}
			break;
		case 3:
			if (chatcur != null && chatcur.objShow != null)
			{
				GameScreen.inbox(chatcur.objShow.id, chatcur.objShow.name);
			}
			break;
		}
		base.commandPointer(index, subIndex);
	}
}
