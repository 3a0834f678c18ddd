/*
 * Base class for game screens that holds up to four soft commands (left, right, center, back),
 * paints them along the bottom of the screen and routes key and pointer input to them. It also
 * supplies static drawing helpers for framed panels, tabs, buttons, text fields, outlined or
 * shadowed text, animated icons and a chat bubble, plus lookups that turn small colour ids into
 * RGB values or fonts. The helpers share static state: the images in imgTab and the FrameImage
 * fields must be loaded before they paint, and the command slot positions are written by the
 * constructor. paintTabName measures how far a tab title overflows, and update then feeds that
 * amount to update_cmx_TabName, which scrolls the title a pixel at a time.
 */
using System;
using UnityEngine;

/// <summary>
/// Virtual members give default behaviour; keypress, commandTab, commandMenu, commandPointer and
/// updatekeyPCForTField do nothing unless overridden.
/// </summary>
public class AvMain
{
	/// <summary>
	/// The slot positions are static, so every new AvMain recomputes them from the current
	/// MotherCanvas size and overwrites the values for all instances; e.g. h = 320 and hButtonCmd =
	/// 30 give y = 289 for each slot.
	/// </summary>
	public AvMain()
	{
		x_cmdLeft = 1;
		y_cmdLeft = MotherCanvas.h - iCommand.hButtonCmd - 1;
		x_cmdRight = MotherCanvas.w - iCommand.wButtonCmd - 1;
		y_cmdRight = MotherCanvas.h - iCommand.hButtonCmd - 1;
		// Half the screen width minus half a button width centres the middle button; e.g. hw = 120
		// and wButtonCmd = 60 give x = 90.
		x_cmdCenter = MotherCanvas.hw - iCommand.wButtonCmd / 2;
		y_cmdCenter = MotherCanvas.h - iCommand.hButtonCmd - 1;
	}

	/// <summary>
	/// Commands are painted only when no dialog is open and the menu is hidden, so the soft buttons
	/// never draw over them.
	/// </summary>
	public virtual void paint(mGraphics g)
	{
		GameCanvas.resetTrans(g);
		if (GameCanvas.currentDialog == null && !GameCanvas.menu.isShowMenu)
		{
			this.paintCmd(g);
		}
	}

	/// <summary>
	/// Draws the same corner image at all four corners of the box with transform codes 0, 2, 3 and
	/// 6. It returns silently while imgBg_corner is not loaded.
	/// </summary>
	public static void paintCorner(mGraphics g, int x, int y, int w, int h, bool isTick)
	{
		if (AvMain.imgBg_corner == null)
		{
			return;
		}
		int offset = 1;
		// The offset alternates between 1 and 2 every ten ticks, so the corners pulse one pixel
		// outward; e.g. tick 15 gives 15 % 20 = 15 > 10, so offset 2.
		if (GameCanvas.gameTick % 20 > 10)
		{
			offset = 2;
		}
		int size = AvMain.imgBg_corner.getWidth();
		g.drawRegion(AvMain.imgBg_corner, 0, 0, size, size, 0, x - offset, y - offset, 0);
		// The right-hand corners start at x + w - size and are pushed out by offset + 1, so they
		// stay outside the box edge by the same amount as the left ones.
		g.drawRegion(AvMain.imgBg_corner, 0, 0, size, size, 2, x + w - size + offset + 1, y - offset, 0);
		g.drawRegion(AvMain.imgBg_corner, 0, 0, size, size, 3, x + w - size + offset + 1, y + h - size + offset, 0);
		g.drawRegion(AvMain.imgBg_corner, 0, 0, size, size, 6, x - offset, y + h - size + offset, 0);
	}

	/// <summary>
	/// A frame index of 0 or more draws that fixed frame; a negative index animates instead,
	/// advancing one frame every two ticks and wrapping by nFrame (tick 9 with 4 frames gives 9 / 2
	/// % 4 = 0).
	/// </summary>
	public static void paintLoadImg(mGraphics g, int f, int xp, int yp, int anchor)
	{
		if (f >= 0)
		{
			AvMain.imgLoadImage.drawFrame(f, xp, yp, 0, anchor, g);
		}
		else
		{
			AvMain.imgLoadImage.drawFrame(GameCanvas.gameTick / 2 % AvMain.imgLoadImage.nFrame, xp, yp, 0, anchor, g);
		}
	}

	/// <summary>
	/// Passes the overflow measured by the latest paintTabName call, so the tab title only scrolls
	/// when it is wider than its box.
	/// </summary>
	public virtual void update()
	{
		AvMain.update_cmx_TabName(AvMain.cmx_tabnamemax);
	}

	public virtual void keypress(int keyCode)
	{
	}

	/// <summary>
	/// Each non-null command is drawn at its static slot; a null command leaves its slot empty.
	/// </summary>
	public void paintCmd(mGraphics g)
	{
		if (this.left != null)
		{
			this.left.paint(g, AvMain.x_cmdLeft, AvMain.y_cmdLeft);
		}
		if (this.right != null)
		{
			this.right.paint(g, AvMain.x_cmdRight, AvMain.y_cmdRight);
		}
		if (this.center != null)
		{
			this.center.paint(g, AvMain.x_cmdCenter, AvMain.y_cmdCenter);
		}
	}

	/// <summary>
	/// Skips drawing while a dialog is shown. On large screens the captions go 30 px in from each
	/// edge and centred horizontally; y is the middle of the button row minus 4, and Font3dWhite
	/// subtracts half the font height again.
	/// </summary>
	public void paintCmd_OnlyText(mGraphics g)
	{
		if (GameCanvas.currentDialog != null)
		{
			return;
		}
		GameCanvas.resetTrans(g);
		if (GameCanvas.isSmallScreen)
		{
			this.paintCmd_OnlyText_Small(g);
		}
		else
		{
			if (this.left != null)
			{
				AvMain.Font3dWhite(g, this.left.caption, 30, MotherCanvas.h - iCommand.hButtonCmd / 2 - 4, 2);
			}
			if (this.right != null)
			{
				AvMain.Font3dWhite(g, this.right.caption, MotherCanvas.w - 30, MotherCanvas.h - iCommand.hButtonCmd / 2 - 4, 2);
			}
			if (this.center != null)
			{
				AvMain.Font3dWhite(g, this.center.caption, MotherCanvas.hw, MotherCanvas.h - iCommand.hButtonCmd / 2 - 4, 2);
			}
		}
	}

	/// <summary>
	/// The small-screen variant uses the single-pass pixel font, placed 27 px from the edges and 1
	/// px below the middle of the button row.
	/// </summary>
	public void paintCmd_OnlyText_Small(mGraphics g)
	{
		if (this.left != null)
		{
			mFont.pixel_white.drawString(g, this.left.caption, 27, MotherCanvas.h - iCommand.hButtonCmd / 2 + 1, 2);
		}
		if (this.right != null)
		{
			mFont.pixel_white.drawString(g, this.right.caption, MotherCanvas.w - 27, MotherCanvas.h - iCommand.hButtonCmd / 2 + 1, 2);
		}
		if (this.center != null)
		{
			mFont.pixel_white.drawString(g, this.center.caption, MotherCanvas.hw, MotherCanvas.h - iCommand.hButtonCmd / 2 + 1, 2);
		}
	}

	/// <summary>
	/// Default hooks for tab, menu and pointer commands; an override receives the chosen index and
	/// sub-index.
	/// </summary>
	public virtual void commandTab(int index, int subIndex)
	{
	}

	public virtual void commandMenu(int index, int subIndex)
	{
	}

	public virtual void commandPointer(int index, int subIndex)
	{
	}

	/// <summary>
	/// Draws an item cell using the palette: color[0] fills the cell, color[2] draws the outer
	/// outline and color[1] the inner outline, so the array needs at least three entries. A
	/// positive wItem adds a 1 px divider at x + 1 + wItem and limits the highlight to that width;
	/// otherwise the highlight spans the full width. typeCheck 1 highlights yellow, 2 red, and any
	/// other value adds no highlight. A selected cell also gets the pulsing corners one pixel
	/// outside it.
	/// </summary>
	public static void paintRect_Item(mGraphics g, int x, int y, int w, int h, int wItem, bool isSelect, int typeCheck, int[] color)
	{
		g.setColor(color[0]);
		g.fillRect(x + 2, y + 1, w - 3, h - 3);
		g.setColor(color[2]);
		g.drawRect(x, y, w, h - 1);
		g.setColor(color[1]);
		g.drawRect(x + 1, y, w - 2, h - 2);
		int fillWidth = wItem;
		if (wItem > 0)
		{
			g.fillRect(x + 1 + wItem, y, 1, h - 2);
		}
		else
		{
			fillWidth = w;
		}
		if (typeCheck == 1)
		{
			g.setColor(AvMain.color_item_yellow);
			g.fillRect(x + 2, y + 1, fillWidth - 3, h - 3);
		}
		else if (typeCheck == 2)
		{
			g.setColor(AvMain.color_item_red);
			g.fillRect(x + 2, y + 1, fillWidth - 3, h - 3);
		}
		if (isSelect)
		{
			AvMain.paintCorner(g, x - 1, y - 1, w + 1, h + 2, true);
		}
	}

	/// <summary>
	/// Same drawing steps as the overload above, with a brown palette for normal cells and a coffee
	/// palette for the selected one.
	/// </summary>
	public static void paintRect_Item(mGraphics g, int x, int y, int w, int h, int wItem, bool isSelect, int typeCheck)
	{
		int[] color = new int[]
		{
			AvMain.color_brown_bg_select,
			AvMain.color_brown_light_bg_select,
			AvMain.color_brown_dark_bg_select
		};
		if (isSelect)
		{
			color = new int[]
			{
				AvMain.color_coffee_bg_select,
				AvMain.color_coffee_light_bg_select,
				AvMain.color_coffee_dark_bg_select
			};
		}
		g.setColor(color[0]);
		g.fillRect(x + 2, y + 1, w - 3, h - 3);
		g.setColor(color[2]);
		g.drawRect(x, y, w, h - 1);
		g.setColor(color[1]);
		g.drawRect(x + 1, y, w - 2, h - 2);
		int fillWidth = wItem;
		if (wItem > 0)
		{
			g.fillRect(x + 1 + wItem, y, 1, h - 2);
		}
		else
		{
			fillWidth = w;
		}
		if (typeCheck == 1)
		{
			g.setColor(AvMain.color_item_yellow);
			g.fillRect(x + 2, y + 1, fillWidth - 3, h - 3);
		}
		else if (typeCheck == 2)
		{
			g.setColor(AvMain.color_item_red);
			g.fillRect(x + 2, y + 1, fillWidth - 3, h - 3);
		}
		if (isSelect)
		{
			AvMain.paintCorner(g, x - 1, y - 1, w + 1, h + 2, true);
		}
	}

	/// <summary>
	/// Builds a bordered panel from two strips, each cut into four equal horizontal parts. In the
	/// corner strip the parts are top-left, top-right, bottom-right and bottom-left; in the edge
	/// strip they are the top, left, right and bottom edge. The size is raised to at least three
	/// parts each way so the corners never overlap.
	/// </summary>
	public static void paintRect(mGraphics g, int x, int y, int w, int h, bool isBlack)
	{
		mImage cornerImage = isBlack ? AvMain.imgTab[14] : AvMain.imgTab[15];
		mImage edgeImage = isBlack ? AvMain.imgTab[19] : AvMain.imgTab[20];
		int partCount = 4;
		int width = cornerImage.getWidth();
		int partHeight = cornerImage.getHeight() / partCount;
		if (w < 3 * width)
		{
			w = 3 * width;
		}
		if (h < 3 * partHeight)
		{
			h = 3 * partHeight;
		}
		int innerWidth = w - 2 * width;
		int innerHeight = h - 2 * partHeight;
		g.setColor(AvMain.color_brown_dark);
		// The dark fill goes down first, so the edges and corners are painted over its border.
		g.fillRect(x + 1, y + 1, w - 2, h - 2);
		// The tile count is rounded up, and the last tile is drawn flush at x + innerWidth, ending
		// where the right corner begins. For example, innerWidth 20 and width 8 give 3 tiles at x
		// + 8, x + 16 and x + 20, overlapping instead of running past the corner.
		int countX = innerWidth / width;
		if (innerWidth % width > 0)
		{
			countX++;
		}
		for (int i = 0; i < countX; i++)
		{
			if (i < countX - 1)
			{
				g.drawRegion(edgeImage, 0, 0, width, partHeight, 0, x + width + i * width, y, 0);
				g.drawRegion(edgeImage, 0, 3 * partHeight, width, partHeight, 0, x + width + i * width, y + h - partHeight, 0);
			}
			else
			{
				g.drawRegion(edgeImage, 0, 0, width, partHeight, 0, x + innerWidth, y, 0);
				g.drawRegion(edgeImage, 0, 3 * partHeight, width, partHeight, 0, x + innerWidth, y + h - partHeight, 0);
			}
		}
		// The vertical count is also rounded up, and the last side tile is pinned to y +
		// innerHeight so it meets the bottom corner.
		int countY = innerHeight / partHeight;
		if (innerHeight % partHeight > 0)
		{
			countY++;
		}
		for (int j = 0; j < countY; j++)
		{
			if (j < countY - 1)
			{
				g.drawRegion(edgeImage, 0, partHeight, width, partHeight, 0, x, y + partHeight + j * width, 0);
				g.drawRegion(edgeImage, 0, 2 * partHeight, width, partHeight, 0, x + w - width, y + partHeight + j * width, 0);
			}
			else
			{
				g.drawRegion(edgeImage, 0, partHeight, width, partHeight, 0, x, y + innerHeight, 0);
				g.drawRegion(edgeImage, 0, 2 * partHeight, width, partHeight, 0, x + w - width, y + innerHeight, 0);
			}
		}
		// Corners are drawn last so they cover the ends of the edge tiles.
		g.drawRegion(cornerImage, 0, 0, width, partHeight, 0, x, y, 0);
		g.drawRegion(cornerImage, 0, partHeight, width, partHeight, 0, x + w - width, y, 0);
		g.drawRegion(cornerImage, 0, 2 * partHeight, width, partHeight, 0, x + w - width, y + h - partHeight, 0);
		g.drawRegion(cornerImage, 0, 3 * partHeight, width, partHeight, 0, x, y + h - partHeight, 0);
	}

	/// <summary>
	/// Draws a framed menu tab: imgTab[1] gives the corners, imgTab[2] the top and bottom
	/// (transform 1 for the bottom) and imgTab[7] the sides (transform 2 for the right side).
	/// </summary>
	public static void paintTab_menu(mGraphics g, int xTab, int yTab, int wTab, int hTab, bool isPaint_Dot)
	{
		int topHeight = mImage.getImageHeight(AvMain.imgTab[2].image);
		int topWidth = mImage.getImageWidth(AvMain.imgTab[2].image);
		int sideHeight = mImage.getImageHeight(AvMain.imgTab[7].image);
		int sideWidth = mImage.getImageWidth(AvMain.imgTab[7].image);
		int cornerWidth = mImage.getImageWidth(AvMain.imgTab[1].image);
		int cornerHeight = mImage.getImageHeight(AvMain.imgTab[1].image);
		int dotWidth = mImage.getImageWidth(AvMain.imgTab[12].image);
		int dotHeight = mImage.getImageHeight(AvMain.imgTab[12].image);
		int innerWidth = wTab - 2 * cornerWidth;
		int innerHeight = hTab - 2 * cornerHeight;
		int countX = innerWidth / topWidth;
		int countY = innerHeight / topWidth;
		// Before the loops, one top or bottom tile is placed flush against the right corner and
		// one side tile against the bottom corner. This covers the remainder that the whole-tile
		// counts leave uncovered.
		g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 0, xTab + wTab - topWidth - cornerWidth, yTab, 0);
		g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 1, xTab + wTab - topWidth - cornerWidth, yTab + hTab - topHeight, 0);
		g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 0, xTab, yTab + hTab - topWidth - cornerWidth, 0);
		g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 2, xTab + wTab - topHeight, yTab + hTab - topWidth - cornerWidth, 0);
		for (int i = 0; i < countX; i++)
		{
			int xPos = xTab + cornerWidth + i * topWidth;
			g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 0, xPos, yTab, 0);
			g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 1, xPos, yTab + hTab - topHeight, 0);
		}
		for (int j = 0; j < countY; j++)
		{
			int yPos = yTab + cornerHeight + j * topWidth;
			g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 0, xTab, yPos, 0);
			g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 2, xTab + wTab - topHeight, yPos, 0);
		}
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 0, xTab, yTab, 0);
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 2, xTab + wTab - cornerWidth, yTab, 0);
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 3, xTab + wTab - cornerWidth, yTab + hTab - cornerHeight, 0);
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 1, xTab, yTab + hTab - cornerHeight, 0);
		// The orange fill is drawn after the frame and inset 3 px, so it paints over the inner
		// part of the frame pieces.
		int padding = 3;
		g.setColor(AvMain.color_orange_dark_bg);
		g.fillRect(xTab + padding, yTab + padding, wTab - 2 * padding, hTab - 2 * padding);
		// Optional imgTab[12] dots sit 2 px inside each corner, drawn with transforms 0, 2, 3 and
		// 1.
		if (isPaint_Dot)
		{
			int dotPadding = 2;
			g.drawRegion(AvMain.imgTab[12], 0, 0, dotWidth, dotHeight, 0, xTab + dotPadding, yTab + dotPadding, 0);
			g.drawRegion(AvMain.imgTab[12], 0, 0, dotWidth, dotHeight, 2, xTab + wTab - dotPadding - dotWidth, yTab + dotPadding, 0);
			g.drawRegion(AvMain.imgTab[12], 0, 0, dotWidth, dotHeight, 3, xTab + wTab - dotPadding - dotWidth, yTab + hTab - dotPadding - dotHeight, 0);
			g.drawRegion(AvMain.imgTab[12], 0, 0, dotWidth, dotHeight, 1, xTab + dotPadding, yTab + hTab - dotPadding - dotHeight, 0);
		}
	}

	/// <summary>
	/// Unlike paintTab_menu, the rectangle given here is the inside area: it is filled grey or
	/// orange, and the frame pieces are drawn outside it. Top tiles go above yInTab, bottom tiles
	/// below yInTab + hInTab, and the sides go left of xInTab and right of xInTab + wInTab.
	/// </summary>
	public static void paint_MainTab(mGraphics g, int xInTab, int yInTab, int wInTab, int hInTab, int typeLink, int numLink, int wItemBox, bool isPaintDarkBg)
	{
		int topHeight = mImage.getImageHeight(AvMain.imgTab[2].image);
		int topWidth = mImage.getImageWidth(AvMain.imgTab[2].image);
		int sideHeight = mImage.getImageHeight(AvMain.imgTab[7].image);
		int sideWidth = mImage.getImageWidth(AvMain.imgTab[7].image);
		int cornerWidth = mImage.getImageWidth(AvMain.imgTab[1].image);
		int cornerHeight = mImage.getImageHeight(AvMain.imgTab[1].image);
		int linkHeight = mImage.getImageHeight(AvMain.imgTab[3].image);
		if (isPaintDarkBg)
		{
			g.setColor(AvMain.color_gray_bg);
			g.fillRect(xInTab, yInTab, wInTab, hInTab);
		}
		else
		{
			g.setColor(AvMain.color_orange_dark_bg);
			g.fillRect(xInTab, yInTab, wInTab, hInTab);
		}
		int padding = 2;
		int innerWidth = wInTab - 2 * padding;
		int innerHeight = hInTab - 2 * padding;
		int countX = innerWidth / topWidth;
		int countY = innerHeight / topWidth;
		g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 0, xInTab + wInTab - topWidth - padding, yInTab - topHeight, 0);
		g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 1, xInTab + wInTab - topWidth - padding, yInTab + hInTab, 0);
		g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 0, xInTab - topHeight, yInTab + hInTab - topWidth - padding, 0);
		g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 2, xInTab + wInTab, yInTab + hInTab - topWidth - padding, 0);
		for (int i = 0; i < countX; i++)
		{
			int xPos = xInTab + padding + i * topWidth;
			g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 0, xPos, yInTab - topHeight, 0);
			g.drawRegion(AvMain.imgTab[2], 0, 0, topWidth, topHeight, 1, xPos, yInTab + hInTab, 0);
		}
		for (int j = 0; j < countY; j++)
		{
			int yPos = yInTab + padding + j * topWidth;
			g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 0, xInTab - topHeight, yPos, 0);
			g.drawRegion(AvMain.imgTab[7], 0, 0, sideWidth, sideHeight, 2, xInTab + wInTab, yPos, 0);
		}
		// Corners are pulled inward by the 2 px padding so they overlap the ends of the edge
		// tiles.
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 0, xInTab - cornerWidth + padding, yInTab - cornerHeight + padding, 0);
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 2, xInTab + wInTab - padding, yInTab - cornerHeight + padding, 0);
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 3, xInTab + wInTab - padding, yInTab + hInTab - padding, 0);
		g.drawRegion(AvMain.imgTab[1], 0, 0, cornerWidth, cornerHeight, 1, xInTab - cornerHeight + padding, yInTab + hInTab - padding, 0);
		// typeLink 0 draws numLink link pieces in a row above the top edge, and 1 draws them in a
		// column left of the left edge, spaced wItemBox apart. Any other value draws none.
		if (typeLink == 0)
		{
			AvMain.paint_LinkTab(g, xInTab + wItemBox / 2 - 1, yInTab - topHeight - linkHeight, wItemBox, typeLink, numLink);
		}
		else if (typeLink == 1)
		{
			AvMain.paint_LinkTab(g, xInTab - topHeight - linkHeight, yInTab + wItemBox / 2 - 1, wItemBox, typeLink, numLink);
		}
	}

	/// <summary>
	/// Draws a tab header strip above yTab with the title clipped inside it. The strip uses count =
	/// wTab / midWidth segments: the first and last use imgTab[8] (the last with transform 2) and
	/// the rest use imgTab[9].
	/// </summary>
	public static void paintTabName(mGraphics g, int xTab, int yTab, int wTab, string name, int color)
	{
		mImage tabImage;
		int midWidth = mImage.getImageWidth(AvMain.imgTab[9].image);
		int midHeight = mImage.getImageHeight(AvMain.imgTab[9].image);
		int endHeight = mImage.getImageHeight(AvMain.imgTab[8].image);
		int endWidth = mImage.getImageWidth(AvMain.imgTab[8].image);
		int touchWidth = mImage.getImageWidth(AvMain.imgTab[10].image);
		int touchHeight = mImage.getImageHeight(AvMain.imgTab[10].image);
		int count = wTab / midWidth;
		int remainder = wTab % midWidth;
		// On touch screens the last two segments are left out, because imgTab[10] is drawn over
		// the right end instead, so the extra filler piece moves one slot left.
		int lastIndex = (!GameCanvas.isTouch) ? (count - 2) : (count - 3);
		int xText = xTab + 5;
		int yText = yTab - endHeight + 6;
		int textHeight = endHeight - 12;
		int textWidth = wTab;
		if (GameCanvas.isTouch)
		{
			// The text area width adds up the visible segment widths less the margins and the
			// leftover remainder; touch mode swaps the right end piece for the imgTab[10] width
			// minus 25.
			textWidth = endWidth - 5 + (count - 3) * midWidth + (touchWidth - 25) + remainder;
		}
		else
		{
			textWidth = 2 * (endWidth - 5) + (count - 2) * midWidth + remainder;
		}
		// This filler middle piece covers the gap the remainder leaves before the right end. For
		// example, wTab 100 and midWidth 16 give count 6 and remainder 4; off touch, lastIndex is
		// 4, so the piece goes at xTab + 4 + 64 = xTab + 68.
		g.drawRegion(AvMain.imgTab[9], 0, 0, midWidth, midHeight, 0, xTab + remainder + lastIndex * midWidth, yTab - midHeight - 1, 0);
		for (int i = 0; i < count; i++)
		{
			tabImage = ((i != 0 && i != count - 1) ? AvMain.imgTab[9] : AvMain.imgTab[8]);
			int trans = (i != count - 1) ? 0 : 2;
			if (GameCanvas.isTouch)
			{
				g.drawRegion(AvMain.imgTab[10], 0, 0, touchWidth, touchHeight, 0, xTab + wTab - touchWidth, yTab - touchHeight - 1, 0);
				if (i == count - 1 || i == count - 2)
				{
					continue;
				}
			}
			int x = xTab + i * mImage.getImageWidth(tabImage.image);
			int y = yTab - mImage.getImageHeight(tabImage.image) - 1;
			// With a remainder, the final segment is moved to end exactly at xTab + wTab instead
			// of at count * width.
			if (remainder > 0 && i == count - 1)
			{
				x = xTab + wTab - mImage.getImageWidth(tabImage.image);
			}
			g.drawRegion(tabImage, 0, 0, mImage.getImageWidth(tabImage.image), mImage.getImageHeight(tabImage.image), trans, x, y, 0);
		}
		mFont font = mFont.tahoma_7b_white;
		// Type 1 is not a case in setTextColor, so this picks from the tahoma_7b fonts.
		font = AvMain.setTextColor(color, 1);
		g.setClip(xText + 1, yText, textWidth - 1, textHeight);
		int align = 2;
		int xDraw = xText + textWidth / 2;
		// A positive value means the title is wider than the text area by that many pixels. The
		// title is then left-aligned and shifted left by cmx_tabname, which update_cmx_TabName
		// advances. Otherwise it is centred with alignment 2 at the middle of the area.
		AvMain.cmx_tabnamemax = font.getWidth(name) - (textWidth - 2);
		if (AvMain.cmx_tabnamemax > 0)
		{
			align = 0;
			xDraw = xText + 1;
		}
		// A null or empty name draws nothing, but the overflow value has already been updated.
		if (name != null && !name.Equals(string.Empty))
		{
			font.drawString(g, name, xDraw - AvMain.cmx_tabname, yText + textHeight / 2 - GameCanvas.hText / 2, align);
		}
		GameCanvas.resetTrans(g);
	}

	/// <summary>
	/// Scroll state machine for an overflowing tab title. Any change in the measured overflow
	/// restarts the scroll.
	/// </summary>
	public static void update_cmx_TabName(int max)
	{
		if (AvMain.cmx_tabnamemax_old != AvMain.cmx_tabnamemax)
		{
			AvMain.cmx_tabnamemax_old = AvMain.cmx_tabnamemax;
			AvMain.reset_cmx_tabname();
		}
		// With overflow: once the offset reaches the maximum, it holds for 50 calls and then
		// resets. Before that, the offset grows by 1 px per call only after the delay set by
		// reset_cmx_tabname has passed.
		if (max > 0)
		{
			if (AvMain.cmx_tabname >= AvMain.cmx_tabnamemax)
			{
				AvMain.count_cmx_tabname++;
				if (AvMain.count_cmx_tabname > 50)
				{
					AvMain.reset_cmx_tabname();
				}
			}
			else if (AvMain.time_cmx_tabname - GameCanvas.timeNow < 0L)
			{
				AvMain.cmx_tabname += 1;
			}
		}
	}

	/// <summary>
	/// Puts the title back at its start and waits 1500 GameCanvas.timeNow units before scrolling
	/// again.
	/// </summary>
	public static void reset_cmx_tabname()
	{
		AvMain.cmx_tabname = 0;
		AvMain.count_cmx_tabname = 0;
		AvMain.time_cmx_tabname = GameCanvas.timeNow + 1500L;
	}

	/// <summary>
	/// Type 0 lays the pieces out horizontally with imgTab[17], stepping wcur along x. Any other
	/// type lays them out vertically with imgTab[3], stepping along y.
	/// </summary>
	public static void paint_LinkTab(mGraphics g, int x, int y, int wcur, int type, int num)
	{
		g.setColor(AvMain.color_black);
		for (int i = 0; i < num; i++)
		{
			int xPos = (type != 0) ? x : (x + i * wcur);
			int yPos = (type != 0) ? (y + i * wcur) : y;
			int direction = (type != 0) ? 0 : 4;
			mImage tabImage = AvMain.imgTab[3];
			if (direction == 4)
			{
				tabImage = AvMain.imgTab[17];
			}
			g.drawRegion(tabImage, 0, 0, mImage.getImageWidth(tabImage.image), mImage.getImageHeight(tabImage.image), 0, xPos, yPos, 0);
		}
	}

	/// <summary>
	/// Forwards to paintbutton_vuong with the colour index moved to the second argument.
	/// </summary>
	public static void paintbutton(mGraphics g, int xDia, int yDia, int wDia, int hDia, int Indexcolor)
	{
		AvMain.paintbutton_vuong(g, Indexcolor, xDia, yDia, wDia, hDia);
	}

	/// <summary>
	/// Indexcolor 0 selects the frabtn_vuong0 and frabtn_vuong_1_0 frames; any other value selects
	/// the ..._1 set. Width and height are raised to at least two corner widths.
	/// </summary>
	public static void paintbutton_vuong(mGraphics g, int Indexcolor, int xBut, int yBut, int wBut, int hBut)
	{
		FrameImage corner = (Indexcolor != 0) ? AvMain.frabtn_vuong1 : AvMain.frabtn_vuong0;
		FrameImage edge = (Indexcolor != 0) ? AvMain.frabtn_vuong_1_1 : AvMain.frabtn_vuong_1_0;
		if (wBut < corner.frameWidth * 2)
		{
			wBut = corner.frameWidth * 2;
		}
		if (hBut < corner.frameWidth * 2)
		{
			hBut = corner.frameWidth * 2;
		}
		int innerWidth = wBut - corner.frameWidth * 2;
		int innerHeight = hBut - corner.frameHeight * 2;
		int border = 2;
		// When neither side has room for an edge, the four corner frames (0 to 3, clockwise from
		// top-left) simply meet.
		if (innerWidth <= 0 && innerHeight <= 0)
		{
			corner.drawFrame(0, xBut, yBut, 0, g);
			corner.drawFrame(1, xBut + corner.frameWidth, yBut, 0, g);
			corner.drawFrame(2, xBut + corner.frameWidth, yBut + corner.frameHeight, 0, g);
			corner.drawFrame(3, xBut, yBut + corner.frameHeight, 0, g);
		}
		else
		{
			// Edge tile counts round up, and the last tile is pinned against the far corner. When
			// innerWidth is 0 or less, countX is 0 or less and no top or bottom tiles are drawn.
			int countX = innerWidth / edge.frameWidth;
			if (innerWidth % edge.frameWidth > 0)
			{
				countX++;
			}
			for (int i = 0; i < countX; i++)
			{
				if (i < countX - 1)
				{
					edge.drawFrame(0, xBut + corner.frameWidth + i * edge.frameWidth, yBut, 0, g);
					edge.drawFrame(3, xBut + corner.frameWidth + i * edge.frameWidth, yBut + hBut - edge.frameHeight, 0, g);
				}
				else
				{
					edge.drawFrame(0, xBut + wBut - corner.frameWidth - edge.frameWidth, yBut, 0, g);
					edge.drawFrame(3, xBut + wBut - corner.frameWidth - edge.frameWidth, yBut + hBut - edge.frameHeight, 0, g);
				}
			}
			// Side tiles are drawn only when there is vertical room, using edge frames 1 (left)
			// and 2 (right).
			if (innerHeight > 0)
			{
				int countY = innerHeight / edge.frameHeight;
				if (innerHeight % edge.frameHeight > 0)
				{
					countY++;
				}
				for (int j = 0; j < countY; j++)
				{
					if (j < countY - 1)
					{
						edge.drawFrame(1, xBut, yBut + corner.frameHeight + j * edge.frameHeight, 0, g);
						edge.drawFrame(2, xBut + wBut - edge.frameWidth, yBut + corner.frameHeight + j * edge.frameHeight, 0, g);
					}
					else
					{
						edge.drawFrame(1, xBut, yBut + hBut - corner.frameHeight - edge.frameHeight, 0, g);
						edge.drawFrame(2, xBut + wBut - corner.frameWidth, yBut + hBut - corner.frameHeight - edge.frameHeight, 0, g);
					}
				}
			}
			// The fill goes after the edges and before the corners, inset by 2 px, so it covers
			// the inner part of the edges while the corners stay on top.
			g.setColor(AvMain.color_orange_dark_bg);
			g.fillRect(xBut + border, yBut + border, wBut - border * 2, hBut - border * 2);
			corner.drawFrame(0, xBut, yBut, 0, g);
			corner.drawFrame(1, xBut + wBut - corner.frameWidth, yBut, 0, g);
			corner.drawFrame(2, xBut + wBut - corner.frameWidth, yBut + hBut - corner.frameHeight, 0, g);
			corner.drawFrame(3, xBut, yBut + hBut - corner.frameHeight, 0, g);
		}
	}

	public static void fill(int x, int y, int w, int h, int color, mGraphics g)
	{
		g.setColor(color);
		g.fillRect(x, y, w, h);
	}

	/// <summary>
	/// Draws a text-field box with fraTextField for the corners and fraTextField1 for the edges.
	/// The edges are tiled using fraTextField's frame size as the step.
	/// </summary>
	public static void paintRectText(mGraphics g, int xText, int yText, int wText, int hText, bool isFocus)
	{
		int frameWidth = AvMain.fraTextField.frameWidth;
		int frameHeight = AvMain.fraTextField.frameHeight;
		int innerWidth = wText - 2 * frameWidth;
		int innerHeight = hText - 2 * frameHeight;
		g.setColor(AvMain.color_brown_dark);
		// The fill is inset by one corner width horizontally and 2 px vertically, then framed.
		g.fillRect(xText + frameWidth, yText + 2, wText - 2 * frameWidth, hText - 4);
		// Counts round up, and the last edge tile is pinned to xText + innerWidth (or yText +
		// innerHeight) so it ends where the corner begins.
		int countX = innerWidth / frameWidth;
		if (innerWidth % frameWidth > 0)
		{
			countX++;
		}
		for (int i = 0; i < countX; i++)
		{
			if (i < countX - 1)
			{
				AvMain.fraTextField1.drawFrame(0, xText + frameWidth + i * frameWidth, yText, 0, g);
				AvMain.fraTextField1.drawFrame(3, xText + frameWidth + i * frameWidth, yText + hText - frameHeight, 0, g);
			}
			else
			{
				AvMain.fraTextField1.drawFrame(0, xText + innerWidth, yText, 0, g);
				AvMain.fraTextField1.drawFrame(3, xText + innerWidth, yText + hText - frameHeight, 0, g);
			}
		}
		int countY = innerHeight / frameHeight;
		if (innerHeight % frameHeight > 0)
		{
			countY++;
		}
		for (int j = 0; j < countY; j++)
		{
			if (j < countY - 1)
			{
				AvMain.fraTextField1.drawFrame(1, xText, yText + frameHeight + j * frameHeight, 0, g);
				AvMain.fraTextField1.drawFrame(2, xText + wText - frameWidth, yText + frameHeight + j * frameHeight, 0, g);
			}
			else
			{
				AvMain.fraTextField1.drawFrame(1, xText, yText + innerHeight, 0, g);
				AvMain.fraTextField1.drawFrame(2, xText + wText - frameWidth, yText + innerHeight, 0, g);
			}
		}
		// Corner frames 0 to 3 run clockwise from top-left and are drawn last over the edge ends.
		AvMain.fraTextField.drawFrame(0, xText, yText, 0, g);
		AvMain.fraTextField.drawFrame(1, xText + wText - frameWidth, yText, 0, g);
		AvMain.fraTextField.drawFrame(2, xText + wText - frameWidth, yText + hText - frameHeight, 0, g);
		AvMain.fraTextField.drawFrame(3, xText, yText + hText - frameHeight, 0, g);
	}

	/// <summary>
	/// Only one branch runs per call, in the order fire, key 12, key 13.
	/// </summary>
	public virtual void updatekey()
	{
		// Pending sell-item requests take the fire key before the centre command. Off touch, the
		// command also needs key 5 held; on touch, fire alone is enough.
		if (GameCanvas.keyFire())
		{
			if (GameCanvas.requestPopup.vecRequest_sellItem.size() > 0)
			{
				GameCanvas.requestPopup.updatekeyVec(GameCanvas.requestPopup.vecRequest_sellItem);
			}
			else if (this.center != null)
			{
				bool shouldPerform = false;
				if (!GameCanvas.isTouch)
				{
					if (GameCanvas.keyMyHold[5])
					{
						shouldPerform = true;
					}
				}
				else
				{
					shouldPerform = true;
				}
				if (shouldPerform)
				{
					// The key's pressed and held state is cleared before perform runs, so the same
					// press is consumed.
					GameCanvas.clearKeyPressed(5);
					GameCanvas.clearKeyHold(5);
					this.center.perform();
				}
			}
		}
		else if (GameCanvas.keyMyHold[12])
		{
			if (this.left != null)
			{
				GameCanvas.clearKeyPressed(12);
				GameCanvas.clearKeyHold(12);
				this.left.perform();
			}
		}
		else if (GameCanvas.keyMyHold[13])
		{
			if (GameCanvas.requestPopup.vecRequest_mics.size() > 0)
			{
				GameCanvas.requestPopup.updatekeyVec(GameCanvas.requestPopup.vecRequest_mics);
			}
			else if (this.right != null)
			{
				GameCanvas.clearKeyPressed(13);
				GameCanvas.clearKeyHold(13);
				this.right.perform();
			}
		}
	}

	public void updatekeyPC()
	{
		// Key 41, or on touch screens also key 13, runs backCMD; only key 41's state is cleared.
		if (!GameCanvas.UseKey(41) && (!GameCanvas.isTouch || !GameCanvas.UseKey(13)))
		{
			return;
		}
		if (this.backCMD != null)
		{
			GameCanvas.clearKeyPressed(41);
			GameCanvas.clearKeyHold(41);
			this.backCMD.perform();
		}
	}

	public virtual void updatekeyPCForTField()
	{
	}

	/// <summary>
	/// Touch only. Each command first updates its focus for its slot. If isPosCmd is true, the
	/// command handles the pointer itself; otherwise a select inside the slot rectangle performs
	/// it. All three commands are checked on every call.
	/// </summary>
	public virtual void updatePointer()
	{
		if (!GameCanvas.isTouch)
		{
			return;
		}
		if (this.left != null)
		{
			this.left.updateFocusCmd(AvMain.x_cmdLeft, AvMain.y_cmdLeft, this.left.wBtn, this.left.hBtn);
			if (this.left.isPosCmd())
			{
				this.left.updatePointer();
			}
			else if (GameCanvas.isPointSelect(AvMain.x_cmdLeft, AvMain.y_cmdLeft, this.left.wBtn, this.left.hBtn, 0))
			{
				this.left.perform();
			}
		}
		if (this.right != null)
		{
			this.right.updateFocusCmd(AvMain.x_cmdRight, AvMain.y_cmdRight, this.right.wBtn, this.right.hBtn);
			if (this.right.isPosCmd())
			{
				this.right.updatePointer();
			}
			else if (GameCanvas.isPointSelect(AvMain.x_cmdRight, AvMain.y_cmdRight, this.right.wBtn, this.right.hBtn, 0))
			{
				this.right.perform();
			}
		}
		if (this.center != null)
		{
			this.center.updateFocusCmd(AvMain.x_cmdCenter, AvMain.y_cmdCenter, this.center.wBtn, this.center.hBtn);
			if (this.center.isPosCmd())
			{
				this.center.updatePointer();
			}
			else if (GameCanvas.isPointSelect(AvMain.x_cmdCenter, AvMain.y_cmdCenter, this.center.wBtn, this.center.hBtn, 0))
			{
				this.center.perform();
			}
		}
	}

	/// <summary>
	/// The y value is taken as the vertical centre: half the font height is subtracted, and a black
	/// copy offset by (1, 1) sits under the white text.
	/// </summary>
	public static void Font3dWhite(mGraphics g, string str, int x, int y, int ar)
	{
		mFont.tahoma_7b_black.drawString(g, str, x + 1, y + 1 - mFont.tahoma_7b_black.getHeight() / 2, ar);
		mFont.tahoma_7b_white.drawString(g, str, x, y - mFont.tahoma_7b_white.getHeight() / 2, ar);
	}

	/// <summary>
	/// Same shadowing as Font3dWhite, with the top layer in the pixel font of the given colour id
	/// (type 0).
	/// </summary>
	public static void Font3dColor(mGraphics g, string str, int x, int y, int ar, sbyte color)
	{
		mFont.tahoma_7b_black.drawString(g, str, x + 1, y + 1 - mFont.tahoma_7b_black.getHeight() / 2, ar);
		AvMain.setTextColor(color, 0).drawString(g, str, x, y - AvMain.setTextColor(color, 0).getHeight() / 2, ar);
	}

	/// <summary>
	/// Both layers use pixel fonts, color as the shadow and color2 on top, without vertical
	/// centring.
	/// </summary>
	public static void Font3dColorAndColor(mGraphics g, string str, int x, int y, int ar, sbyte color, sbyte color2)
	{
		AvMain.setTextColor(color, 0).drawString(g, str, x + 1, y + 1, ar);
		AvMain.setTextColor(color2, 0).drawString(g, str, x, y, ar);
	}

	/// <summary>
	/// Colour 5 gets only a drop shadow. Every other colour gets a black copy in all eight
	/// directions, forming a 1 px outline, and the top text uses the tahoma_7b font of that colour.
	/// </summary>
	public static void FontBorderColor(mGraphics g, string str, int x, int y, int ar, int color)
	{
		if (color == 5)
		{
			mFont.tahoma_7b_black.drawString(g, str, x + 1, y + 1, ar);
		}
		else
		{
			mFont.tahoma_7b_black.drawString(g, str, x - 1, y - 1, ar);
			mFont.tahoma_7b_black.drawString(g, str, x - 1, y + 1, ar);
			mFont.tahoma_7b_black.drawString(g, str, x + 1, y - 1, ar);
			mFont.tahoma_7b_black.drawString(g, str, x + 1, y + 1, ar);
			mFont.tahoma_7b_black.drawString(g, str, x - 1, y, ar);
			mFont.tahoma_7b_black.drawString(g, str, x + 1, y, ar);
			mFont.tahoma_7b_black.drawString(g, str, x, y - 1, ar);
			mFont.tahoma_7b_black.drawString(g, str, x, y + 1, ar);
		}
		AvMain.setTextColor(color, 1).drawString(g, str, x, y, ar);
	}

	/// <summary>
	/// Maps a clan id to a COLOR_ index: -1 gives red (6), 0 orange (3), 1 purple (2), 2 green (1),
	/// and anything else white (0).
	/// </summary>
	public static int getColor_ChatClan(int id)
	{
		switch (id)
		{
		case -1:
			return 6;
		case 0:
			return 3;
		case 1:
			return 2;
		case 2:
			return 1;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Ids 1, 2, 3 and 5 have their own background; 4 and every other id fall back to grey.
	/// </summary>
	public static int getColor_ItemBg(int id)
	{
		switch (id)
		{
		case 1:
			return AvMain.color_green_dark;
		case 2:
			return AvMain.color_item_purple;
		case 3:
			return AvMain.color_item_orange;
		case 5:
			return AvMain.color_item_yellow;
		default:
			return AvMain.color_gray_bg;
		}
	}

	/// <summary>
	/// Levels map in pairs to COLOR_ indices; e.g. level 7 gives 2 (COLOR_PURPLE), levels 8 to 10
	/// give 3, and anything above 10 or below 0 gives 6.
	/// </summary>
	public static sbyte getColor_Item_Upgrade(short lv)
	{
		switch (lv)
		{
		case 0:
		case 1:
			return 0;
		case 2:
		case 3:
			return 4;
		case 4:
		case 5:
			return 5;
		case 6:
		case 7:
			return 2;
		case 8:
		case 9:
		case 10:
			return 3;
		default:
			return 6;
		}
	}

	/// <summary>
	/// Turns a COLOR_ index into the RGB constant passed to setColor; unknown ids give the same
	/// purple as id 2.
	/// </summary>
	public static int getColor(int id)
	{
		switch (id)
		{
		case 0:
			return AvMain.color_white;
		case 1:
			return AvMain.color_green_light;
		case 2:
			return AvMain.color_purple_violet;
		case 3:
			return AvMain.color_orange;
		case 4:
			return AvMain.color_blue;
		case 5:
			return AvMain.color_yellow_lemon;
		case 6:
			return AvMain.color_red;
		case 7:
			return AvMain.color_black;
		case 8:
			return AvMain.color_brown;
		default:
			return AvMain.color_purple_violet;
		}
	}

	/// <summary>
	/// type 0 selects pixel fonts, 2 tahoma_small and 3 the small fonts. Any other type, including
	/// 1, falls through to tahoma_7b. Unknown ids give the white font of the chosen family, and the
	/// small family has no purple, black or brown, so ids 2, 7 and 8 also give small_white.
	/// </summary>
	public static mFont setTextColor(int id, int type)
	{
		switch (type)
		{
		case 0:
			switch (id)
			{
			case 0:
				return mFont.pixel_white;
			case 1:
				return mFont.pixel_green;
			case 2:
				return mFont.pixel_purple;
			case 3:
				return mFont.pixel_orange;
			case 4:
				return mFont.pixel_blue;
			case 5:
				return mFont.pixel_yellow;
			case 6:
				return mFont.pixel_red;
			case 7:
				return mFont.pixel_black;
			case 8:
				return mFont.pixel_brown;
			default:
				return mFont.pixel_white;
			}
		case 2:
			switch (id)
			{
			case 0:
				return mFont.tahoma_small_white;
			case 1:
				return mFont.tahoma_small_green;
			case 2:
				return mFont.tahoma_small_purple;
			case 3:
				return mFont.tahoma_small_orange;
			case 4:
				return mFont.tahoma_small_blue;
			case 5:
				return mFont.tahoma_small_yellow;
			case 6:
				return mFont.tahoma_small_red;
			case 7:
				return mFont.tahoma_small_black;
			case 8:
				return mFont.tahoma_small_brown;
			default:
				return mFont.tahoma_small_white;
			}
		case 3:
			switch (id)
			{
			case 0:
				return mFont.small_white;
			case 1:
				return mFont.small_green;
			case 2:
				return mFont.small_white;
			case 3:
				return mFont.small_orange;
			case 4:
				return mFont.small_blue;
			case 5:
				return mFont.small_yellow;
			case 6:
				return mFont.small_red;
			case 7:
				return mFont.small_white;
			case 8:
				return mFont.small_white;
			default:
				return mFont.small_white;
			}
		default:
			break;
		}
		switch (id)
		{
		case 0:
			return mFont.tahoma_7b_white;
		case 1:
			return mFont.tahoma_7b_green;
		case 2:
			return mFont.tahoma_7b_purple;
		case 3:
			return mFont.tahoma_7b_orange;
		case 4:
			return mFont.tahoma_7b_blue;
		case 5:
			return mFont.tahoma_7b_yellow;
		case 6:
			return mFont.tahoma_7b_red;
		case 7:
			return mFont.tahoma_7b_black;
		case 8:
			return mFont.tahoma_7b_brown;
		default:
			return mFont.tahoma_7b_white;
		}
	}

	/// <summary>
	/// Keeps a selection index within 0 to max: isreset wraps around, otherwise it clamps. With max
	/// 4, -1 wraps to 4 or clamps to 0, and 5 wraps to 0 or clamps to 4.
	/// </summary>
	public static int resetSelect(int select, int max, bool isreset)
	{
		if (select < 0)
		{
			if (isreset)
			{
				select = max;
			}
			else
			{
				select = 0;
			}
		}
		else if (select > max)
		{
			if (isreset)
			{
				select = 0;
			}
			else
			{
				select = max;
			}
		}
		return select;
	}

	/// <summary>
	/// The first call only creates the frame image and draws nothing; later calls draw.
	/// </summary>
	public void paintWarning(mGraphics g, int x, int y, int w)
	{
		if (this.fraWarning == null)
		{
			this.fraWarning = new FrameImage(195);
			return;
		}
		// The tile count rounds up, and the strip is centred on x. Every tile shows the same
		// animation frame, advancing every 3 ticks.
		int count = w / this.fraWarning.frameWidth;
		if (w % this.fraWarning.frameWidth != 0)
		{
			count++;
		}
		for (int i = 0; i < count; i++)
		{
			int idx = GameCanvas.gameTick / 3 % this.fraWarning.nFrame;
			int x2 = x - w / 2 + i * this.fraWarning.frameWidth;
			int y2 = y - this.fraWarning.frameHeight / 3;
			// The last tile is pinned so it ends at x - w / 2 + w; with a partial width it
			// overlaps the tile before it.
			if (i == count - 1)
			{
				x2 = x - w / 2 + w - this.fraWarning.frameWidth;
			}
			this.fraWarning.drawFrame(idx, x2, y2, 0, g);
		}
	}

	/// <summary>
	/// Draws an animated icon followed by text after a w2w gap. align 1 makes the pair end at x, 2
	/// centres it on x, and any other value starts it at x.
	/// </summary>
	public static void paintIconString(mGraphics g, string str, mFont f, FrameImage fra, int nframe, int beginframe, int x, int y, int align, int w2w, mFont fBorder)
	{
		try
		{
			if (fra == null)
			{
				return;
			}
			int xIcon = x;
			if (align == 1)
			{
				xIcon = x - (fra.frameWidth + f.getWidth(str) + w2w);
			}
			else if (align == 2)
			{
				xIcon = x - (fra.frameWidth + f.getWidth(str) + w2w) / 2;
			}
			int xText = xIcon + fra.frameWidth + w2w;
			// The icon cycles through nframe frames starting at beginframe, one step every 3
			// ticks. Any exception, for example from an nframe of 0, is caught and logged, and
			// nothing more is drawn.
			int idx = beginframe + GameCanvas.gameTick / 3 % nframe;
			fra.drawFrame(idx, xIcon, y, 0, mGraphics.LEFT | mGraphics.TOP, g);
			// The text is centred vertically against the icon height, plus 1 px.
			int yText = y + (fra.frameHeight - f.getHeight()) / 2 + 1;
			if (fBorder != null)
			{
				f.drawString_border(g, str, xText, yText, 0, fBorder);
			}
			else
			{
				f.drawString(g, str, xText, yText, 0);
			}
		}
		catch (Exception)
		{
			mSystem.printlnErr("Err paintIconstring Avmain");
		}
	}

	/// <summary>
	/// Ranks 1 to 3 map to frames 0 to 2; every other rank uses frame 3.
	/// </summary>
	public static int getRankImg(int rank)
	{
		int result = 3;
		if (rank > 0 && rank < 4)
		{
			result = rank - 1;
		}
		return result;
	}

	/// <summary>
	/// The diamond rank uses its own image, loaded lazily; the call that loads it draws nothing.
	/// </summary>
	public static void paintIconRank(mGraphics g, int rank, int x, int y)
	{
		if (rank != Player.RANK_DIAMOND)
		{
			AvMain.fraRank.drawFrame(AvMain.getRankImg(rank), x, y, 0, g);
		}
		else if (AvMain.imgRank2 != null && AvMain.imgRank2.image != null)
		{
			g.drawImage(AvMain.imgRank2, x, y, 0);
		}
		else
		{
			AvMain.imgRank2 = mImage.createImage("/interface/i_rank_2.png");
		}
	}

	/// <summary>
	/// Rank 1 gives red, 2 purple and 3 yellow; any other rank gives grey.
	/// </summary>
	public static int getColor_Rank(int rank)
	{
		if (rank == 1)
		{
			return AvMain.color_item_red;
		}
		if (rank == 2)
		{
			return AvMain.color_item_purple;
		}
		if (rank != 3)
		{
			return AvMain.color_gray_bg;
		}
		return AvMain.color_item_yellow;
	}

	/// <summary>
	/// stt_online (0) shows frame 2 and any other type frame 0. fraDOT is loaded on first use with
	/// three frames, and that call draws nothing.
	/// </summary>
	public static void paintOnlineStatus(mGraphics g, sbyte type, int x, int y)
	{
		int idx = 0;
		if (type == 0)
		{
			idx = 2;
		}
		if (AvMain.fraDOT != null && AvMain.fraDOT.imgFrame != null)
		{
			AvMain.fraDOT.drawFrame(idx, x, y, 0, 3, g);
		}
		else
		{
			AvMain.fraDOT = AvMain.getFraImage("/misc/", "m_dot", 3);
		}
	}

	public static mImage getImage(string path, string nameImg)
	{
		mImage image = null;
		if (image == null)
		{
			image = ObjectData.getImagePath(8, path, nameImg, ObjectData.hashImagePath).img;
		}
		return image;
	}

	/// <summary>
	/// Splits a loaded image into nFrame frames stacked vertically, each image height / nFrame
	/// tall; e.g. a 30 px image with 3 frames gives 10 px frames. Returns null when no image comes
	/// back.
	/// </summary>
	public static FrameImage getFraImage(string path, string nameImg, int nFrame)
	{
		FrameImage result = null;
		mImage image = null;
		if (image == null)
		{
			image = ObjectData.getImagePath(8, path, nameImg, ObjectData.hashImagePath).img;
		}
		if (image != null)
		{
			result = new FrameImage(image, image.getWidth(), image.getHeight() / nFrame);
		}
		return result;
	}

	/// <summary>
	/// Width and height are rounded down to whole tiles before tiling imgDelay4; e.g. 4 px tiles
	/// and w = 10 give w = 8 and two columns.
	/// </summary>
	public static void paintImgDeley(mGraphics g, int x, int y, int w, int h)
	{
		if (w % AvMain.imgDelay4.getWidth() != 0)
		{
			w = w / AvMain.imgDelay4.getWidth() * AvMain.imgDelay4.getWidth();
		}
		if (h % AvMain.imgDelay4.getHeight() != 0)
		{
			h = h / AvMain.imgDelay4.getHeight() * AvMain.imgDelay4.getHeight();
		}
		for (int i = 0; i < w / AvMain.imgDelay4.getWidth(); i++)
		{
			for (int j = 0; j < h / AvMain.imgDelay4.getHeight(); j++)
			{
				int x2 = x + i * AvMain.imgDelay4.getWidth();
				int y2 = y + j * AvMain.imgDelay4.getHeight();
				g.drawImage(AvMain.imgDelay4, x2, y2, 0);
			}
		}
	}

	/// <summary>
	/// The arrow bobs up 1 px on every sixth tick and is skipped while its frame image is missing.
	/// </summary>
	public static void paintArrow(mGraphics g, int x, int y, int dir)
	{
		int offset = 0;
		if (GameCanvas.gameTick % 6 == 0)
		{
			offset = -1;
		}
		if (PaintInfoGameScreen.imgBtn_focus_icon[2] != null)
		{
			PaintInfoGameScreen.imgBtn_focus_icon[2].drawFrame(0, x, y + offset, dir, g);
		}
	}

	/// <summary>
	/// Draws a white chat bubble with its border outside the given rectangle. mPopup[2] supplies
	/// the edges in four parts (top, left, right, bottom), mPopup[0] the corners and mPopup[1] a
	/// tail below the middle. Any exception is swallowed, leaving a partly drawn bubble.
	/// </summary>
	public static void paintChatPopup(mGraphics g, int x, int y, int w, int h)
	{
		try
		{
			int blink = 0;
			if (GameCanvas.gameTick % 6 < 3)
			{
				blink = 1;
			}
			int top = y;
			int leftX = x;
			g.setColor(AvMain.color_white);
			g.fillRect(leftX, top, w, h);
			int partCount = 4;
			int width = PopupChat.mPopup[0].getWidth();
			int partHeight = PopupChat.mPopup[0].getHeight() / partCount;
			// Counts round up, and the last tile is pinned to the rectangle's far edge so edges
			// never extend past the corners.
			int countX = w / width;
			if (w % width > 0)
			{
				countX++;
			}
			for (int i = 0; i < countX; i++)
			{
				if (i < countX - 1)
				{
					g.drawRegion(PopupChat.mPopup[2], 0, 0, width, partHeight, 0, leftX + i * width, top - partHeight, 0);
					g.drawRegion(PopupChat.mPopup[2], 0, 3 * partHeight, width, partHeight, 0, leftX + i * width, top + h, 0);
				}
				else
				{
					g.drawRegion(PopupChat.mPopup[2], 0, 0, width, partHeight, 0, leftX + w - width, top - partHeight, 0);
					g.drawRegion(PopupChat.mPopup[2], 0, 3 * partHeight, width, partHeight, 0, leftX + w - width, top + h, 0);
				}
			}
			int countY = h / partHeight;
			if (h % partHeight > 0)
			{
				countY++;
			}
			for (int j = 0; j < countY; j++)
			{
				if (j < countY - 1)
				{
					g.drawRegion(PopupChat.mPopup[2], 0, partHeight, width, partHeight, 0, leftX - partHeight, top + j * partHeight, 0);
					g.drawRegion(PopupChat.mPopup[2], 0, 2 * partHeight, width, partHeight, 0, leftX + w, top + j * partHeight, 0);
				}
				else
				{
					g.drawRegion(PopupChat.mPopup[2], 0, partHeight, width, partHeight, 0, leftX - partHeight, top + h - partHeight, 0);
					g.drawRegion(PopupChat.mPopup[2], 0, 2 * partHeight, width, partHeight, 0, leftX + w, top + h - partHeight, 0);
				}
			}
			g.drawRegion(PopupChat.mPopup[0], 0, 0, width, partHeight, 0, leftX - width, top - partHeight, 0);
			g.drawRegion(PopupChat.mPopup[0], 0, partHeight, width, partHeight, 0, leftX + w, top - partHeight, 0);
			g.drawRegion(PopupChat.mPopup[0], 0, 3 * partHeight, width, partHeight, 0, leftX - width, top + h, 0);
			g.drawRegion(PopupChat.mPopup[0], 0, 2 * partHeight, width, partHeight, 0, leftX + w, top + h, 0);
			g.drawImage(PopupChat.mPopup[1], leftX + w / 2 - width, top + h + 2, 0);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Colour ids accepted by getColor, setTextColor and the Font3d helpers.
	/// </summary>
	public const sbyte COLOR_WHITE = 0;

	public const sbyte COLOR_GREEN = 1;

	public const sbyte COLOR_PURPLE = 2;

	public const sbyte COLOR_ORANGE = 3;

	public const sbyte COLOR_BLUE = 4;

	public const sbyte COLOR_YELLOW = 5;

	public const sbyte COLOR_RED = 6;

	public const sbyte COLOR_BLACK = 7;

	public const sbyte COLOR_BROWN = 8;

	/// <summary>
	/// Colour values passed to mGraphics.setColor.
	/// </summary>
	public const int color_black = 1313820;

	public const int color_black_light = 4079166;

	public const int color_white = 15921908;

	public const int color_gray_dark_bg = 4275009;

	public const int color_gray_bg = 5130830;

	public const int color_gray_light_bg = 7829111;

	public const int color_red_dark_bg = 4465716;

	public const int color_red = 15091518;

	public const int color_yellow_dark = 15384579;

	public const int color_yellow_lemon = 14341214;

	public const int color_brown = 11495461;

	public const int color_brown_yellow = 15972174;

	public const int color_brown_light = 9852470;

	public const int color_brown_dark = 8735792;

	public const int color_purple_dark = 5713474;

	public const int color_purple_violet = 9778892;

	public const int color_blue = 3823584;

	public const int color_orange = 15230487;

	public const int color_orange_dark_bg = 13794604;

	public const int color_green_dark = 2786816;

	public const int color_green_light = 8447550;

	public const int color_gold = 15650048;

	public const int color_yellow = 12160849;

	public const int color_yellow_bg_select = 13021061;

	public const int color_brown_light_bg_select = 8476992;

	public const int color_brown_bg_select = 5848367;

	public const int color_brown_dark_bg_select = 3417627;

	public const int color_coffee_light_bg_select = 15376979;

	public const int color_coffee_bg_select = 13468218;

	public const int color_coffee_dark_bg_select = 6833182;

	public const int color_item_white = 15987701;

	public const int color_item_green = 6021888;

	public const int color_item_purple = 10179731;

	public const int color_item_orange = 12878399;

	public const int color_item_blue = 4752079;

	public const int color_item_yellow = 10986311;

	public const int color_item_red = 14239302;

	public const int color_item_black = 2039326;

	public const int color_font_item_white = 15987701;

	public const int color_font_item_green = 6021888;

	public const int color_font_item_purple = 11895551;

	public const int color_font_item_orange = 15241529;

	public const int color_font_item_blue = 6005247;

	public const int color_font_item_yellow = 14933047;

	public const int color_font_item_red = 16735067;

	public const int color_font_item_black = 2697256;

	public const int color_font_item_brown = 4857612;

	public const int color_hp_mon_0 = 377858;

	public const int color_hp_mon_1 = 4774984;

	public const int color_hp_mon_2 = 6478434;

	public const int color_hp_mon_3 = 9101706;

	public const int color_hp_mon_4 = 12184505;

	public const int color_hp_mon_5 = 16711422;

	public static int[] color = new int[]
	{
		1313820,
		15921908
	};

	public static int[] sizeUpgradeEff = new int[]
	{
		2,
		1,
		1
	};

	/// <summary>
	/// Seven rows of six colour values each.
	/// </summary>
	public static int[][] colorUpgradeEffect = new int[][]
	{
		new int[]
		{
			16777215,
			15000805,
			13487823,
			11711155,
			9671828,
			7895160
		},
		new int[]
		{
			61952,
			58624,
			52224,
			45824,
			39168,
			32768
		},
		new int[]
		{
			13500671,
			12058853,
			10682572,
			9371827,
			7995545,
			6684800
		},
		new int[]
		{
			16744192,
			15037184,
			13395456,
			11753728,
			10046464,
			8404992
		},
		new int[]
		{
			37119,
			33509,
			28108,
			24499,
			21145,
			17536
		},
		new int[]
		{
			16776192,
			15063040,
			12635136,
			11776256,
			10063872,
			8290304
		},
		new int[]
		{
			25,
			15007767,
			13369364,
			11730962,
			10027023,
			8388621
		}
	};

	public static mImage[] imghitScr = new mImage[3];

	/// <summary>
	/// This file reads slots 1, 2, 3, 7, 8, 9, 10, 12, 14, 15, 17, 19 and 20, so those must be
	/// loaded before the tab, panel and link helpers run.
	/// </summary>
	public static mImage[] imgTab = new mImage[22];

	/// <summary>
	/// A null command has no button: it is neither painted nor given input.
	/// </summary>
	public iCommand left;

	public iCommand right;

	public iCommand center;

	/// <summary>
	/// Run only by updatekeyPC.
	/// </summary>
	public iCommand backCMD;

	public static int wimg;

	public static mImage imgSelected_hand;

	public static mImage imgHpBar_0;

	public static mImage imgHpBar_1;

	public static mImage imgHpBar_2;

	public static mImage imgFocus;

	public static mImage imgFocus_rec;

	public static mImage imgDelay;

	public static mImage imgItem_bound;

	public static mImage imgBoard;

	public static mImage imgBg_corner;

	public static mImage imgMain_Corner;

	public static mImage imgVS;

	public static mImage imgDelay4;

	public static mImage imgRank2;

	public static mImage imgTicket;

	public static mImage imgMax;

	public static FrameImage fraPk;

	public static FrameImage fraFogetPass;

	public static FrameImage fraTextField;

	public static FrameImage fraTextField1;

	public static FrameImage imgLoadImage;

	public static FrameImage frabtn_vuong0;

	public static FrameImage frabtn_vuong1;

	public static FrameImage fra_Money;

	public static FrameImage fraQuest;

	public static FrameImage fraDelay;

	public static FrameImage fraDelay2;

	public static FrameImage fraStarIcon;

	public static FrameImage fraHPboss;

	public static FrameImage fraHPboss_1;

	public static FrameImage fraHPMon;

	public static FrameImage fraIconNpc;

	public static FrameImage fraPlusSkillPoint;

	public static FrameImage fraResist;

	public static FrameImage fraAura;

	public static FrameImage fraSmallArrow;

	public static FrameImage fraRank;

	public static FrameImage fraCorner;

	public static FrameImage fra_PVE_Bar_0;

	public static FrameImage fra_PVE_Bar_1;

	public static FrameImage fraDOT;

	public static FrameImage fraNoti;

	public static FrameImage fraBg_info;

	public static FrameImage fraSkull;

	public static FrameImage fraIconHoatDong;

	public static FrameImage frabtn_vuong_1_0;

	public static FrameImage frabtn_vuong_1_1;

	public const int SELECTED_COLOR = 6846863;

	/// <summary>
	/// Written by the constructor and shared by paintCmd and updatePointer, so drawn buttons and
	/// touch areas line up.
	/// </summary>
	public static int x_cmdLeft;

	public static int y_cmdLeft;

	public static int x_cmdRight;

	public static int y_cmdRight;

	public static int x_cmdCenter;

	public static int y_cmdCenter;

	/// <summary>
	/// Tab title scroll state: the current offset, the overflow measured by paintTabName, the last
	/// overflow seen, the count of calls spent holding at the end, and the time when scrolling may
	/// start.
	/// </summary>
	public static int cmx_tabname;

	public static int cmx_tabnamemax;

	public static int cmx_tabnamemax_old;

	public static int count_cmx_tabname;

	public static long time_cmx_tabname;

	/// <summary>
	/// Per-instance and created on first use by paintWarning.
	/// </summary>
	private FrameImage fraWarning;

	public const sbyte stt_online = 0;

	public const sbyte stt_off = 1;
}
