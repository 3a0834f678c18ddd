/*
 * A modal dialog that shows a stone item above a scrolling list of items, lets the player move a
 * selection by keys or touch, and sends an enchant or buy request for the selection. Show(screen,
 * type, ...) must run first: it sets every layout field for the dialog type, builds the two
 * ListNew scrollers and the commands, and picks the first entry. Each frame, update eases both
 * scrollers, advances the marquee offsets for long text and ages effects, while paint draws the
 * same layout. Selection -1 stands for the stone and 0 upward for vecItem entries; getItemCurNew
 * turns that index into itemCur and keeps the row in view. updateItem rebuilds the list from the
 * inventory and closes the dialog when nothing can be rebuilt.
 */
using System;
using UnityEngine;

public class ListItemScr : MainScreen
{

	/// <summary>
	/// CMD_CLOSE is a command id, while ENCHANT_STONE and PLAYER_BUY_ITEM are dialog types.
	/// commandPointer also uses 1 for the menu, 2 for enchant and 3 for buy.
	/// </summary>
	public const sbyte CMD_CLOSE = -1;
	public const sbyte ENCHANT_STONE = 0;
	public const sbyte PLAYER_BUY_ITEM = 1;

	/// <summary>
	/// Entries listed under the stone; Show and updateItem replace it. When Show receives null,
	/// only the stone row is shown.
	/// </summary>
	mVector vecItem = new mVector ("vecItem msg");

	/// <summary>
	/// The item whose details fill the info panel: itemGem when idSelect is -1, otherwise
	/// vecItem[idSelect].
	/// </summary>
	MainItem itemCur;
	MainItem itemGem;


	/// <summary>
	/// Show sets all of these. The Dia rectangle holds the stone row (height hPlus) above the list.
	/// The Info rectangle is beside it for enchanting and below the stone row for buying.
	/// </summary>
	int xInfo, yInfo, wInfo, hInfo;
	int wDia, hDia, xDia, yDia;
	/// <summary>
	/// Row i starts i*(hItem+w2cmd) below the list top; wItem, the slot image width, doubles as the
	/// icon size.
	/// </summary>
	int hItem, wItem, w2cmd;
	int hPlus;
	int idSelect;
	/// <summary>
	/// Becomes hlech in setListTabInfo, reserving one text line for the name; buying clears it
	/// because paintInfo draws no name there.
	/// </summary>
	bool isPaintInfo=true;
	public sbyte type;
	iCommand cmdClose;
	public ListNew  list;
	public ListNew  listInfo;
	public iCommand cmdMenu;

	string nameShow =string.Empty;

	/// cmx TAB Name
	public int yCm, county;
	/// cmx TAB Info Item
	public int xCm, countx;

	/// cmx TAB Info In Item
	public int countxInfo;
	public int xCmInfo;

	mVector cmdList = new mVector ("ItemListScr cmdList");

	/// <summary>
	/// Each marquee offset may only start decreasing once GameCanvas.timeNow passes its time;
	/// resetInfoList sets each to timeNow + 2000 as a pause.
	/// </summary>
	public long timeRun_yCm, timeRun_xCm, timeRun_xCmInfo;

	/// <summary>
	/// Filled by createEff; UpdateEff drops entries flagged isRemove.
	/// </summary>
	public mVector vecEff=new mVector();

	public  ListItemScr ()
	{
		cmdClose = new iCommand(Lang.close, CMD_CLOSE, this);
	}

	public override void Show (MainScreen screen)
	{
		// Clears the player's current action before the dialog takes over input.
		GameScreen.player.resetAction();
		base.Show (screen);
	}

	public void Show(MainScreen screen, sbyte typeDiaLog,MainItem itemGem,string info, mVector vecItem){
		type=typeDiaLog;
		this.itemGem=itemGem;
		this.vecItem=vecItem;
		nameShow=info;
		if(type==ListItemScr.PLAYER_BUY_ITEM){
			isPaintInfo=false;
		}
		hItem=23;
		wItem=mImage.getImageWidth(AvMain.imgTab [4].image);
		w2cmd=0;
		hPlus=35;
		// Default layout centred on the canvas; both typed branches below overwrite it.
		wDia=MainTab.wPaintInTab+15;
		hDia=MainTab.hPaintInTab;
		xDia=MotherCanvas.hw-(wDia/2);
		yDia=MotherCanvas.hh-(hDia/2)+12;
		if(type==0){
			wInfo=wDia=MainTab.wPaintInTab;
			hInfo=hDia=MainTab.hPaintInTab;

			// Example: xDia = hw - wDia + 2 puts the list's right edge at hw + 2, and xInfo starts
			// 12 further right, so two equal panels sit side by side.
			xDia=MotherCanvas.hw-wDia+2;
			xInfo=xDia+wDia+12;
			yInfo=yDia=MotherCanvas.hh-(hDia/2)+12;
		}else if(type==1){	/// Mua item player
			// When buying, the stone row is 45 tall and the info panel fills the remaining hDia -
			// 45 beneath it.
			hPlus=45;
			wInfo=wDia=MainTab.wPaintInTab;
			hDia=MainTab.hPaintInTab;
			hInfo=hDia-hPlus;
			xDia=MotherCanvas.hw-(wDia/2);
			yDia=MotherCanvas.hh-(hDia/2)+12;
			xInfo=xDia;
			yInfo=yDia+hPlus;
		}
		setPosCmd();
		cmdClose=new iCommand(Lang.close, CMD_CLOSE, this);
		// Puts the close frame just outside the top-right corner; key-only devices get it as the
		// right soft key instead.
		int xc=xDia+wDia+5-MainTab.fra_closeTab.frameWidth;
		int yc=yDia-5-MainTab.fra_closeTab.frameHeight-1;
		if(GameCanvas.isTouch||GameCanvas.isTouchAndKey()){
			cmdClose.setPos_FraCaption(xc,yc,Lang.close,MainTab.fra_closeTab,2,0);
		}else{
			right=cmdClose;
		}
		if(vecItem!=null){
			idSelect=0;
			itemCur=(MainItem)vecItem.elementAt(idSelect);
			// Maximum list scroll is all rows minus the visible height: 10 rows of 23 with hDia
			// 200 and hPlus 35 give 230 - 165 = 65; it goes negative when the rows fit.
			int hC=vecItem.size()*(hItem+w2cmd)-hDia+hPlus;
			list=new ListNew(xDia,yDia+hPlus,wDia, hDia-hPlus,0,0, hC,true);
			// The max of 35 is only a start; setListTabInfo replaces it when an item exists.
			listInfo=new ListNew(xInfo,yInfo+GameCanvas.hText+5,wInfo, hDia-(GameCanvas.hText+5),0,0,35,true);

			if(itemCur!=null){
				setListTabInfo(itemCur.hItemInfo,hInfo,1);
			}
		}else{
			idSelect=-1;
			itemCur=itemGem;
			int hH2=hItem+w2cmd-hDia+hPlus;
			list=new ListNew(xDia,yDia+hPlus,wDia, hInfo,0,0,hH2,true);
			listInfo=new ListNew(xInfo,yInfo+GameCanvas.hText+5,wInfo, hDia-(GameCanvas.hText+5),0,0,35,true);

			if(itemCur!=null){
				setListTabInfo(itemCur.hItemInfo,hInfo,0);
			}

		}

		Show (screen);
	}

	public void setListTabInfo(int h, int hInfo, int hlech){
		if(listInfo!=null){
			// Scroll limit = content height + hlech text lines + 5 - visible height; h 120, hText
			// 15, hlech 1 and hInfo 100 give 40.
			int hMax = h + (hlech * GameCanvas.hText) + 5-hInfo;
			listInfo.setMaxCamera(hMax);
			listInfo.resetList();
		}
	}

	public void updateItem(){
		bool check = false;
		if (itemCur != null) {
			int cmY =0;
			if (list != null) {
				cmY = list.cmx;
			}
			// Plays effect 155 centred on the selected slot icon, shifted up by the list scroll so
			// it lands where that row is drawn.
			createEff (155, 2, xDia + 2 + (wItem / 2),
				yDia + hPlus + 3 + (idSelect * (hItem + w2cmd)) + (wItem / 2) - cmY, 0, 0);
		}
		if (itemGem != null) {
			int sizeOld = vecItem.size ();
			// Looks the stone up in the inventory by type and template; if it is absent, the old
			// stone supplies the list instead.
			MainItem gemMainNew = GameScreen.findItemInInvent (itemGem.typeObject, itemGem.idTemplate);
			mVector vecItemNew= new mVector();
			if (gemMainNew != null) {
				vecItemNew = gemMainNew.checkVecEnchantStone ();
			} else {
				vecItemNew = itemGem.checkVecEnchantStone ();
			}
			if(vecItemNew.size()>0){
				itemGem = gemMainNew;
				vecItem = vecItemNew;
				// idSelect is kept from before the refresh, so this indexes the new list with the
				// old position, limited to the new size; -1 (the stone itself selected) keeps
				// the stone as the current item.
				if (idSelect > vecItem.size () - 1) {
					idSelect = vecItem.size () - 1;
				}
				itemCur= idSelect < 0 ? itemGem : (MainItem)vecItem.elementAt(idSelect);
				int hH2= vecItem.size()*(hItem+w2cmd)-hDia+hPlus;
				// A changed count gets a fresh ListNew, which resets the scroll; an unchanged
				// count keeps the scroll and only updates its limit.
				if (sizeOld != vecItem.size ()) {
					list = new ListNew (xDia, yDia + hPlus, wDia, hDia - hPlus, 0, 0, hH2, true);
				} else if (list != null) {
					list.setMaxCamera (hH2);
				}
				getItemCurNew(true);
				setPosCmd();
				check=true;
			}
		}
		// Nothing rebuilt, so the dialog closes through its own close command.
		if (!check) {
			cmdClose.perform ();
		}
	}

	public void resetShowInfo(){
		if(listInfo!=null){
			listInfo.cmx=0;
		}
		// Any value besides 1, 2 and 3 restarts all three marquees.
		resetInfoList(0);
	}

	public void getItemCurNew(bool isSetList){
		resetShowInfo();

		// The selected row's top relative to the dialog is tested against the visible band of the
		// list; if it falls outside, the list scrolls to it. The argument is replaced by this
		// test.
		int ycmPos=hPlus+idSelect * (hItem+w2cmd);	/// focus
		int cmMax=hDia+list.cmx-(hItem+w2cmd);		/// vitri hien tai list
		if(ycmPos>cmMax||ycmPos-hPlus<list.cmx){
			isSetList=true;
		} else {
			isSetList=false;
		}

		/// Auto set toX when Key press
		if (isSetList) {
			list.setToX (idSelect * ( hItem + w2cmd));
			isSetList = false;
		}

		// Negative indexes fall back to the stone; itemCur keeps its old value if itemGem is null.
		if(idSelect<0){
			if(itemGem!=null){
				itemCur=itemGem;
			}
		}else{
			itemCur= (MainItem)vecItem.elementAt(idSelect);
		}
		if(itemCur!=null){
			int isPi=0;
			if(isPaintInfo){
				isPi=1;
			}
			setListTabInfo(itemCur.hItemInfo,hInfo,isPi);
		}

	}

	/// <summary>
	/// Builds one command, enchant (id 2) or buy (id 3), depending on the type, and only while
	/// itemGem is set; other types return an empty vector.
	/// </summary>
	mVector getVec(){
		mVector vec = new mVector ();
		switch (type) {
		case ENCHANT_STONE:
			iCommand cmd = new iCommand(Lang.enchant, 2, this);
			if(itemGem != null){
				vec.addElement(cmd);
			}
			break;
		case 1:
			iCommand cmd2 = new iCommand (Lang.buy, 3, this);
			if (itemGem != null) {
				vec.addElement (cmd2);
			}
			break;
		default:
			break;
		}
		return vec;
	}

	/// Set pos cho custom tab
	public void setPosCmd(){
		// Rebuilds the close command each time, so its position follows the current dialog
		// rectangle.
		cmdClose=new iCommand(Lang.close, CMD_CLOSE, this);
		int xc=xDia+wDia+5-MainTab.fra_closeTab.frameWidth;
		int yc=yDia-5-MainTab.fra_closeTab.frameHeight-1;
		if(GameCanvas.isTouch||GameCanvas.isTouchAndKey()){
			cmdClose.setPos_FraCaption(xc,yc,Lang.close,MainTab.fra_closeTab,2,0);
		}else{
			right=cmdClose;
		}
		left=null;
		center=null;
		cmdList.removeAllElements ();
		cmdList = getVec();
		int count = 2;
		// More than count commands collapse into one select command (id 1) that opens a menu;
		// otherwise each command is laid out on touch or mapped to the left, center and right soft
		// keys by index.
		if (cmdList.size() > count) {
			cmdMenu = new iCommand (Lang.select, 1, this);
			if (GameCanvas.isTouch) {
				cmdMenu = MainTab.setPosCMD(xDia-5,yDia+5,wDia+10,hDia,-2,cmdMenu, 1, count, 1);
				cmdList.addElement (cmdMenu);
			} else {
				center = cmdMenu;
			}

		}else{
			for(int i =0;i<cmdList.size();i++){
				iCommand cmd = (iCommand)cmdList.elementAt (i);
				// The first command takes slot 0 in MainTab.setPosCMD and every later one slot 2.
				int xy = 0;
				if (i > 0) {
					xy = 2;
				}
				if (GameCanvas.isTouch) {
					cmd = MainTab.setPosCMD(xDia-5,yDia+5,wDia+10,hDia,-2,cmd, xy, count, cmdList.size());
				} else {
					if (i == 0) {
						left = cmd;
					}
					if (i == 1) {
						center = cmd;
					}
					if (i == 2) {
						right = cmd;
					}
				}

			}
		}


	}

	public override void update ()
	{
		// The game world keeps updating and running underneath the dialog.
		GameCanvas.game.update();
		base.update ();
		list.moveCamera ();

		listInfo.moveCamera ();

		if (itemCur != null) {
			update_cmx_Name (itemCur);

			update_cmx_info(itemCur);
			// The info body scrolls only while hItemInfo exceeds 25.
			update_cmy_Name(itemCur.hItemInfo,25);
		}

		UpdateEff ();
		GameCanvas.requestPopup.updateVec (GameCanvas.requestPopup.vecRequest_sellItem);
	}

	public override void updatekey ()
	{
		base.updatekey ();
		bool check = false;
		if(vecItem!=null){
			// Key 1 moves up as far as -1 (the stone) and key 3 down to the last entry; clearing
			// the key makes one press move one row.
			if(GameCanvas.keyMove (1)){	
				idSelect--;
				if(idSelect<-1){
					idSelect=-1;
				}
				check=true;
				GameCanvas.clearKeyMove (1);
			}else if(GameCanvas.keyMove (3)){		
				idSelect++;
				if(idSelect>vecItem.size()-1){
					idSelect=vecItem.size()-1;
				}
				check = true;
				GameCanvas.clearKeyMove (3);
			}
		}
		if (check) {
			getItemCurNew (true);
		}
	}

	public override void updatePointer ()
	{
		base.updatePointer ();
		if(vecItem!=null){
			if(GameCanvas.isPoint(xDia,0,wDia,MotherCanvas.h,0)){
				list.update_Pos_UP_DOWN();
			}
			if(GameCanvas.isPointSelect(xDia,yDia+hPlus,wDia, hDia-hPlus,0)){
				// Row from touch y: (py - list top + scroll) / row height; py 100, yDia 40, hPlus
				// 35 and cmx 0 give 25 / 23 = 1, the second entry.
				int hc=(GameCanvas.py[0]-yDia-hPlus+list.cmx)/(hItem+w2cmd);
				int sizeV = vecItem.size();
				if(hc>=0&&hc<sizeV){
					if(hc==idSelect){

					}else{
						idSelect=hc;
					}
					getItemCurNew(false);
				}
			}
		}
		if(GameCanvas.isPoint(xInfo,0,wInfo,MotherCanvas.h,0)){
			listInfo.update_Pos_UP_DOWN();
		}

		/// chọn cái đá
		if(GameCanvas.isPointSelect(xDia,yDia,wDia,hPlus,0)){
			idSelect=-1;
			getItemCurNew(false);
		}
		if (cmdList != null) {
			for (int i = 0;i < cmdList.size();i++) {
				iCommand cmd = (iCommand)cmdList.elementAt (i);
				cmd.updatePointer ();
			}
		}
		cmdClose.updatePointer ();
	}

	/// Update Chay chu Ten Item
	public void update_cmx_info(MainItem item){
		// Width is 8 per nRare plus the text and 5. While it exceeds wInfo, xCmInfo drops by one
		// per frame after the pause until shifted by the overflow, then holds 40 frames and
		// restarts; for width 150 in a 120 panel it shifts 30.
		int wName = item.nRare*8 + AvMain.setTextColor (item.colorName, 1).getWidth(item.namepaint) +5;
		if (wName> wInfo) {
			int widthCan = wName - wInfo;
			/// Them xCm
			if (Math.Abs(xCmInfo) < widthCan) {
				if (timeRun_xCmInfo - GameCanvas.timeNow < 0) {
					xCmInfo--; 
				}
			} else {
				countxInfo++;
				if (countxInfo > 40) {
					resetInfoList(3);
				}
			}
		}
	}

	/// Update Chay chu Ten Item
	public void update_cmx_Name (MainItem item){
		int wName = item.nRare*8 + AvMain.setTextColor (item.colorName, 1).getWidth(item.namepaint) +5;
		// Same marquee for a list row, where the name has wDia - wItem to fit in.
		if (wName> wDia-wItem) {
			int widthCan = wName -(wDia-wItem);
			/// Them xCm
			if (Math.Abs(xCm) < widthCan) {
				if (timeRun_xCm - GameCanvas.timeNow < 0) {
					xCm--; 
				}
			} else {
				countx++;
				if (countx > 40) {
					resetInfoList(2);
				}
			}
		}
	}

	/// update Cmy Noi Dung Info
	public void update_cmy_Name (int hText, int h){
		// Vertical version: yCm drops until the text overflow is scrolled, then holds 50 frames
		// before restarting.
		if (hText > h) {
			int heightCan = hText - h;
			if (Math.Abs(yCm) < heightCan) {
				/// Them yCm
				if (timeRun_yCm - GameCanvas.timeNow < 0) {
					yCm--; 
				}
			} else {
				county++;
				if (county > 50) {
					resetInfoList(1);
				}
			}
		}
	}

	/// Tinh Chay Chu
	public void resetInfoList(int t){
		// t picks one marquee: 3 info name, 1 info body, 2 row name.
		if(t==3){
			xCmInfo=0;
			countxInfo=0;
			timeRun_xCmInfo=GameCanvas.timeNow+2000L;
		}
		else if (t == 1) {
			yCm =0;
			county = 0;
			timeRun_yCm = GameCanvas.timeNow + 2000L;
		} else if (t == 2) {
			xCm =0;
			countx = 0;
			timeRun_xCm = GameCanvas.timeNow + 2000L;
		}else{
			xCmInfo=xCm=yCm =0;
			countxInfo=countx = county = 0;
			timeRun_xCmInfo= timeRun_xCm=timeRun_yCm = GameCanvas.timeNow + 2000L;
		}
	}

	public override void paint (mGraphics g)
	{
		// Draw order matters: game, frame, title, close, the body for the type, effects, touch
		// commands, popups, then the base screen on top.
		GameCanvas.game.paint (g);
		AvMain.paint_MainTab (g, xDia, yDia, wDia, hDia, 0, 5, 25, true);
		AvMain.paintTabName(g, xDia-5, yDia-5, wDia+10, nameShow,0);

		cmdClose.paintImage(g, cmdClose.xCmd, cmdClose.yCmd, 1);
		if(type==0){
			paintEnchantStone (g);
		}else if(type==1){
			paintBuyItem(g);
		}

		paintEff (g, 0);
		GameCanvas.resetTrans (g);
		if (GameCanvas.isTouch) {
			if (cmdList != null) {
				for (int i = 0; i < cmdList.size (); i++) {
					iCommand cmd = (iCommand)cmdList.elementAt (i);
					cmd.paint (g, cmd.xCmd, cmd.yCmd);
				}
			}
			cmdClose.paintImage(g, cmdClose.xCmd, cmdClose.yCmd, 1);
		}
		GameCanvas.requestPopup.paintVec (g, GameCanvas.requestPopup.vecRequest_sellItem);
		base.paint (g);
		
	}

	public void paintBuyItem(mGraphics g){
		// Stone slot centred horizontally at the top of the dialog.
		int xP=xDia+(wDia/2)-(wItem/2);
		int yP=yDia+2;
		if (itemGem != null) {
			itemGem.paintName (g, xP + (wItem / 2), yP + wItem, 2);
			itemGem.paint (g, xP, yP, wItem, true, true);

			int xmon=xP;
			int ymon=yP+wItem+10;
			// Sell price drawn below the stone's name.
			AvMain.paintIconString(g,string.Empty+itemGem.priceSellCoin,mFont.small_yellow,AvMain.fra_Money, 1,0, xmon, ymon, 0,0,null);
		}
		g.drawRegion(AvMain.imgTab [4], 0, 0, mImage.getImageWidth(AvMain.imgTab [4].image), mImage.getImageHeight(AvMain.imgTab [4].image), 0, xP, yP, 0);
		g.setColor (color_purple_dark);
		// Separator line at the bottom of the stone row.
		g.fillRect (xDia + 1, yDia + hPlus - 2, wDia, 2);
		if (idSelect == -1) {
			g.drawImage (AvMain.imgFocus_rec, xP, yP, 0);
		}

		paintInfo (g, itemGem, null, xInfo, yInfo, wInfo, hInfo,false);
	}

	public void paintEnchantStone(mGraphics g){
		int xP=xDia+(wDia/2)-(wItem/2);
		int yP=yDia+2;
		/// paint gem item
		if (itemGem != null) {
			itemGem.paintName (g, xP +(wItem/2), yP + wItem, 2);
			itemGem.paint (g, xP, yP, wItem, true, true);
		}

		g.drawRegion(AvMain.imgTab [4], 0, 0, mImage.getImageWidth(AvMain.imgTab [4].image), mImage.getImageHeight(AvMain.imgTab [4].image), 0, xP, yP, 0);
		g.setColor (color_purple_dark);
		g.fillRect (xDia + 1, yDia + hPlus - 2, wDia-2, 2);

		if (idSelect == -1) {
			g.drawImage (AvMain.imgFocus_rec, xP, yP, 0);
		}
		///paint list item
		int hC=yDia+hPlus;
		// Clipping to the list area and translating by -cmx lets rows use fixed content positions
		// while the list scrolls.
		g.setClip (xDia, hC, wDia, hDia - hPlus);
		g.translate (0, -list.cmx);		/// Action dung khi scrool
		if (idSelect >= 0) {
			g.setColor(color_gray_dark_bg);
			g.fillRect(xDia+1, hC + (idSelect * (hItem+w2cmd)), wDia, hItem);
		}	
		for (int i = 0; i < vecItem.size (); i++) {
			MainItem item = (MainItem)vecItem.elementAt (i);
			if (item != null) {

				int xP2=xDia+2;
				int yP2=hC+3+(i*(hItem+w2cmd));
				int cmx=0;
				if(i==idSelect){
					cmx=xCm;
				}
				item.paintName(g, xP2+wItem+cmx, yP2, 0);
				g.drawRegion(AvMain.imgTab [4], 0, 0, mImage.getImageWidth(AvMain.imgTab [4].image), mImage.getImageHeight(AvMain.imgTab [4].image), 0, xP2, yP2, 0);
				item.paint (g, xP2,yP2, wItem,true, true);
				// Enchant progress as point/max, yellow once full.
				if (item.enchantPointMax > 0) {
					mFont font =mFont.small_white;
					if (item.enchantPoint >= item.enchantPointMax) {
						font = mFont.small_yellow;
					}
					font.drawString (g, item.enchantPoint+"/"+item.enchantPointMax, xP2+wItem, yP2+wItem-mFont.small_white.getHeight(), 0);
				}

				if (idSelect == i) {
					g.drawImage (AvMain.imgFocus_rec, xP2, yP2, 0);
				}
			}
		}	

		paintInfo (g, itemCur, null, xInfo, yInfo, wInfo, hDia,true);
	}

	public void paintInfoRec(mGraphics g,int x,int y,int w,int h){
		g.setColor (color_gray_bg);


		g.fillRect (x, y, w, h);
	}

	/// Paint Info Item Enchant /// Paint Info Type Item

	public void paintInfo(mGraphics g,MainItem itemCur, mVector infoSS,int x, int y, int w, int h, bool isPaint_Tab_InfoItem){
		GameCanvas.resetTrans (g);		

		if (isPaint_Tab_InfoItem) {	/// Chi Tiet Item
			// Items other than the buy type also draw the name line above the body; only the body
			// scrolls, using listInfo.cmx.
			AvMain.paint_MainTab(g,x,y,w,h,1,(hDia/wItem),wItem+w2cmd, true);
		} else {
			paintInfoRec (g, x, y, w, h);
		}
		if (itemCur == null) {
			return;
		}

		g.setClip(x,y,w,h);

		int hAll=0;
		if (type != ListItemScr.PLAYER_BUY_ITEM) {
			itemCur.paintName (g, x + 2+xCmInfo, y + 2, 0);
			hAll=GameCanvas.hText+5;
		}

		int yy = y + hAll;
		g.setClip (x, yy, w, h-hAll);
		g.translate (0, -listInfo.cmx);	///=> Lam chay lis Info

		for (int i = 0; i < itemCur.vecInfo.size (); i++) {
			infoShow item = (infoShow)itemCur.vecInfo.elementAt (i);
			int ex = x;
			// Type 1 entries are icons aligned right (1), centred (2) or left, advancing by the
			// taller of hText and the icon frame; others are text lines advancing by hText.
			if (item.type == 1) {
				if(item.align==1){
					ex = x + w-1;
				}else if(item.align==2){
					ex=x+(w/2);
				}
				item.paintTypeIcon (g, ex, yy);

				int hIcon = GameCanvas.hText;
				if (hIcon < item.imgIcon.frameHeight) {
					hIcon = item.imgIcon.frameHeight;
				}
				yy+=hIcon;

			} else {
				if(item.align==1){
					ex=x+w;
				}else{
					ex = x + 2;
				}
				item.paintTypeStr (g,ex, yy, w);
				yy+=GameCanvas.hText;
			}
		}
		GameCanvas.resetTrans (g);
	}

	public void createEff(int type, int subType, int x, int y,int levelPaint, int dir){
		// levelPaint picks the pass that draws the effect; paint draws only level 0.
		Effect_End eff = new Effect_End (type,subType, x, y, levelPaint,dir);
		vecEff.addElement (eff);
	}

	public void paintEff(mGraphics g, int level){
		for (int i = 0; i < vecEff.size (); i++) {
			MainEffect eff = (MainEffect)vecEff.elementAt (i);
			if (eff.levelPaint == level) {
				eff.paint (g);
			}
		}
	}

	public void UpdateEff(){
		for (int i = 0; i < vecEff.size (); i++) {
			MainEffect eff = (MainEffect)vecEff.elementAt (i);
			eff.update ();
			if (eff.isRemove) {
				vecEff.removeElement (eff);
				// Steps back so the element that shifted into the removed slot is not skipped.
				i--;
			}
		}
	}


	public override void commandPointer (int index, int subIndex)
	{
		switch (index) {
		case CMD_CLOSE:
			// Returns to lastScreen through the shared GameCanvas.listItemScr instance rather than
			// this.
			GameCanvas.listItemScr.lastScreen.Show(GameCanvas.listItemScr.lastScreen);
			break;
		case 1:
			mVector vec = getVec();
			if(vec!=null){
				// Opens a menu holding the same commands that getVec builds.
				GameCanvas.menu.startAt(vec, 2, Lang.choose, true);
			}
			break;
		case 2:
			if (itemCur != null && itemGem != null) {
				// Items that can be traded first get a confirmation popup; others send
				// enchantStone with the stone's slot and the target's slot straight away.
				if (itemCur.isCanTrade) {
					mVector vec1 = new mVector ();
					vec1.addElement (GameCanvas.requestPopup.cmdNotiEnchantStone);
					GameCanvas.Start_Request_Buy_Popup (Lang.notified_enchantstone_unlock_item, itemCur,itemGem.idSlot , vec1);
				} else {
					GlobalService.gI ().enchantStone (itemGem.idSlot, itemCur.idSlot);
				}
			}
			break;
		case 3:
			if (itemCur != null) {
				// The buy command sends the same enchantStone request with the stone and current
				// item slots.
				GlobalService.gI ().enchantStone (itemGem.idSlot, itemCur.idSlot);
			}
			break;
		default:
			break;
		}

		base.commandPointer (index, subIndex);

	}

}
