// Stands in for the game's server, and is not it: the clan (GLOBAL_CLAN), its sub-commands as
// GlobalService.Clan_CMD writes them, over the World's clans.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// Ranks: MainClan.LEVEL_TOCTRUONG (the head) down to LEVEL_CHIENSI (a warrior).
        /// </summary>
        private const int RANK_HEAD = 0;
        private const int RANK_DEPUTY = 1;
        private const int RANK_ELDER = 2;
        private const int RANK_WARRIOR = 3;

        /// <summary>
        /// The most coin and gem one donation gives (the client's Lang.donateCoinText and
        /// donateGemText tell the player so).
        /// </summary>
        private const int MAX_DONATE_COIN = 9999;
        private const int MAX_DONATE_GEM = 20;

        /// <summary>
        /// The notice board's entry that founds a clan, and its form (-117) that asks for the
        /// clan's name.
        /// </summary>
        public const int BOARD_CLAN = 11, INPUT_CLAN = 2;

        private void registerClan()
        {
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CLAN, this.clan);
        }

        private void clan(Connection c, DataInputStream r)
        {
            if (!c.inWorld)
            {
                return;
            }
            sbyte type = r.readByte();
            Clan k = this.clanOf(c.character.id);
            ClanMember me = k == null ? null : k.members.Find(x => x.id == c.character.id);
            switch (type)
            {
                case Replies.CLAN_INVITE:
                    this.clanInvite(c, k, me, r.readInt());
                    break;
                case Replies.CLAN_ACCEPT:
                case Replies.CLAN_REFUSE:
                {
                    // Rank byte 1: the answer to an invite popup (its id, the clan's); 0: a
                    // member's answer to a join request in the history (the one asking).
                    sbyte kind = r.readByte();
                    int id = r.readInt();
                    if (kind == 1)
                    {
                        this.clanInviteAnswer(c, k, id, type == Replies.CLAN_ACCEPT);
                    }
                    else
                    {
                        this.clanJoinAnswer(c, k, me, id, type == Replies.CLAN_ACCEPT);
                    }
                    break;
                }
                case Replies.CLAN_RANK:
                {
                    int id = r.readInt();
                    sbyte rank = r.readByte();
                    this.clanSetRank(c, k, me, id, rank);
                    break;
                }
                case Replies.CLAN_DATA:
                    if (k != null)
                    {
                        this.clanSendAll(c, k);
                    }
                    break;
                case Replies.CLAN_CHAT:
                {
                    string text = r.readUTF();
                    if (k != null && text.Trim().Length > 0)
                    {
                        ClanLine l = this.clanLine(k, c.character.id, text);
                        k.chat.Add(l);
                        this.clanTell(k, this.clanChatOf(Replies.CLAN_CHAT_LINE, k, new List<ClanLine> { l }));
                    }
                    break;
                }
                case Replies.CLAN_ASK_DATA:
                    if (k != null)
                    {
                        c.send(Replies.clanOf(k, c.character, me.rank));
                    }
                    break;
                case Replies.CLAN_SLOGAN:
                {
                    string slogan = r.readUTF();
                    if (k == null || me.rank > Handlers.RANK_DEPUTY)
                    {
                        c.send(Replies.notice(Replies.NOTICE_DIALOG, "Only the head and the deputy change the slogan."));
                        return;
                    }
                    k.slogan = slogan;
                    this.clanTell(k, Replies.clanSlogan(k));
                    break;
                }
                case Replies.CLAN_DONATE:
                {
                    sbyte kind = r.readByte();
                    int amount = kind == 0 || kind == 2 ? r.readInt() : 0;
                    this.clanDonate(c, k, me, kind == 2, amount);
                    break;
                }
                case Replies.CLAN_ASK_JOIN:
                    this.clanAskJoin(c, k, r.readInt());
                    break;
                default:
                    Console.WriteLine("GameServer: no clan request " + type);
                    break;
            }
        }

        /// <summary>
        /// The character's clan in the world, or null.
        /// </summary>
        private Clan clanOf(int characterId)
        {
            return this.world.clans.Find(k => k.members.Exists(m => m.id == characterId));
        }

        private Character clanCharacter(int id)
        {
            foreach (Account a in this.world.accounts)
            {
                Character c = a.characters.Find(x => x.id == id);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        private Connection clanOnline(int characterId)
        {
            return this.world.players.Find(p => p.character.id == characterId);
        }

        /// <summary>
        /// Sends to every member in the world.
        /// </summary>
        private void clanTell(Clan k, Message m)
        {
            foreach (ClanMember cm in k.members)
            {
                Connection p = this.clanOnline(cm.id);
                if (p != null)
                {
                    p.send(m);
                }
            }
        }

        /// <summary>
        /// Sends to every player on the character's map, the character included.
        /// </summary>
        private void clanTellMap(Character c, Message m)
        {
            foreach (Connection p in this.world.players.FindAll(x => x.character.map == c.map))
            {
                p.send(m);
            }
        }

        private ClanLine clanLine(Clan k, int from, string text)
        {
            k.lastLine++;
            return new ClanLine { id = k.lastLine, from = from, text = text, time = Replies.now() };
        }

        private Message clanChatOf(sbyte type, Clan k, List<ClanLine> lines)
        {
            List<string> names = new List<string>();
            List<int> ranks = new List<int>();
            foreach (ClanLine l in lines)
            {
                Character c = this.clanCharacter(l.from);
                ClanMember cm = k.members.Find(x => x.id == l.from);
                names.Add(c == null ? string.Empty : c.name);
                ranks.Add(cm == null ? Handlers.RANK_WARRIOR : cm.rank);
            }
            return Replies.clanChat(type, lines, names, ranks);
        }

        private Message clanHistoryOf(sbyte type, List<ClanLine> lines)
        {
            List<string> names = new List<string>();
            List<Character> askers = new List<Character>();
            foreach (ClanLine l in lines)
            {
                Character from = this.clanCharacter(l.from);
                names.Add(from == null ? string.Empty : from.name);
                askers.Add(l.asker >= 0 ? this.clanCharacter(l.asker) : null);
            }
            return Replies.clanHistory(type, lines, names, askers);
        }

        /// <summary>
        /// A line of the history, told to the members in the world.
        /// </summary>
        private void clanHistoryAdd(Clan k, ClanLine l)
        {
            k.history.Add(l);
            this.clanTell(k, this.clanHistoryOf(Replies.CLAN_HISTORY_LINE, new List<ClanLine> { l }));
        }

        private void clanSendMembers(Clan k)
        {
            this.clanTell(k, this.clanMembersOf(k));
        }

        private Message clanMembersOf(Clan k)
        {
            return Replies.clanMembers(k, k.members.ConvertAll(cm => this.clanCharacter(cm.id)));
        }

        /// <summary>
        /// The clan's data, members, chat, history and funds: what the clan screen shows.
        /// </summary>
        private void clanSendAll(Connection c, Clan k)
        {
            c.send(Replies.clanData(k));
            c.send(this.clanMembersOf(k));
            c.send(this.clanChatOf(Replies.CLAN_CHAT_ALL, k, k.chat));
            c.send(this.clanHistoryOf(Replies.CLAN_HISTORY_ALL, k.history));
            c.send(Replies.clanMoney(k));
        }

        /// <summary>
        /// Entering the world: the character's clan tag to everyone on its map, and the tags of
        /// the clans of the others there to it.
        /// </summary>
        private void clanEnterWorld(Connection c)
        {
            Clan k = this.clanOf(c.character.id);
            if (k != null)
            {
                this.clanTellMap(c.character, Replies.clanOf(k, c.character, k.members.Find(x => x.id == c.character.id).rank));
            }
            foreach (Connection p in this.world.players.FindAll(x => x != c && x.character.map == c.character.map))
            {
                Clan pk = this.clanOf(p.character.id);
                if (pk != null)
                {
                    c.send(Replies.clanOf(pk, p.character, pk.members.Find(x => x.id == p.character.id).rank));
                }
            }
        }

        /// <summary>
        /// A member (an elder or higher) invites a player in the world who is in no clan.
        /// </summary>
        private void clanInvite(Connection c, Clan k, ClanMember me, int targetId)
        {
            Connection target = this.clanOnline(targetId);
            if (k == null || me.rank > Handlers.RANK_ELDER)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "Only the clan's elders and higher invite."));
            }
            else if (target == null)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "That player is not here."));
            }
            else if (this.clanOf(targetId) != null)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, target.character.name + " is in a clan already."));
            }
            else if (k.members.Count >= k.maxMembers)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "The clan is full."));
            }
            else
            {
                if (!k.invited.Contains(targetId))
                {
                    k.invited.Add(targetId);
                }
                k.inviters[targetId] = c.character.id;
                target.send(Replies.clanInvite(k, c.character.name + " invites you to the clan " + k.name + "."));
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Invited " + target.character.name + "."));
            }
        }

        /// <summary>
        /// The invited player accepts or refuses the clan's invite.
        /// </summary>
        private void clanInviteAnswer(Connection c, Clan own, int clanId, bool accept)
        {
            Clan k = this.world.clans.Find(x => x.id == clanId);
            if (k == null || !k.invited.Remove(c.character.id))
            {
                return;
            }
            bool invitedBy = k.inviters.Remove(c.character.id, out int inviterId);
            if (!accept)
            {
                this.clanHistoryAdd(k, this.clanLine(k, -1, c.character.name + " refused the invite."));
                Connection inviter = invitedBy ? this.clanOnline(inviterId) : null;
                if (inviter != null)
                {
                    inviter.send(Replies.notice(Replies.NOTICE_MESSAGE, c.character.name + " refused the invite."));
                }
            }
            else if (own != null)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "You are in a clan already."));
            }
            else
            {
                this.clanJoin(k, c.character);
            }
        }

        /// <summary>
        /// A player in no clan founds one of the name typed in the form (its tag the name's first
        /// three letters) and heads it.
        /// </summary>
        private void clanFound(Connection c, string name)
        {
            name = name.Trim();
            string refused = this.clanOf(c.character.id) != null ? "You are in a clan already."
                : name.Length < 3 || name.Length > 12 ? "A clan's name has 3 to 12 letters."
                : this.world.clans.Exists(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase)) ? "The clan " + name + " exists already."
                : null;
            if (refused != null)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, refused));
                return;
            }
            Clan k = new Clan { id = 1, name = name, shortName = name.Substring(0, 3).ToUpperInvariant() };
            foreach (Clan x in this.world.clans)
            {
                k.id = Math.Max(k.id, x.id + 1);
            }
            this.world.clans.Add(k);
            this.clanJoin(k, c.character, Handlers.RANK_HEAD);
        }

        /// <summary>
        /// The character joins, as a warrior unless it founds the clan (its invite and join
        /// requests done with): its tag to its map, the members to the clan, a line in the history.
        /// </summary>
        private void clanJoin(Clan k, Character c, int rank = Handlers.RANK_WARRIOR)
        {
            if (k.members.Count >= k.maxMembers)
            {
                return;
            }
            k.invited.Remove(c.id);
            k.inviters.Remove(c.id);
            foreach (ClanLine asked in k.history.FindAll(l => l.asker == c.id))
            {
                k.history.Remove(asked);
                this.clanTell(k, Replies.clanHistoryRemoved(asked));
            }
            k.members.Add(new ClanMember { id = c.id, rank = rank });
            if (this.clanOnline(c.id) != null)
            {
                this.clanTellMap(c, Replies.clanOf(k, c, rank));
            }
            this.clanSendMembers(k);
            this.clanTell(k, Replies.clanData(k));
            this.clanHistoryAdd(k, this.clanLine(k, -1, c.name + (rank == Handlers.RANK_HEAD ? " founded the clan." : " joined the clan.")));
        }

        /// <summary>
        /// A player in no clan asks to join the clan: a join request in its history.
        /// </summary>
        private void clanAskJoin(Connection c, Clan own, int clanId)
        {
            Clan k = this.world.clans.Find(x => x.id == clanId);
            if (own != null || k == null)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, own != null ? "You are in a clan already." : "There is no such clan."));
                return;
            }
            if (k.history.Exists(l => l.asker == c.character.id))
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "You have asked already."));
                return;
            }
            ClanLine line = this.clanLine(k, c.character.id, c.character.name + " asks to join the clan.");
            line.asker = c.character.id;
            this.clanHistoryAdd(k, line);
            c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Asked to join " + k.name + "."));
        }

        /// <summary>
        /// A member above warrior accepts or refuses a join request: the request leaves the
        /// history; the one asking joins when accepted and still in no clan.
        /// </summary>
        private void clanJoinAnswer(Connection c, Clan k, ClanMember me, int askerId, bool accept)
        {
            ClanLine line = k == null ? null : k.history.Find(l => l.asker == askerId);
            if (line == null || me.rank > Handlers.RANK_ELDER)
            {
                return;
            }
            k.history.Remove(line);
            this.clanTell(k, Replies.clanHistoryRemoved(line));
            Character asker = this.clanCharacter(askerId);
            if (accept && asker != null && this.clanOf(askerId) == null)
            {
                this.clanJoin(k, asker);
            }
            else if (!accept && asker != null)
            {
                Connection p = this.clanOnline(askerId);
                if (p != null)
                {
                    p.send(Replies.notice(Replies.NOTICE_MESSAGE, k.name + " refused your request."));
                }
            }
        }

        /// <summary>
        /// A rank for another member: 1 and 2 raise, 3 lowers, -1 sends away, 0 hands the clan
        /// over (the head becomes deputy); as Tab_Clan_Member offers them by rank.
        /// </summary>
        private void clanSetRank(Connection c, Clan k, ClanMember me, int id, int rank)
        {
            ClanMember other = k == null ? null : k.members.Find(x => x.id == id);
            if (other == null || other == me || rank < -1 || rank > Handlers.RANK_WARRIOR)
            {
                return;
            }
            bool allowed = rank == Handlers.RANK_HEAD ? me.rank == Handlers.RANK_HEAD
                : rank == Handlers.RANK_DEPUTY ? me.rank == Handlers.RANK_HEAD && other.rank > Handlers.RANK_DEPUTY
                : rank == Handlers.RANK_ELDER ? me.rank < Handlers.RANK_ELDER && other.rank > Handlers.RANK_ELDER
                : rank == Handlers.RANK_WARRIOR ? me.rank < other.rank && other.rank < Handlers.RANK_WARRIOR
                : me.rank < Handlers.RANK_WARRIOR && other.rank == Handlers.RANK_WARRIOR;
            if (!allowed)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "Your rank does not allow that."));
                return;
            }
            Character oc = this.clanCharacter(id);
            string text;
            if (rank == -1)
            {
                k.members.Remove(other);
                this.clanTell(k, Replies.clanRank(id, -1));
                Connection p = this.clanOnline(id);
                if (p != null)
                {
                    this.clanTellMap(oc, Replies.clanLeft(id));
                    p.send(Replies.notice(Replies.NOTICE_DIALOG, "You were sent away from the clan " + k.name + "."));
                }
                this.clanTell(k, Replies.clanData(k));
                text = oc.name + " was sent away from the clan.";
            }
            else
            {
                if (rank == Handlers.RANK_HEAD)
                {
                    me.rank = Handlers.RANK_DEPUTY;
                    this.clanTell(k, Replies.clanRank(me.id, me.rank));
                    this.clanTellMap(c.character, Replies.clanOf(k, c.character, me.rank));
                }
                other.rank = rank;
                this.clanTell(k, Replies.clanRank(id, rank));
                if (this.clanOnline(id) != null)
                {
                    this.clanTellMap(oc, Replies.clanOf(k, oc, rank));
                }
                text = rank == Handlers.RANK_HEAD ? c.character.name + " handed the clan over to " + oc.name + "." : oc.name + " is now of rank " + rank + ".";
            }
            this.clanHistoryAdd(k, this.clanLine(k, -1, text));
        }

        /// <summary>
        /// A donation of coin or gem to the clan's funds, within what the player has and the most
        /// one donation gives; each coin, or each gem times 100, counts as dedication.
        /// </summary>
        private void clanDonate(Connection c, Clan k, ClanMember me, bool gem, int amount)
        {
            Character ch = c.character;
            int has = gem ? ch.gem : ch.coin;
            int max = gem ? Handlers.MAX_DONATE_GEM : Handlers.MAX_DONATE_COIN;
            if (k == null || amount <= 0)
            {
                return;
            }
            if (amount > has || amount > max)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, amount > max ? "One donation gives at most " + max + (gem ? " gem." : " coin.") : "You have not that much."));
                return;
            }
            if (gem)
            {
                ch.gem -= amount;
                k.gem += amount;
            }
            else
            {
                ch.coin -= amount;
                k.coin += amount;
            }
            int points = gem ? amount * 100 : amount;
            me.points += points;
            me.allPoints += points;
            this.world.save();
            c.send(Replies.clanDonorMoney(ch));
            this.clanTell(k, Replies.clanMoney(k));
            this.clanTell(k, Replies.clanDedication(me));
            this.clanHistoryAdd(k, this.clanLine(k, -1, ch.name + " donated " + amount + (gem ? " gem." : " coin.")));
        }
    }
}
