// Stands in for the game's server, and is not it: the quests. An NPC offers its quests in its menu
// (Handlers.Npc's "Quests"), a quest taken there counts the monsters of its kind that the player
// defeats, and once enough are it is finished at its end NPC for its reward; the quest tab asks for
// a quest's text and cancels it (-2 sub 17).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// data/quests.json.
    /// </summary>
    public class QuestsFile
    {
        public List<QuestData> quests = new List<QuestData>();
    }

    /// <summary>
    /// A quest: its kind (MainQuest.typeMainSub), the NPC that gives it and the one that takes it
    /// back (ids of maps.json's NPCs), what they say when it is offered, under way and done, the
    /// monster template and how many to defeat, and its reward.
    /// </summary>
    public class QuestData
    {
        public int id;
        public string name;
        public int type;
        public int npc;
        public int endNpc;
        public string talk;
        public string content;
        public string reminder;
        public string done;
        public int monster;
        public int count;
        public int coin;
        public int gem;
    }

    public partial class Handlers
    {
        /// <summary>
        /// The NPC's menus (-2 sub 20 menuType) of its quests, each entry the quest's id, and of
        /// one quest, with its entries.
        /// </summary>
        public const int MENU_QUESTS = 2, MENU_QUEST = 3;

        public const int QUEST_ACCEPT = 0, QUEST_FINISH = 1, QUEST_LATER = 2;

        /// <summary>
        /// The quest each connection was last offered in an NPC's quest menu.
        /// </summary>
        private readonly Dictionary<Connection, QuestData> questOffered = new Dictionary<Connection, QuestData>();

        private void registerQuest()
        {
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_QUEST, this.questRequest);
        }

        private QuestData questData(int id)
        {
            return this.world.data.quests.quests.Find(q => q.id == id);
        }

        public static bool questComplete(Character ch, QuestData q)
        {
            return ch.quests.Contains(q.id) && ch.questKills.TryGetValue(q.id, out int kills) && kills >= q.count;
        }

        private static bool questOpen(Character ch, QuestData q)
        {
            return !ch.quests.Contains(q.id) && !ch.questsDone.Contains(q.id);
        }

        /// <summary>
        /// After entering the world: the character's quests, for the quest tab and the NPCs'
        /// marks.
        /// </summary>
        private void enterWorldQuests(Connection c)
        {
            c.send(Replies.questList(this.world, c.character));
        }

        /// <summary>
        /// The NPC's "Quests": those it gives that the player has not taken, and those taken that
        /// it takes back.
        /// </summary>
        private void questMenu(Connection c, NpcData npc)
        {
            Character ch = c.character;
            List<(string, int)> entries = new List<(string, int)>();
            foreach (QuestData q in this.world.data.quests.quests)
            {
                if ((q.npc == npc.id && Handlers.questOpen(ch, q)) || (q.endNpc == npc.id && ch.quests.Contains(q.id)))
                {
                    entries.Add((q.name, q.id));
                }
            }
            if (entries.Count == 0)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "No quests yet."));
                return;
            }
            c.send(Replies.npcMenu(npc.id, MENU_QUESTS, "Quests", entries));
        }

        /// <summary>
        /// A pick in the NPC's quest menus: a quest, which the NPC then offers, takes back or
        /// reminds of; then Accept or Finish.
        /// </summary>
        private void questPick(Connection c, NpcData npc, int menu, int index)
        {
            Character ch = c.character;
            if (menu == MENU_QUESTS)
            {
                QuestData q = this.questData(index);
                if (q == null)
                {
                    return;
                }
                this.questOffered[c] = q;
                if (q.npc == npc.id && Handlers.questOpen(ch, q))
                {
                    c.send(Replies.npcMenu(npc.id, MENU_QUEST, q.talk, new List<(string, int)> { ("Accept", QUEST_ACCEPT), ("Later", QUEST_LATER) }));
                }
                else if (q.endNpc == npc.id && Handlers.questComplete(ch, q))
                {
                    c.send(Replies.npcMenu(npc.id, MENU_QUEST, q.done, new List<(string, int)> { ("Finish", QUEST_FINISH) }));
                }
                else if (q.endNpc == npc.id && ch.quests.Contains(q.id))
                {
                    c.send(Replies.notice(Replies.NOTICE_DIALOG, q.reminder));
                }
                return;
            }
            if (!this.questOffered.TryGetValue(c, out QuestData offered))
            {
                return;
            }
            this.questOffered.Remove(c);
            if (index == QUEST_ACCEPT && offered.npc == npc.id)
            {
                this.acceptQuest(c, offered);
            }
            else if (index == QUEST_FINISH && offered.endNpc == npc.id)
            {
                this.finishQuest(c, offered);
            }
        }

        private void acceptQuest(Connection c, QuestData q)
        {
            Character ch = c.character;
            if (!Handlers.questOpen(ch, q))
            {
                return;
            }
            ch.quests.Add(q.id);
            ch.questKills[q.id] = 0;
            this.world.save();
            c.send(Replies.questList(this.world, ch));
            c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Quest taken: " + q.name));
        }

        /// <summary>
        /// A done quest is handed in: the reward, and it is finished.
        /// </summary>
        private void finishQuest(Connection c, QuestData q)
        {
            Character ch = c.character;
            if (!Handlers.questComplete(ch, q))
            {
                return;
            }
            ch.quests.Remove(q.id);
            ch.questKills.Remove(q.id);
            ch.questsDone.Add(q.id);
            ch.coin += q.coin;
            ch.gem += q.gem;
            this.world.save();
            c.send(Replies.inventory(this.world.data, ch));
            c.send(Replies.questList(this.world, ch));
            c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Quest finished: " + q.name));
        }

        /// <summary>
        /// After a monster is defeated: each quest under way that asks for its kind counts it;
        /// the client hears of the count (type 6 and the quest info at the top), and of the quest
        /// done (type 5).
        /// </summary>
        private void questKill(Connection c, Monster m)
        {
            Character ch = c.character;
            foreach (int id in ch.quests)
            {
                QuestData q = this.questData(id);
                if (q == null || q.monster != m.template || Handlers.questComplete(ch, q))
                {
                    continue;
                }
                ch.questKills.TryGetValue(id, out int kills);
                ch.questKills[id] = kills + 1;
                c.send(Replies.questText(this.world, ch, q));
                if (Handlers.questComplete(ch, q))
                {
                    c.send(Replies.questDone(id));
                    c.send(Replies.notice(ReadMessenge.text_mess, q.name + ": done. Back to " + Replies.questNpcName(this.world, q.endNpc) + "."));
                }
                else
                {
                    c.send(Replies.notice(ReadMessenge.text_mess, q.name + ": " + this.world.data.monster(q.monster).name + " " + (kills + 1) + "/" + q.count));
                }
            }
        }

        /// <summary>
        /// -2 sub 17 [action, quest] (GlobalService.quest): take a quest (3), cancel one taken
        /// (4), or ask for a taken one's text (6).
        /// </summary>
        private void questRequest(Connection c, DataInputStream r)
        {
            sbyte action = r.readByte();
            QuestData q = this.questData(r.readShort());
            if (!c.inWorld || q == null)
            {
                return;
            }
            Character ch = c.character;
            if (action == ReadMessenge.QUEST_RECEIVE)
            {
                this.acceptQuest(c, q);
            }
            else if (action == ReadMessenge.QUEST_CANCEL)
            {
                // The list goes back also when the quest was not taken: it closes the client's
                // waiting dialog.
                if (ch.quests.Remove(q.id))
                {
                    ch.questKills.Remove(q.id);
                    this.world.save();
                }
                c.send(Replies.questList(this.world, ch));
            }
            else if (action == ReadMessenge.QUEST_CONTENT && ch.quests.Contains(q.id))
            {
                c.send(Replies.questText(this.world, ch, q));
            }
        }
    }
}
