// Stands in for the game's server, and is not it: the replies of the NPCs, the server's dialogs,
// the quests and travel, each laid out as the client's reader of it reads (named at each method).
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.open_NPC: the NPC, the menu's type (sent back with the entry picked), what
        /// the NPC says, each entry's caption and sub index, and the type byte (0) that the pick
        /// carries back.
        /// </summary>
        public static Message npcMenu(int npc, int menuType, string caption, List<(string caption, int index)> entries)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_DIALOG_NPC);
            DataOutputStream o = m.writer();
            o.writeShort(npc);
            o.writeShort(menuType);
            o.writeUTF(caption);
            o.writeByte(entries.Count);
            foreach ((string caption, int index) e in entries)
            {
                o.writeUTF(e.caption);
                o.writeByte(e.index);
            }
            o.writeByte(0);
            return m;
        }

        /// <summary>
        /// ReadMessenge.Dialog_More_server, type 0 (closable), 1 (modal), 2 (without close): the
        /// dialog's id, then each button's caption and the value it answers with.
        /// </summary>
        public static Message dialog(int id, int type, string text, List<(string caption, int value)> buttons)
        {
            Message m = new Message(Cmd_Message.DIALOG_SERVER);
            DataOutputStream o = m.writer();
            o.writeShort(id);
            o.writeByte(type);
            o.writeUTF(text);
            o.writeByte(buttons.Count);
            foreach ((string caption, int value) b in buttons)
            {
                o.writeUTF(b.caption);
                o.writeByte(b.value);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.Dialog_More_server, type 3: a dialog that opens a web link.
        /// </summary>
        public static Message dialogLink(int id, string text, string link)
        {
            Message m = new Message(Cmd_Message.DIALOG_SERVER);
            DataOutputStream o = m.writer();
            o.writeShort(id);
            o.writeByte(3);
            o.writeUTF(text);
            o.writeUTF(link);
            return m;
        }

        /// <summary>
        /// ReadMessenge.showMenu, plain (not the area menu, ReadMessenge.SHOWMENU_SUB_AREA 0, whose
        /// entries carry one more byte): the menu's id, caption, and each entry's id (which it
        /// reads as an icon id and sends back) and caption.
        /// </summary>
        public static Message serverMenu(int id, string caption, List<(int id, string caption)> entries)
        {
            Message m = new Message(Cmd_Message.SHOW_MENU);
            DataOutputStream o = m.writer();
            o.writeByte(1);
            o.writeByte(id);
            o.writeUTF(caption);
            o.writeByte(entries.Count);
            foreach ((int id, string caption) e in entries)
            {
                o.writeShort(e.id);
                o.writeUTF(e.caption);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.input_server: the form's id, its title, then each field's label, longest
        /// length and type (0 text, 1 number, 2 password).
        /// </summary>
        public static Message input(int id, string title, List<(string label, int max, int type)> fields)
        {
            Message m = new Message(Cmd_Message.INPUT_DIALOG);
            DataOutputStream o = m.writer();
            o.writeShort(id);
            o.writeUTF(title);
            o.writeByte(fields.Count);
            foreach ((string label, int max, int type) f in fields)
            {
                o.writeUTF(f.label);
                o.writeShort(f.max);
                o.writeByte(f.type);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.notify_mess type 5: a dialog counting down the seconds; count type 1 runs
        /// nothing at the end (0 would log in again).
        /// </summary>
        public static Message noticeCount(string text, int seconds)
        {
            Message m = Replies.notice(5, text);
            m.writer().writeShort(seconds);
            m.writer().writeByte(1);
            return m;
        }

        /// <summary>
        /// ReadMessenge.notify_mess type 6: the OK/Cancel popup, whose id comes back with the
        /// answer (-120 [6, id, 0 OK / 1 Cancel]).
        /// </summary>
        public static Message requestPopup(string text, int id)
        {
            Message m = Replies.notice(6, text);
            m.writer().writeShort(id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.accepChangeMap: 0 lets the client ask for the map change, 1 says it can't.
        /// </summary>
        public static Message atGate(int flag)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ACCEP_CHANGE_MAP);
            m.writer().writeByte(flag);
            return m;
        }

        /// <summary>
        /// ReadMessenge.listmap_xaphu: the maps the world map may go to, and the server index that
        /// Go sends back.
        /// </summary>
        public static Message worldMap(List<int> maps, int index)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_MAP);
            DataOutputStream o = m.writer();
            o.writeByte(maps.Count);
            foreach (int id in maps)
            {
                o.writeShort(id);
            }
            o.writeByte(index);
            return m;
        }

        /// <summary>
        /// ReadMessenge.teleport_eagle: the eagle comes for the player (or another) with this id.
        /// </summary>
        public static Message eagle(int id)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_JOIN_MAP_XEPHU);
            m.writer().writeInt(id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.bentau: type 0 (the boat sets off) with the crossing's seconds and the gems
        /// that make it faster; type 2 (faster) alone.
        /// </summary>
        public static Message boat(int type, int seconds, int gems)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.BENTAU);
            m.writer().writeByte(type);
            if (type == ReadMessenge.BENTAU_START)
            {
                m.writer().writeShort(seconds);
                m.writer().writeShort(gems);
            }
            return m;
        }
    }
}
