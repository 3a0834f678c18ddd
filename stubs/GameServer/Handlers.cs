// Stands in for the game's server, and is not it: what it does with each request. Requests are
// dispatched on (command, sub-command) to one method each; a request is read as the client's
// GlobalService writes it. The map play (moves, attacks, drops, NPC menus, shop, chat, clan...)
// comes as more entries of the table over the same World.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Handlers
    {
        public delegate void Handler(Connection c, DataInputStream r);

        /// <summary>
        /// By command and sub-command; the sub-command is 0 for commands that carry none (all but
        /// SUB_COMMAND_MAP and SUB_COMMAND_GLOBAL).
        /// </summary>
        private readonly Dictionary<(sbyte, sbyte), Handler> table = new Dictionary<(sbyte, sbyte), Handler>();

        private readonly World world;

        public Handlers(World world)
        {
            this.world = world;
            this.on(Cmd_Message.DEVICE_INFO, 0, this.deviceInfo);
            this.on(Cmd_Message.CHECK_VERSION_GAME_DATA, 0, this.checkVersion);
            this.on(Cmd_Message.GET_DATA, 0, this.getData);
            this.on(Cmd_Message.LOAD_IMAGE, 0, this.loadImage);
            this.on(Cmd_Message.CMD_GET_TEMPLATE, 0, this.getTemplate);
            this.on(Cmd_Message.REGISTER_TEMP, 0, this.registerTemp);
            this.on(Cmd_Message.LOGIN, 0, this.login);
            this.on(Cmd_Message.CREATE_CHAR, 0, this.createChar);
            this.on(Cmd_Message.CHAR_LIST, 0, this.selectChar);
            this.registerClan();
            this.registerUpgrade();
            this.registerBag();
            this.registerMenu();
            this.registerChat();
            // Before registerNpc, which passes it the list commands of the code it shares.
            this.registerLists();
            this.registerMap();
            // The gate check wraps the map's move handler, so it registers after it.
            this.registerNpc();
            // Kills are counted round the map's attack handler, so it registers after it.
            this.registerMapEvent();
            this.registerQuest();
        }

        private void on(sbyte command, sbyte sub, Handler h)
        {
            this.table[(command, sub)] = h;
        }

        /// <summary>
        /// Runs the request's handler under the world's lock. Requests without a handler are
        /// logged and ignored, and so is a request that fails.
        /// </summary>
        public void handle(Connection c, Message m)
        {
            DataInputStream r = m.reader();
            lock (this.world)
            {
                sbyte sub = 0;
                try
                {
                    if (m.command == Cmd_Message.SUB_COMMAND_MAP || m.command == Cmd_Message.SUB_COMMAND_GLOBAL)
                    {
                        sub = r.readByte();
                    }
                    if (this.table.TryGetValue((m.command, sub), out Handler h))
                    {
                        h(c, r);
                    }
                    else
                    {
                        Console.WriteLine("GameServer: no handler for command " + m.command + " sub " + sub);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("GameServer: command " + m.command + " sub " + sub + " failed: " + e);
                }
            }
        }

        /// <summary>
        /// DEVICE_INFO: zoom, device, memory, model, device id and game version; kept, not answered.
        /// </summary>
        private void deviceInfo(Connection c, DataInputStream r)
        {
            r.readByte();
            r.readByte();
            r.readInt();
            string model = r.readUTF();
            r.readUTF();
            string version = r.readUTF();
            c.device = model + " " + version;
        }

        private void checkVersion(Connection c, DataInputStream r)
        {
            Message m = new Message(Cmd_Message.CHECK_VERSION_GAME_DATA);
            Templates.versions(m.writer(), this.world.data);
            c.send(m);
        }

        /// <summary>
        /// GET_DATA: the table named by its first byte; the skills (3) carry the class, the boss (20)
        /// its monster template.
        /// </summary>
        private void getData(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            GameData d = this.world.data;
            Message m = new Message(Cmd_Message.GET_DATA);
            DataOutputStream o = m.writer();
            o.writeByte(type);
            switch (type)
            {
                case Templates.ITEM:
                    Templates.items(o, d);
                    break;
                case Templates.POTION:
                    Templates.potions(o, d);
                    break;
                case Templates.ATTRIBUTE:
                    Templates.attributes(o, d);
                    break;
                case Templates.SKILL:
                    Templates.skills(o, d, r.readByte());
                    break;
                case Templates.MONSTER:
                    Templates.monsters(o, d);
                    break;
                case Templates.UNUSED:
                    break;
                case Templates.QUEST_ITEM:
                    Templates.questItems(o, d);
                    break;
                case Templates.CHAR_PART:
                    Templates.charParts(o, d);
                    break;
                case Templates.TABLE_MAP:
                    Templates.tableMap(o, d);
                    break;
                case Templates.OBJ_QUEST:
                    Templates.objQuests(o, d);
                    break;
                case Templates.EFFECT:
                    Templates.effects(o, d);
                    break;
                case Templates.SKILL_DEFAULT:
                    Templates.defaultSkills(o, d);
                    break;
                case Templates.SKILL_PASSIVE:
                    Templates.passiveSkills(o, d);
                    break;
                case Templates.CHAR_IMAGE:
                    Templates.charImages(o, d);
                    break;
                case Templates.MISC:
                    Templates.misc(o, d);
                    break;
                case Templates.BOSS:
                    if (!Templates.boss(o, d, r.readShort()))
                    {
                        return;
                    }
                    break;
                case Templates.CLOCK:
                    Templates.clock(o);
                    break;
                default:
                    Console.WriteLine("GameServer: no data table " + type);
                    return;
            }
            c.send(m);
        }

        /// <summary>
        /// LOAD_IMAGE: the kind, then the image's id, or its name for the named kinds.
        /// </summary>
        private void loadImage(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            if (Array.IndexOf(Replies.NAMED_IMAGES, (int)type) >= 0)
            {
                c.send(Replies.image(this.world.data, type, 0, r.readUTF()));
            }
            else
            {
                c.send(Replies.image(this.world.data, type, r.readShort(), null));
            }
        }

        /// <summary>
        /// CMD_GET_TEMPLATE: one item (0), potion (1) or passive skill (12) template that the
        /// client lacks (ReadMessenge.getTemplate reads no other kind).
        /// </summary>
        private void getTemplate(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            short id = r.readShort();
            GameData d = this.world.data;
            Message m = new Message(Cmd_Message.CMD_GET_TEMPLATE);
            DataOutputStream o = m.writer();
            o.writeByte(type);
            if (type == Templates.ITEM && d.item(id) != null)
            {
                Templates.item(o, d.item(id));
            }
            else if (type == Templates.POTION && d.potion(id) != null)
            {
                Templates.potion(o, d.potion(id));
            }
            else if (type == Templates.SKILL_PASSIVE && d.skills.passive.Exists(s => s.levels.Exists(l => l.template == id)))
            {
                Templates.skill(o, d.skills.passive.Find(s => s.levels.Exists(l => l.template == id)));
            }
            else
            {
                Console.WriteLine("GameServer: no template " + type + " " + id);
                return;
            }
            c.send(m);
        }

        /// <summary>
        /// REGISTER_TEMP: with an empty name, "new play" asks for an account, and gets a made-up
        /// name and password back; with a name, it logs in with them.
        /// </summary>
        private void registerTemp(Connection c, DataInputStream r)
        {
            string user = r.readUTF();
            string pass = r.readUTF();
            if (user.Length == 0)
            {
                c.send(Replies.registerTemp(this.world.createTemporaryAccount()));
            }
            else
            {
                this.logIn(c, user, pass);
            }
        }

        /// <summary>
        /// LOGIN: name and password.
        /// </summary>
        private void login(Connection c, DataInputStream r)
        {
            string user = r.readUTF();
            string pass = r.readUTF();
            this.logIn(c, user, pass);
        }

        /// <summary>
        /// A wrong name or password gets a notice; otherwise the login reply, then the characters
        /// to choose from when there are any, and a greeting, which also closes the client's
        /// waiting dialog (nothing else does on the way to the character list).
        /// </summary>
        private void logIn(Connection c, string user, string pass)
        {
            Account a = this.world.account(user);
            if (a == null || a.password != pass)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "Wrong user name or password."));
                return;
            }
            this.world.players.Remove(c);
            c.inWorld = false;
            c.character = null;
            c.account = a;
            c.send(Replies.login(a));
            if (a.characters.Count > 0)
            {
                c.send(Replies.charList(a));
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Welcome back, " + a.user + "."));
            }
        }

        /// <summary>
        /// CREATE_CHAR: step 0 with name and class makes the character (answered with an empty
        /// CREATE_CHAR, or a notice of what is wrong); step 1, after the client's scripted fight,
        /// puts it in the world.
        /// </summary>
        private void createChar(Connection c, DataInputStream r)
        {
            sbyte step = r.readByte();
            if (step == 0)
            {
                string name = r.readUTF();
                sbyte cls = r.readByte();
                if (c.account == null)
                {
                    c.send(Replies.notice(Replies.NOTICE_DIALOG, "Log in first."));
                    return;
                }
                string error = this.world.createCharacter(c.account, name, cls, out Character made);
                if (error != null)
                {
                    c.send(Replies.notice(Replies.NOTICE_DIALOG, error));
                    return;
                }
                c.character = made;
                c.send(new Message(Cmd_Message.CREATE_CHAR));
            }
            else if (step == 1 && c.character != null && !c.inWorld)
            {
                this.enterWorld(c);
            }
        }

        /// <summary>
        /// CHAR_LIST with a character id: plays that character of the account.
        /// </summary>
        private void selectChar(Connection c, DataInputStream r)
        {
            int id = r.readInt();
            Character ch = c.account == null ? null : c.account.characters.Find(x => x.id == id);
            if (ch == null || c.inWorld)
            {
                return;
            }
            c.character = ch;
            this.enterWorld(c);
        }

        /// <summary>
        /// The character's own information, its map, its skills, its bag and its attributes.
        /// </summary>
        private void enterWorld(Connection c)
        {
            Character ch = c.character;
            if (!this.world.maps.TryGetValue(ch.map, out GameMap map))
            {
                MapData start = this.world.data.map(this.world.data.classes.start.map);
                map = this.world.maps[start.id];
                ch.map = start.id;
                ch.x = start.spawn[0] * World.TILE + World.TILE / 2;
                ch.y = start.spawn[1] * World.TILE;
            }
            c.inWorld = true;
            this.world.players.Add(c);
            c.send(Replies.mainCharInfo(this.world, ch));
            c.send(Replies.changeMap(this.world, c, map));
            c.send(Replies.skills(ch));
            c.send(Replies.inventory(this.world.data, ch));
            c.send(Replies.attributes(this.world, ch));
            this.clanEnterWorld(c);
            this.enterWorldMenu(c);
            this.enterWorldChat(c);
            this.dungeonInfo(c, false);
            this.enterWorldQuests(c);
        }
    }
}
