/*
 * Drives a helper NPC that delivers queued server messages. Callers add text entries with
 * addVecMess or item-award entries with addVecMessItem, update moves the NPC each frame, and paint
 * draws it with its chat bubble. The outer object owns the NPC and the queue vecMess, whose
 * entries are further ServerMess objects holding only text, items and seconds. updateMove flies
 * the NPC to a followed object or a fixed point and shows the first entry once the NPC is close.
 * It drops that entry when its chat ends, and once the queue is empty it waits a second before
 * flying up and resetting.
 */
using System;
using UnityEngine;

public class ServerMess
{
    public NPC obj_Fairy;
    public int toX;
    public int toY;
    public int vx;
    public int vy;
    public int dx;
    public int dy;
    public int xEnd;
    public int yEnd;
    public sbyte isAddText;
    public string serverText;
    public bool isShowText;
    public bool isDone = true;
    public bool isMove;
    public bool isPaintFairy;
    public bool isAddFairy = true;
    public bool ispaint = true;
    public bool isDontMove;
    public bool isFree;
    public int sayWidth = 100;
    public string[] says;
    public int X;
    public int Y;
    public int W;
    public int H;
    public ServerMess mess;
    public long timeWait;
    /// <summary>
    /// Both add methods drop the oldest entry when the queue holds more than 10, so it never grows
    /// past 11.
    /// </summary>
    public mVector vecMess = new mVector("vecMess");
    private MainObject objFollow;
    private bool isAward;
    private mVector vecItem = new mVector();
    private int seconds;
    private int xfollow;
    private int yfollow;
    private short idFairy = 50;

    public ServerMess()
    {
    }

    public ServerMess(string serverText)
    {
        this.serverText = serverText;
        // -1 marks an entry whose text has not yet been handed to the NPC. updateMove sets it to 0
        // when the text is passed on.
        this.isAddText = -1;
    }

    public ServerMess(string serverText, mVector vecItem, int seconds)
    {
        this.serverText = serverText;
        this.vecItem = vecItem;
        this.seconds = seconds;
        this.isAddText = -1;
    }

    public void resetInfo_Item()
    {
        this.serverText = string.Empty;
        this.vecItem.removeAllElements();
        this.seconds = 0;
    }

    /// <summary>
    /// With no object to follow, the NPC aims at a fixed world point 30 pixels below the centre of
    /// the view, taken when the message is added. The NPC is created only while isAddFairy is set,
    /// just outside the top-left of the view. removeFairy sets the flag again, so a later message
    /// builds a new NPC.
    /// </summary>
    public void addVecMess(string serverText, MainObject obj, bool isDontMove)
    {
        if (this.vecMess.size() > 10)
        {
            this.vecMess.removeElementAt(0);
        }
        this.mess = new ServerMess(serverText);
        this.mess.isAward = false;
        if (obj != null)
        {
            this.objFollow = obj;
        }
        else
        {
            this.objFollow = null;
            this.xfollow = MainScreen.cameraMain.xCam + MotherCanvas.hw;
            this.yfollow = MainScreen.cameraMain.yCam + MotherCanvas.hh + 30;
        }
        if (this.isAddFairy)
        {
            this.obj_Fairy = new NPC(this.idFairy, -1000, 2, 1, 0, Lang.NPC_Name[6], -1, "1,5", null, string.Empty, null, MainScreen.cameraMain.xCam - 20, MainScreen.cameraMain.yCam - 20, false);
            this.obj_Fairy.name = Lang.ongbut;
            this.obj_Fairy.isNotSetScreen = true;
            this.isAddFairy = false;
            this.obj_Fairy.isNot_Check_Collides = true;
        }
        this.ispaint = true;
        this.isPaintFairy = true;
        this.isShowText = false;
        this.isDone = false;
        this.isDontMove = isDontMove;
        this.isFree = false;
        this.vecMess.addElement(this.mess);
    }

    /// <summary>
    /// Uses the same setup as addVecMess, but the entry is marked as an award, so updateMove shows
    /// it through addChat_Item together with its items and seconds.
    /// </summary>
    public void addVecMessItem(MainObject obj, bool isDontMove, string serverText, mVector vecItem, int seconds)
    {
        if (this.vecMess.size() > 10)
        {
            this.vecMess.removeElementAt(0);
        }
        this.mess = new ServerMess(serverText, vecItem, seconds);
        this.mess.isAward = true;
        if (obj != null)
        {
            this.objFollow = obj;
        }
        else
        {
            this.objFollow = null;
            this.xfollow = MainScreen.cameraMain.xCam + MotherCanvas.hw;
            this.yfollow = MainScreen.cameraMain.yCam + MotherCanvas.hh + 30;
        }
        if (this.isAddFairy)
        {
            this.obj_Fairy = new NPC(this.idFairy, -1000, 2, 0, 0, Lang.NPC_Name[6], -1, "1,5", null, string.Empty, null, MainScreen.cameraMain.xCam - 20, MainScreen.cameraMain.yCam - 20, false);
            this.obj_Fairy.name = Lang.ongbut;
            this.obj_Fairy.isNotSetScreen = true;
            this.isAddFairy = false;
            this.obj_Fairy.isNot_Check_Collides = true;
        }
        this.ispaint = true;
        this.isPaintFairy = true;
        this.isShowText = false;
        this.isDone = false;
        this.isDontMove = isDontMove;
        this.isFree = false;
        this.vecMess.addElement(this.mess);
    }

    public void update()
    {
        updateMove();
        if (this.obj_Fairy != null)
        {
            this.obj_Fairy.update();
            this.obj_Fairy.Action = 2;
        }
    }

    public void updateMove()
    {
        if (this.isPaintFairy)
        {
            if (!this.isDone)
            {
                int x = this.xfollow;
                int y = this.yfollow;
                int dis_w = 0;
                int dis_h = 0;
                if (this.objFollow != null)
                {
                    // When the chat bubble would cross the top or a side of the view, the target
                    // is shifted by the overflow to keep the bubble visible. For example, yCam
                    // 100, chat.y 120 and chat.h 40 give 120 - 40 - 50 = 30, so the target moves
                    // 70 pixels lower.
                    if (this.obj_Fairy.chat != null)
                    {
                        if (this.obj_Fairy.chat.y - this.obj_Fairy.chat.h - 50 < MainScreen.cameraMain.yCam)
                        {
                            dis_h = CRes.abs(this.obj_Fairy.chat.y - this.obj_Fairy.chat.h - 50 - MainScreen.cameraMain.yCam);
                        }
                        if (this.obj_Fairy.chat.x - this.obj_Fairy.chat.w / 2 < MainScreen.cameraMain.xCam)
                        {
                            dis_w = CRes.abs(this.obj_Fairy.chat.x - this.obj_Fairy.chat.w / 2 - 10 - MainScreen.cameraMain.xCam);
                        }
                        else if (this.obj_Fairy.chat.x + this.obj_Fairy.chat.w / 2 > MainScreen.cameraMain.xCam + MotherCanvas.w)
                        {
                            dis_w = MainScreen.cameraMain.xCam + MotherCanvas.w - (this.obj_Fairy.chat.x + this.obj_Fairy.chat.w / 2 + 10);
                        }
                    }
                    x = this.objFollow.x + dis_w;
                    y = this.objFollow.y + dis_h;
                }
                this.setMoveToPoint(x, y - 5);
                this.update_action();
                if (this.vecMess.size() > 0)
                {
                    if (!this.isShowText)
                    {
                        // Text appears only once the NPC is within 30 pixels of the target on both
                        // axes.
                        if (CRes.abs(this.obj_Fairy.x - x) < 30 && CRes.abs(this.obj_Fairy.y - y) < 30)
                        {
                            this.isShowText = true;
                        }
                    }
                    else if (this.isShowText)
                    {
                        this.mess = (ServerMess)this.vecMess.firstElement();
                        if (this.mess.isAddText == -1)
                        {
                            this.mess.isAddText = 0;
                            if (!this.mess.isAward)
                            {
                                this.obj_Fairy.strChatPopup = this.mess.serverText;
                            }
                            else
                            {
                                this.obj_Fairy.addChat_Item(this.mess.serverText, this.mess.vecItem, this.mess.seconds);
                            }
                        }
                        // The front entry is dropped when its chat has ended, meaning setOff
                        // returns true, or when there is neither a chat text nor a pending popup
                        // string.
                        if (this.obj_Fairy.chat == null || this.obj_Fairy.chat.strChat == null)
                        {
                            if (this.obj_Fairy.strChatPopup == null)
                            {
                                this.removeText();
                            }
                        }
                        else if (this.obj_Fairy.chat.setOff())
                        {
                            this.removeText();
                        }
                    }
                }
                else if (this.vecMess.size() <= 0)
                {
                    // With the queue empty, the NPC keeps its x and takes an exit point 60 pixels
                    // above the view. It also starts a one-second wait timed from now.
                    this.isDone = true;
                    this.xEnd = this.obj_Fairy.x;
                    this.yEnd = MainScreen.cameraMain.yCam - 60;
                    this.timeWait = GameCanvas.timeNow;
                }
            }
            else if (this.isDone)
            {
                this.update_action();
                if (GameCanvas.timeNow - this.timeWait > 1000L)
                {
                    // With isDontMove, the NPC stays put and only isFree is set. Otherwise it
                    // flies up and is removed once its y reaches yEnd.
                    if (!this.isDontMove)
                    {
                        this.setMoveToPoint(this.xEnd, this.yEnd);
                        if (this.obj_Fairy.y <= this.yEnd)
                        {
                            this.removeFairy();
                        }
                    }
                    else if (!this.isFree)
                    {
                        this.isFree = true;
                    }
                }
            }
        }
    }

    public void paint(mGraphics g)
    {
        // The NPC lives in world coordinates, so the camera offset is applied for drawing and
        // undone by resetTrans afterwards.
        g.translate(-MainScreen.cameraMain.xCam, -MainScreen.cameraMain.yCam);
        if (this.ispaint && this.isPaintFairy)
        {
            this.obj_Fairy.paintEffSpec_Behind(g);
            this.obj_Fairy.paint(g);
            if (this.obj_Fairy.chat != null && this.obj_Fairy.chat.strChat != null)
            {
                this.obj_Fairy.chat.paint(g);
            }
            this.obj_Fairy.paintEffSpec_Front(g);
        }
        GameCanvas.resetTrans(g);
    }

    /// <summary>
    /// Targets are refreshed only every fifth tick. The NPC turns toward the point and aims 20
    /// pixels short of it on the near side, so it stops beside the target rather than on it. An
    /// equal x leaves toX as it was.
    /// </summary>
    public void setMoveToPoint(int xmove, int ymove)
    {
        if (GameCanvas.gameTick % 5 == 0)
        {
            if (this.obj_Fairy.x > xmove)
            {
                this.obj_Fairy.setDir(2);
                this.toX = xmove + 20;
            }
            else if (this.obj_Fairy.x < xmove)
            {
                this.obj_Fairy.setDir(0);
                this.toX = xmove - 20;
            }
        }
        if (GameCanvas.gameTick % 5 == 0)
        {
            this.toY = ymove;
        }
        this.move();
    }

    /// <summary>
    /// Eases toward the target in fixed point with 4 fractional bits: each frame adds twice the
    /// remaining distance to the accumulator, moves by that sum divided by 16 and keeps the
    /// remainder. A gap of 40 gives dy 80, a step of 5 and a remainder of 0. The next gap of 35
    /// gives dy 70, a step of 4 and a remainder of 6.
    /// </summary>
    public void move()
    {
        if (this.obj_Fairy.y != this.toY)
        {
            this.vy = this.toY - this.obj_Fairy.y << 1;
            this.dy += this.vy;
            this.obj_Fairy.y += this.dy >> 4;
            this.dy &= 15;
        }
        if (this.obj_Fairy.x != this.toX)
        {
            this.vx = this.toX - this.obj_Fairy.x << 1;
            this.dx += this.vx;
            this.obj_Fairy.x += this.dx >> 4;
            this.dx &= 15;
        }
    }

    public void update_action()
    {
        if (CRes.abs(this.obj_Fairy.x - this.toX) < 30 && CRes.abs(this.obj_Fairy.y - this.toY) < 30)
        {
            this.obj_Fairy.Action = 2;
        }
        else
        {
            this.obj_Fairy.Action = 2;
        }
    }

    /// <summary>
    /// Clears the queue and hides the NPC. Setting isAddFairy makes the next add create a fresh
    /// NPC.
    /// </summary>
    public void removeFairy()
    {
        this.removeText();
        this.vecMess.removeAllElements();
        this.isPaintFairy = false;
        this.isAddFairy = true;
    }

    /// <summary>
    /// Drops only the front entry, which is the one being shown.
    /// </summary>
    public void removeText()
    {
        this.isShowText = false;
        if (this.vecMess.size() > 0)
        {
            this.vecMess.removeElementAt(0);
        }
    }
}
