// Stands in for the game's server, and is not it: play on the map. Moves are kept and shown to the
// others on the map, attacks hurt monsters and the monsters hit back, dead monsters drop what
// mapplay.json lists and come back, drops are picked up into the bag, a dead player comes back by
// gem, by waiting or in the village; players who come and go are shown to the others.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// mapplay.json: the rules of play on the map.
    /// </summary>
    public class MapPlayFile
    {
        public int respawnMonsterSeconds;
        public int respawnPlayerSeconds;
        public int respawnGem;
        public int expPerMonsterLevel;
        public DamageData monsterDamage;
        public int pickUpRange;
        public int attackSlack;
        public List<DropData> drops = new List<DropData>();
        public List<ObjectData> objects = new List<ObjectData>();
        public int overpowerPerHit;
        public int overpowerSeconds;
        public MountData mount;
        public List<BuffData> serverBuffs = new List<BuffData>();

        /// <summary>
        /// How a mount is drawn (MainObject.setMount's width and parts).
        /// </summary>
        public class MountData
        {
            public int width;
            public List<int> parts = new List<int>();
        }

        /// <summary>
        /// A buff the whole server has now (ServerBuff): its kind, icon and length.
        /// </summary>
        public class BuffData
        {
            public int type;
            public int image;
            public int seconds;
        }

        /// <summary>
        /// A quest object (objquests.json's template) on a map's tile, and the quest item that
        /// collecting it gives.
        /// </summary>
        public class ObjectData
        {
            public int id;
            public int map;
            public int template;
            public int x;
            public int y;
            public int questItem;
            public int respawnSeconds;
        }

        public class DamageData
        {
            public int @base;
            public int perLevel;
        }

        public class DropData
        {
            public int monster;
            public int kind;
            public int template;
            public int count;
        }
    }

    public partial class Handlers
    {
        private Timer mapTimer;

        /// <summary>
        /// When each dead character died (Environment.TickCount64).
        /// </summary>
        private readonly Dictionary<Character, long> deaths = new Dictionary<Character, long>();

        /// <summary>
        /// The players each connection has been shown, to tell it who came and who left.
        /// </summary>
        private readonly Dictionary<Connection, HashSet<Connection>> shown = new Dictionary<Connection, HashSet<Connection>>();

        private void registerMap()
        {
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OBJ_MOVE, this.moveOnMap);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ATTACK, this.attack);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.DROP_ITEM, this.pickUp);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_DIE, this.deathInfo);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.NOTIFY_RESPAWN, this.respawn);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.MONSTER_INFO, this.monsterInfo);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OTHER_PLAYER_INFO, this.mapPlayerInfo);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_FLAG, this.pkFlag);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_PICK_OBJ, this.collect);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.MOUNT, this.dismount);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_OVERPOWER, this.overpower);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PVP, this.pvp);
            this.mapTimer = new Timer(_ =>
            {
                lock (this.world)
                {
                    this.tick();
                }
            }, null, 200, 200);
        }

        private MapPlayFile play
        {
            get { return this.world.data.play; }
        }

        /// <summary>
        /// The connections whose character is on the map, but the one left out.
        /// </summary>
        private List<Connection> onMap(int map, Connection except)
        {
            return this.world.players.FindAll(p => p != except && p.character != null && p.character.map == map);
        }

        private void toMap(int map, Message m, Connection except)
        {
            foreach (Connection p in this.onMap(map, except))
            {
                p.send(m);
            }
        }

        /// <summary>
        /// Monsters come back when their time is up; players who came onto or left a map are
        /// shown to the others there.
        /// </summary>
        private void tick()
        {
            long now = Environment.TickCount64;
            foreach (GameMap map in this.world.maps.Values)
            {
                foreach (Monster mon in map.monsters)
                {
                    if (mon.respawnAt != 0 && now >= mon.respawnAt)
                    {
                        mon.respawnAt = 0;
                        mon.hp = mon.maxHp;
                        this.toMap(map.data.id, Replies.respawn(Replies.OBJ_MONSTER, mon.id, mon.hp), null);
                    }
                }
            }
            foreach (Connection c in new List<Connection>(this.overpowered.Keys))
            {
                if (now >= this.overpowered[c])
                {
                    this.overpowered.Remove(c);
                    if (this.world.players.Contains(c))
                    {
                        this.toMap(c.character.map, Replies.overpower(ReadMessenge.OVERPOWER_DEACTIVE, c.character.id), null);
                    }
                }
            }
            foreach (int id in new List<int>(this.collected.Keys))
            {
                MapPlayFile.ObjectData o = this.play.objects.Find(x => x.id == id);
                if (now >= this.collected[id] + o.respawnSeconds * 1000L)
                {
                    this.collected.Remove(id);
                    this.toMap(o.map, Replies.questObjectGone(ReadMessenge.SUB_REMOVE_OBJ, id), null);
                    this.toMap(o.map, Replies.questObjects(new List<MapPlayFile.ObjectData> { o }), null);
                }
            }
            foreach (Connection c in new List<Connection>(this.shown.Keys))
            {
                if (!this.world.players.Contains(c))
                {
                    this.shown.Remove(c);
                }
            }
            foreach (Connection c in this.world.players)
            {
                if (!this.shown.TryGetValue(c, out HashSet<Connection> seen))
                {
                    // Those on the map when it came were in its CHANGE_MAP; its quest objects come now.
                    seen = new HashSet<Connection>(this.onMap(c.character.map, c));
                    this.shown[c] = seen;
                    c.send(Replies.questObjects(this.play.objects.FindAll(o => o.map == c.character.map && !this.collected.ContainsKey(o.id))));
                    foreach (MapPlayFile.BuffData b in this.play.serverBuffs)
                    {
                        c.send(Replies.serverBuff(b));
                    }
                    c.send(Replies.overpowerPoints(c.character));
                    foreach (Connection p in this.onMap(c.character.map, null).FindAll(p => p.character.mount >= 0))
                    {
                        c.send(Replies.mount(p.character, this.play.mount));
                    }
                    foreach (Connection p in this.onMap(c.character.map, null).FindAll(p => p.character.stallAdvert != null))
                    {
                        c.send(Replies.stallOpen(p.character));
                    }
                    continue;
                }
                List<Connection> now2 = this.onMap(c.character.map, c);
                foreach (Connection p in now2)
                {
                    if (seen.Add(p))
                    {
                        c.send(Replies.otherPlayer(this.world, p.character));
                        if (p.character.mount >= 0)
                        {
                            c.send(Replies.mount(p.character, this.play.mount));
                        }
                    }
                }
                foreach (Connection p in new List<Connection>(seen))
                {
                    if (!now2.Contains(p))
                    {
                        seen.Remove(p);
                        c.send(Replies.objRemove(p.character.id, Replies.OBJ_PLAYER));
                    }
                }
            }
        }

        /// <summary>
        /// OBJ_MOVE: a position on the map is kept and shown to the others there; one off the map
        /// puts the player back where it last stood (PLAYER_RESET_POINT).
        /// </summary>
        private void moveOnMap(Connection c, DataInputStream r)
        {
            short x = r.readShort();
            short y = r.readShort();
            sbyte type = r.readByte();
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            MapData d = this.world.maps[ch.map].data;
            if (x < 0 || y < 0 || x >= d.tiles[0].Length * World.TILE || y > d.tiles.Count * World.TILE)
            {
                c.send(Replies.resetPoint(ch));
                return;
            }
            ch.x = x;
            ch.y = y;
            this.toMap(ch.map, Replies.move(Replies.OBJ_PLAYER, ch.id, x, y, type), c);
        }

        /// <summary>
        /// The skill's level among the character's active and default skills, as its template.
        /// </summary>
        private SkillLevelData skillLevel(Character ch, int template)
        {
            foreach (SkillData s in this.world.data.skills.active)
            {
                SkillLevelData lv = s.levels.Find(x => x.template == template);
                if (lv != null && ch.skills.Contains(template))
                {
                    return lv;
                }
            }
            return null;
        }

        /// <summary>
        /// ATTACK: the skill and its targets. Each living monster of the map within the skill's
        /// reach loses the attack attribute plus the skill's; one that dies is shown dead, drops,
        /// gives experience and comes back later; one that lives hits back.
        /// </summary>
        private void attack(Connection c, DataInputStream r)
        {
            short skill = r.readShort();
            sbyte n = r.readByte();
            List<int> ids = new List<int>();
            for (int i = 0; i < n; i++)
            {
                sbyte type = r.readByte();
                int id = r.readInt();
                if (type == Replies.OBJ_MONSTER)
                {
                    ids.Add(id);
                }
                else if (type == Replies.OBJ_PLAYER && c.inWorld)
                {
                    this.duelHit(c, id);
                }
            }
            Character ch = c.character;
            if (!c.inWorld || ch.hp <= 0)
            {
                return;
            }
            SkillLevelData lv = this.skillLevel(ch, skill);
            int range = lv == null ? this.world.data.skills.@default.Find(x => x.template == skill)?.range ?? -1 : lv.range;
            if (range < 0 || (lv != null && ch.mp < lv.mana))
            {
                return;
            }
            int damage = this.world.attributes(ch)[2] * (this.overpowered.ContainsKey(c) ? 2 : 1);
            if (lv != null)
            {
                ch.mp -= lv.mana;
                damage += lv.attributes.Find(v => v.id == 2)?.value ?? 0;
                c.send(Replies.mapHpMp(Replies.MP, -lv.mana, ch.mp, ch.id, Replies.OBJ_PLAYER));
            }
            GameMap map = this.world.maps[ch.map];
            List<Monster> hit = map.monsters.FindAll(m => ids.Contains(m.id) && m.respawnAt == 0 && Math.Abs(m.x * World.TILE - ch.x) <= range + this.play.attackSlack);
            if (hit.Count == 0)
            {
                return;
            }
            foreach (Monster m in hit)
            {
                m.hp = Math.Max(0, m.hp - damage);
            }
            if (!this.overpowered.ContainsKey(c) && ch.overpower < Replies.OVERPOWER_MAX)
            {
                ch.overpower = Math.Min(Replies.OVERPOWER_MAX, ch.overpower + this.play.overpowerPerHit);
                c.send(Replies.overpowerPoints(ch));
            }
            this.toMap(ch.map, Replies.attack(Replies.OBJ_PLAYER, ch.id, skill, hit.ConvertAll(m => (Replies.OBJ_MONSTER, m.id, damage, m.hp)), hit[0].x * World.TILE, hit[0].y * World.TILE), null);
            foreach (Monster m in hit)
            {
                if (m.hp == 0)
                {
                    this.killed(c, map, m);
                }
            }
            Monster back = hit.Find(m => m.hp > 0);
            if (back != null)
            {
                this.hitBack(c, back);
            }
        }

        private void killed(Connection c, GameMap map, Monster m)
        {
            Character ch = c.character;
            m.respawnAt = Environment.TickCount64 + this.play.respawnMonsterSeconds * 1000L;
            this.toMap(ch.map, Replies.die(Replies.OBJ_PLAYER, ch.id, Replies.OBJ_MONSTER, m.id), null);
            foreach (MapPlayFile.DropData dd in this.play.drops.FindAll(x => x.monster == m.template))
            {
                Drop drop = new Drop { id = ++map.lastDrop, kind = dd.kind, template = dd.template, count = dd.count, x = m.x * World.TILE, y = m.y * World.TILE, owner = ch.id };
                map.drops.Add(drop);
                this.toMap(ch.map, Replies.drop(drop, Replies.OBJ_MONSTER, m.id), null);
            }
            int need = this.world.expToNextLevel(ch);
            int gained = m.level * this.play.expPerMonsterLevel;
            ch.exp += gained;
            if (ch.exp >= need)
            {
                ch.exp -= need;
                ch.level++;
                int[] att = this.world.attributes(ch);
                ch.hp = att[World.ATTR_HP];
                ch.mp = att[World.ATTR_MP];
                c.send(Replies.levelUp(ch));
                c.send(Replies.mainCharInfo(this.world, ch));
                c.send(Replies.attributes(this.world, ch));
            }
            else
            {
                c.send(Replies.exp(this.world, ch, gained));
            }
            this.questKill(c, m);
            this.activityKill(c, m);
            this.world.save();
        }

        /// <summary>
        /// The monster's blow: its level's damage less half the defense, at least 1; at no hp the
        /// character dies.
        /// </summary>
        private void hitBack(Connection c, Monster m)
        {
            Character ch = c.character;
            int damage = Math.Max(1, this.play.monsterDamage.@base + this.play.monsterDamage.perLevel * m.level - this.world.attributes(ch)[3] / 2);
            damage = Math.Min(damage, ch.hp);
            ch.hp -= damage;
            this.toMap(ch.map, Replies.attack(Replies.OBJ_MONSTER, m.id, 0, new List<(sbyte, int, int, int)> { (Replies.OBJ_PLAYER, ch.id, damage, ch.hp) }, ch.x, ch.y), null);
            c.send(Replies.mapHpMp(Replies.HP, -damage, ch.hp, ch.id, Replies.OBJ_PLAYER));
            if (ch.hp == 0)
            {
                this.deaths[ch] = Environment.TickCount64;
                this.toMap(ch.map, Replies.die(Replies.OBJ_MONSTER, m.id, Replies.OBJ_PLAYER, ch.id), null);
            }
        }

        /// <summary>
        /// DROP_ITEM 0: picks up the drop, when it lies within reach and is the player's or no
        /// one's; it flies to the player before all on the map, and the bag gains it.
        /// </summary>
        private void pickUp(Connection c, DataInputStream r)
        {
            if (r.readByte() != 0)
            {
                return;
            }
            short id = r.readShort();
            Character ch = c.character;
            if (!c.inWorld || ch.hp <= 0)
            {
                return;
            }
            GameMap map = this.world.maps[ch.map];
            Drop drop = map.drops.Find(x => x.id == id);
            if (drop == null || (drop.owner != 0 && drop.owner != ch.id) || Math.Abs(drop.x - ch.x) > this.play.pickUpRange || Math.Abs(drop.y - ch.y) > this.play.pickUpRange)
            {
                return;
            }
            if (drop.kind != 0 && ch.potions.Count + ch.items.Count + ch.questItems.Count >= ch.maxInventory && !ch.potions.Exists(p => p.template == drop.template))
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "The bag is full."));
                return;
            }
            map.drops.Remove(drop);
            if (drop.kind == 0)
            {
                ch.coin += drop.count;
            }
            else
            {
                OwnedStack stack = ch.potions.Find(p => p.template == drop.template);
                if (stack == null)
                {
                    stack = new OwnedStack { slot = Handlers.freeSlot(ch), template = drop.template };
                    ch.potions.Add(stack);
                }
                stack.count += drop.count;
            }
            this.toMap(ch.map, Replies.picked(drop, ch.id), null);
            c.send(Replies.inventory(this.world.data, ch));
            this.world.save();
        }

        private static int freeSlot(Character c)
        {
            int slot = 0;
            while (c.potions.Exists(x => x.slot == slot) || c.items.Exists(x => x.slot == slot) || c.questItems.Exists(x => x.slot == slot))
            {
                slot++;
            }
            return slot;
        }

        /// <summary>
        /// PLAYER_DIE: a living player is told so; a dead one gets the ways back, the wait in
        /// seconds and the gems it costs.
        /// </summary>
        private void deathInfo(Connection c, DataInputStream r)
        {
            if (!c.inWorld)
            {
                return;
            }
            c.send(Replies.deathInfo(c.character.hp <= 0, this.play.respawnPlayerSeconds, this.play.respawnGem));
        }

        public const sbyte RESPAWN_VILLAGE = 0;
        public const sbyte RESPAWN_GEM = 1;
        public const sbyte RESPAWN_TIME = 2;

        /// <summary>
        /// NOTIFY_RESPAWN: back in the village (a map change) with full health, on the spot for
        /// gems, or on the spot once the wait is over.
        /// </summary>
        private void respawn(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            Character ch = c.character;
            if (!c.inWorld || ch.hp > 0)
            {
                return;
            }
            if (type == Handlers.RESPAWN_GEM)
            {
                if (ch.gem < this.play.respawnGem)
                {
                    c.send(Replies.notice(Replies.NOTICE_DIALOG, "Not enough gems."));
                    return;
                }
                ch.gem -= this.play.respawnGem;
            }
            else if (type == Handlers.RESPAWN_TIME)
            {
                this.deaths.TryGetValue(ch, out long died);
                if (Environment.TickCount64 < died + this.play.respawnPlayerSeconds * 1000L)
                {
                    c.send(Replies.notice(Replies.NOTICE_DIALOG, "Not yet."));
                    return;
                }
            }
            else if (type != Handlers.RESPAWN_VILLAGE)
            {
                return;
            }
            this.deaths.Remove(ch);
            ch.hp = this.world.attributes(ch)[World.ATTR_HP];
            if (type == Handlers.RESPAWN_VILLAGE)
            {
                MapData village = this.world.data.maps.maps.Find(m => m.village);
                ch.map = village.id;
                ch.x = village.spawn[0] * World.TILE + World.TILE / 2;
                ch.y = village.spawn[1] * World.TILE;
                c.send(Replies.changeMap(this.world, c, this.world.maps[village.id]));
                this.shown.Remove(c);
            }
            this.toMap(ch.map, Replies.respawn(Replies.OBJ_PLAYER, ch.id, ch.hp), null);
            if (type == Handlers.RESPAWN_GEM)
            {
                c.send(Replies.inventory(this.world.data, ch));
            }
            this.world.save();
        }

        /// <summary>
        /// MONSTER_INFO: a monster of the player's map that the client does not know.
        /// </summary>
        private void monsterInfo(Connection c, DataInputStream r)
        {
            short id = r.readShort();
            Monster m = c.inWorld ? this.world.maps[c.character.map].monsters.Find(x => x.id == id) : null;
            if (m != null)
            {
                c.send(Replies.monsterInfo(m));
            }
        }

        /// <summary>
        /// OTHER_PLAYER_INFO: a player of the map that the client does not know.
        /// </summary>
        private void mapPlayerInfo(Connection c, DataInputStream r)
        {
            r.readByte();
            int id = r.readInt();
            Connection p = c.inWorld ? this.onMap(c.character.map, c).Find(x => x.character.id == id) : null;
            if (p != null)
            {
                c.send(Replies.otherPlayer(this.world, p.character));
            }
        }

        /// <summary>
        /// PLAYER_FLAG 0: the PK flag (-1 none), shown to all on the map.
        /// </summary>
        private void pkFlag(Connection c, DataInputStream r)
        {
            if (r.readByte() != 0 || !c.inWorld)
            {
                return;
            }
            sbyte flag = r.readByte();
            if (flag < -1 || flag >= Handlers.PK_FLAGS)
            {
                return;
            }
            c.character.pkFlag = flag;
            this.toMap(c.character.map, Replies.pkFlag(c.character, flag), null);
        }

        /// <summary>
        /// The PK flags that there are (AvMain.fraPk's frames by three).
        /// </summary>
        public const int PK_FLAGS = 8;

        /// <summary>
        /// Challenges made and not yet answered, by id: who, whom, for how many coins.
        /// </summary>
        private readonly Dictionary<int, (Connection from, Connection to, int stake)> challenges = new Dictionary<int, (Connection, Connection, int)>();

        private int lastChallenge;

        /// <summary>
        /// The duels under way: each side's other side and the stake.
        /// </summary>
        public readonly Dictionary<Connection, (Connection other, int stake)> duels = new Dictionary<Connection, (Connection, int)>();

        /// <summary>
        /// GLOBAL_PVP 0: a challenge (0) of a player on the map for a stake both can pay, which
        /// the other side sees as a popup; its acceptance (1), which starts the duel and shows
        /// the two on opposite sides (PK flags 0 and 1, which MainObject.setFightPk lets fight);
        /// its refusal (2), which the challenger is told of.
        /// </summary>
        private void pvp(Connection c, DataInputStream r)
        {
            if (r.readByte() != 0 || !c.inWorld)
            {
                return;
            }
            sbyte action = r.readByte();
            if (action == 0)
            {
                int id = r.readInt();
                short stake = r.readShort();
                Connection to = this.onMap(c.character.map, c).Find(p => p.character.id == id);
                if (to == null || stake <= 0 || c.character.coin < stake || to.character.coin < stake || this.duels.ContainsKey(c) || this.duels.ContainsKey(to))
                {
                    c.send(Replies.notice(Replies.NOTICE_MESSAGE, "The challenge can't be made."));
                    return;
                }
                this.challenges[++this.lastChallenge] = (c, to, stake);
                to.send(Replies.challenge(this.lastChallenge, c.character.name + " challenges you for " + stake + " coins."));
                return;
            }
            short key = r.readShort();
            if (!this.challenges.TryGetValue(key, out (Connection from, Connection to, int stake) ch) || ch.to != c)
            {
                return;
            }
            this.challenges.Remove(key);
            if (action == 1 && this.world.players.Contains(ch.from) && !this.duels.ContainsKey(ch.from) && !this.duels.ContainsKey(c))
            {
                this.duels[ch.from] = (c, ch.stake);
                this.duels[c] = (ch.from, ch.stake);
                foreach (Connection p in new[] { ch.from, c })
                {
                    p.send(Replies.pvp(ReadMessenge.SUB_THACHDAU_ACCEPT));
                    Message start = Replies.pvp(ReadMessenge.SUB_THACHDAU_TIME_START);
                    start.writer().writeByte(3);
                    p.send(start);
                    this.toMap(p.character.map, Replies.pkFlag(p.character, p == c ? 1 : 0), null);
                }
            }
            else if (action == 2)
            {
                ch.from.send(Replies.notice(Replies.NOTICE_MESSAGE, c.character.name + " refused the challenge."));
            }
        }

        /// <summary>
        /// A duel's blow: the loser is left at 1 hp and pays the stake; the winner gains a pvp
        /// point; both show their own PK flags again.
        /// </summary>
        private void duelHit(Connection c, int targetId)
        {
            if (!this.duels.TryGetValue(c, out (Connection other, int stake) duel) || duel.other.character.id != targetId)
            {
                return;
            }
            Character me = c.character;
            Character other = duel.other.character;
            int damage = Math.Max(1, this.world.attributes(me)[2] - this.world.attributes(other)[3] / 2);
            damage = Math.Min(damage, other.hp - 1);
            other.hp -= damage;
            this.toMap(me.map, Replies.attack(Replies.OBJ_PLAYER, me.id, 0, new List<(sbyte, int, int, int)> { (Replies.OBJ_PLAYER, other.id, damage, other.hp) }, other.x, other.y), null);
            duel.other.send(Replies.mapHpMp(Replies.HP, -damage, other.hp, other.id, Replies.OBJ_PLAYER));
            if (other.hp > 1)
            {
                return;
            }
            this.duels.Remove(c);
            this.duels.Remove(duel.other);
            this.toMap(me.map, Replies.pkFlag(me, me.pkFlag), null);
            this.toMap(other.map, Replies.pkFlag(other, other.pkFlag), null);
            int stake = Math.Min(duel.stake, other.coin);
            other.coin -= stake;
            me.coin += stake;
            me.pvpPoint++;
            Message won = Replies.pvp(ReadMessenge.SUB_THACHDAU_RESUILT);
            won.writer().writeByte(1);
            c.send(won);
            Message lost = Replies.pvp(ReadMessenge.SUB_THACHDAU_RESUILT);
            lost.writer().writeByte(2);
            duel.other.send(lost);
            c.send(Replies.pvpPoints(me));
            c.send(Replies.inventory(this.world.data, me));
            duel.other.send(Replies.inventory(this.world.data, other));
            this.world.save();
        }

        /// <summary>
        /// Quest objects collected, with when; they come back after their time.
        /// </summary>
        private readonly Dictionary<int, long> collected = new Dictionary<int, long>();

        /// <summary>
        /// When each player began collecting which object.
        /// </summary>
        private readonly Dictionary<Connection, (int id, long at)> collecting = new Dictionary<Connection, (int, long)>();

        /// <summary>
        /// PLAYER_PICK_OBJ: collecting a quest object began (0), was cancelled (1) or is done (2).
        /// Done after the object's collecting time, it is gone from the map for a while and the
        /// bag gains its quest item.
        /// </summary>
        private void collect(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            int id = r.readInt();
            MapPlayFile.ObjectData o = this.play.objects.Find(x => x.id == id);
            if (!c.inWorld || o == null || o.map != c.character.map || this.collected.ContainsKey(id))
            {
                return;
            }
            long now = Environment.TickCount64;
            if (type == 0 && Math.Abs(o.x * World.TILE + World.TILE / 2 - c.character.x) <= this.play.pickUpRange)
            {
                this.collecting[c] = (id, now);
                c.send(Replies.collecting(0, id));
                return;
            }
            if (!this.collecting.TryGetValue(c, out (int id, long at) began) || began.id != id)
            {
                return;
            }
            this.collecting.Remove(c);
            int time = this.world.data.objQuests.objQuests.Find(x => x.id == o.template).time * 100;
            if (type != 2 || now < began.at + time - 500)
            {
                c.send(Replies.collecting(1, id));
                return;
            }
            this.collected[id] = now;
            this.toMap(o.map, Replies.questObjectGone(ReadMessenge.SUB_DIE_OBJ, id), null);
            Character ch = c.character;
            OwnedStack stack = ch.questItems.Find(q => q.template == o.questItem);
            if (stack == null)
            {
                stack = new OwnedStack { slot = Handlers.freeSlot(ch), template = o.questItem };
                ch.questItems.Add(stack);
            }
            stack.count++;
            c.send(Replies.inventory(this.world.data, ch));
            this.world.save();
        }

        /// <summary>
        /// Players in overpower (their blows do double damage), until when.
        /// </summary>
        private readonly Dictionary<Connection, long> overpowered = new Dictionary<Connection, long>();

        /// <summary>
        /// GLOBAL_PLAYER_OVERPOWER: with a full bar, overpower for a while, shown to all on the
        /// map; the bar empties.
        /// </summary>
        private void overpower(Connection c, DataInputStream r)
        {
            if (!c.inWorld || c.character.overpower < Replies.OVERPOWER_MAX || this.overpowered.ContainsKey(c))
            {
                return;
            }
            c.character.overpower = 0;
            this.overpowered[c] = Environment.TickCount64 + this.play.overpowerSeconds * 1000L;
            Message m = Replies.overpower(ReadMessenge.OVERPOWER_ACTIVE, c.character.id);
            m.writer().writeShort(this.play.overpowerSeconds * 10);
            this.toMap(c.character.map, m, null);
        }

        /// <summary>
        /// MOUNT 1: gets off the mount, before all on the map.
        /// </summary>
        private void dismount(Connection c, DataInputStream r)
        {
            if (r.readByte() != ReadMessenge.MOUNT_REMOVE || !c.inWorld || c.character.mount < 0)
            {
                return;
            }
            c.character.mount = -1;
            this.toMap(c.character.map, Replies.dismount(c.character), null);
            this.world.save();
        }
    }
}
