// Stands in for the game's server, and is not it: the replies of the quests (-2 sub 17), each laid
// out as ReadMessenge.list_quest reads it.
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        private static Message quest(int type)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_QUEST);
            m.writer().writeByte(type);
            return m;
        }

        /// <summary>
        /// Type 1 (ReadMessenge.QuestCanReceive, QuestCurrent, QuestFinish): the quests the
        /// character can take (at whose NPC, on which map), those it has taken (what to do, the
        /// NPC that takes them back, the rewards, whether done) and those it has finished. The
        /// NPCs go by their template, as the client's NPC objects (idCatNPC) do.
        /// </summary>
        public static Message questList(World w, Character c)
        {
            List<QuestData> all = w.data.quests.quests;
            List<QuestData> open = all.FindAll(q => !c.quests.Contains(q.id) && !c.questsDone.Contains(q.id));
            Message m = Replies.quest(ReadMessenge.QUEST_LIST);
            DataOutputStream o = m.writer();
            o.writeShort(open.Count);
            foreach (QuestData q in open)
            {
                NpcData npc = Replies.questNpc(w, q.npc, out int map);
                o.writeShort(q.id);
                o.writeUTF(q.name);
                o.writeByte(q.type);
                o.writeInt(npc.template);
                o.writeUTF(q.talk);
                o.writeShort(map);
                o.writeUTF(npc.name);
            }
            List<QuestData> taken = all.FindAll(q => c.quests.Contains(q.id));
            o.writeShort(taken.Count);
            foreach (QuestData q in taken)
            {
                NpcData npc = Replies.questNpc(w, q.npc, out int map);
                NpcData end = Replies.questNpc(w, q.endNpc, out int endMap);
                o.writeShort(q.id);
                o.writeUTF(q.name);
                o.writeByte(q.type);
                // The kind of work (typeActionQuest): 0, defeating monsters.
                o.writeByte(0);
                o.writeInt(npc.template);
                o.writeUTF(q.talk);
                o.writeUTF(Replies.questContent(w, c, q));
                o.writeUTF(q.reminder);
                o.writeInt(end.template);
                o.writeUTF(q.done);
                // readVecItem 1: coins, gems, the third money, no potions; 2: no items.
                o.writeInt(q.coin);
                o.writeShort(q.gem);
                o.writeShort(0);
                o.writeByte(0);
                o.writeByte(0);
                o.writeShort(endMap);
                o.writeBoolean(Handlers.questComplete(c, q));
                o.writeUTF(end.name);
            }
            List<QuestData> done = all.FindAll(q => c.questsDone.Contains(q.id));
            o.writeShort(done.Count);
            foreach (QuestData q in done)
            {
                o.writeShort(q.id);
                o.writeUTF(q.name);
            }
            return m;
        }

        /// <summary>
        /// Type 5: the quest's work is done; it waits at its end NPC.
        /// </summary>
        public static Message questDone(int id)
        {
            Message m = Replies.quest(ReadMessenge.QUEST_COMPLETE);
            m.writer().writeShort(id);
            return m;
        }

        /// <summary>
        /// Type 6: a taken quest's text, with how far it has come, and the NPC that takes it back.
        /// </summary>
        public static Message questText(World w, Character c, QuestData q)
        {
            Message m = Replies.quest(ReadMessenge.QUEST_CONTENT);
            m.writer().writeShort(q.id);
            m.writer().writeUTF(Replies.questContent(w, c, q));
            m.writer().writeUTF(Replies.questNpc(w, q.endNpc, out _).name);
            return m;
        }

        /// <summary>
        /// What to do and the monsters defeated so far, a line each; the client adds whom to bring
        /// it back to.
        /// </summary>
        private static string questContent(World w, Character c, QuestData q)
        {
            c.questKills.TryGetValue(q.id, out int kills);
            return q.content + "\n" + w.data.monster(q.monster).name + ": " + kills + "/" + q.count + "\n";
        }

        public static string questNpcName(World w, int id)
        {
            return Replies.questNpc(w, id, out _).name;
        }

        /// <summary>
        /// The NPC with the id, and the map it stands on.
        /// </summary>
        private static NpcData questNpc(World w, int id, out int map)
        {
            foreach (MapData d in w.data.maps.maps)
            {
                NpcData npc = d.npcs.Find(n => n.id == id);
                if (npc != null)
                {
                    map = d.id;
                    return npc;
                }
            }
            map = -1;
            return null;
        }
    }
}
