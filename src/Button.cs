using System;
using UnityEngine;

/// <summary>
/// Button class - Hotbar button UI component
/// </summary>
public class Button
{
    public int x;                         // X position
    public int y;                         // Y position
    public int w;                         // Width
    public int h;                         // Height
    public sbyte iFrame;                  // Icon frame index

    public static mImage imgBtn;          // Button image
    public static mImage imgBtn_focus;    // Button focus image
    public static mImage imgBtn_cooldown; // Button cooldown image

    public FrameImage icon;               // Button icon image
    public FrameImage icon_focus;         // Button focus icon image

    public bool isSelect;                 // Is selected
    public bool isCooldown;               // Is in cooldown
    public bool isSet_CC_Cooldown;        // Set cooldown by CC
    public bool isEffect;                 // Is effect active

    public MainSkill skill;               // Skill on this button
    public MainItem itemcur;              // Item on this button

    /// <summary>
    /// w and h are set only when imgBtn is non-null; otherwise they stay 0 until paintBtn measures
    /// the button image.
    /// </summary>
    public Button(int x, int y, sbyte iFrame, FrameImage imgBtn, FrameImage img_focus, bool isSet_CC_Cooldown)
    {
        this.x = x;
        this.y = y;

        setIconPaint(iFrame, imgBtn, img_focus);

        isSelect = false;
        setCooldown(false);
        this.isSet_CC_Cooldown = isSet_CC_Cooldown;
        skill = null;
        itemcur = null;
        SetIsEffect(false);
    }

    /// <summary>
    /// Load button images
    /// </summary>
    public static void loadImg()
    {
        string path = "btn_icon";
        // The HD icon set is used only when the canvas is wider than wMin and the device is
        // neither J2ME nor touch-less/PC.
        if (MotherCanvas.w > GameCanvas.wMin && !GameCanvas.isJ2ME() && !GameCanvas.isTouchNoOrPC())
        {
            path = "btn_icon_hd";
        }
        imgBtn = mImage.createImage("/interface/" + path + "/btn_0.png");
        imgBtn_focus = mImage.createImage("/interface/" + path + "/btn_focus_0.png");
        imgBtn_cooldown = mImage.createImage("/interface/" + path + "/btn_cooldown_0.png");
    }

    /// <summary>
    /// Set effect state
    /// </summary>
    public void SetIsEffect(bool iss)
    {
        isEffect = iss;
    }

    /// <summary>
    /// Update button pointer state
    /// </summary>
    public void updatePointer()
    {
        // Selection lasts only while pointer 0 is held down inside the button; any other frame
        // clears it.
        if (GameCanvas.isPoint(x, y, w, h, 0) && GameCanvas.isPointerDown[0])
        {
            if (GameCanvas.isPointerDown[0])
            {
                setSelect(true);
            }
        }
        else
        {
            setSelect(false);
        }
    }

    /// <summary>
    /// Set button position
    /// </summary>
    public void setPos(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Remove skill/item from button
    /// </summary>
    public void removeBtn()
    {
        itemcur = null;
        skill = null;
    }

    /// <summary>
    /// Set button icons
    /// </summary>
    public void setIconPaint(sbyte iFrame, FrameImage imgBtn, FrameImage img_focus)
    {
        this.iFrame = iFrame;
        icon = imgBtn;
        icon_focus = img_focus;
        if (imgBtn != null)
        {
            w = imgBtn.frameWidth;
            h = imgBtn.frameHeight;
        }
    }

    /// <summary>
    /// Set skill/item on button from hotkey
    /// </summary>
    public void setBtn(Hotkey hotkey)
    {
        // The item is checked second, so if the hotkey carries both, the item wins and the skill
        // is dropped. If it carries neither, the button keeps what it had.
        if (hotkey.skill != null)
        {
            skill = hotkey.skill;
            itemcur = null;
        }
        if (hotkey.itemcur != null)
        {
            itemcur = hotkey.itemcur;
            skill = null;
        }
    }

    /// <summary>
    /// Set button selected state
    /// </summary>
    public void setSelect(bool isSelect)
    {
        this.isSelect = isSelect;
    }

    /// <summary>
    /// Set cooldown state
    /// </summary>
    public void setCooldown(bool isCooldown)
    {
        this.isCooldown = isCooldown;
    }

    /// <summary>
    /// Paint button with icon, skill, or item
    /// </summary>
    public void paintBtn(mGraphics g)
    {
        // Any exception is logged and the rest of this frame's painting is skipped.
        try
        {
            // Paint basic button (no skill/item)
            if (skill == null && itemcur == null)
            {
                mImage imageToUse = imgBtn;
                FrameImage iconToUse = icon;
                // With no icon, nothing is drawn at all, not even the effect overlay.
                if (iconToUse == null)
                {
                    return;
                }
                // The size is taken from the normal image before it is swapped for the cooldown or
                // focus image.
                w = mImage.getImageWidth(imageToUse.image);
                h = mImage.getImageHeight(imageToUse.image);

                // Set appropriate button image
                if (isSet_CC_Cooldown && GameScreen.player.isCC())
                {
                    imageToUse = imgBtn_cooldown;
                }
                // Later assignments win: the cooldown image replaces the CC image, and focus
                // replaces both but only when not cooling down.
                if (isCooldown)
                {
                    imageToUse = imgBtn_cooldown;
                }

                sbyte offsetIcon = 0;

                // Handle focus state
                if (isSelect && !isCooldown)
                {
                    // The pressed look shifts the button and icon 1 px right and down.
                    offsetIcon = 1;
                    imageToUse = imgBtn_focus;
                    if (iconToUse != null)
                    {
                        iconToUse = icon_focus;
                    }
                }

                // Calculate icon position
                int iconPosX = x + w / 2 + offsetIcon;
                int iconPosY = y + h / 2 + offsetIcon;

                // Draw button
                g.drawImage(imageToUse, x + offsetIcon, y + offsetIcon, 0);

                // Draw icon
                iconToUse.drawFrame(iFrame, iconPosX, iconPosY, 0, 3, g);
            }
            // Paint item button
            else if (itemcur != null)
            {
                mImage btnImage = imgBtn;

                // Set appropriate button image
                if (isSet_CC_Cooldown && GameScreen.player.isCC())
                {
                    btnImage = imgBtn_cooldown;
                }

                // The size comes from the normal or CC image, measured before the cooldown and
                // focus swaps.
                w = mImage.getImageWidth(btnImage.image);
                h = mImage.getImageHeight(btnImage.image);

                // Check cooldown state
                DelaySkill delaySkill = DelaySkill.getDelay(itemcur.idTemplate);
                // isCooldown is always the opposite of delaySkill.isCoolDown().
                if (delaySkill.isCoolDown())
                {
                    setCooldown(false);
                }
                else
                {
                    setCooldown(true);
                }

                if (isCooldown)
                {
                    btnImage = imgBtn_cooldown;
                }

                sbyte offsetIcon = 0;

                // Handle focus state
                if (isSelect && !isCooldown)
                {
                    btnImage = imgBtn_focus;
                    offsetIcon = 1;
                }

                // Draw button
                g.drawImage(btnImage, x + offsetIcon, y + offsetIcon, 0);

                // Draw item icon
                itemcur.paint(g, x + offsetIcon, y + offsetIcon, w, false, true);

                // Draw cooldown
                delaySkill.paint(g, x, y, w);
            }
            // Paint skill button
            else if (skill != null)
            {
                // Default frame for skill
                sbyte frame = 4;
                mImage btnImage = imgBtn;

                w = mImage.getImageWidth(btnImage.image);
                h = mImage.getImageHeight(btnImage.image);

                // Check cooldown state
                DelaySkill delaySkill = DelaySkill.getDelay(skill.idTemplate);
                if (delaySkill.isCoolDown())
                {
                    setCooldown(false);
                }
                else
                {
                    setCooldown(true);
                }

                if (isCooldown)
                {
                    frame = 5;
                    btnImage = imgBtn_cooldown;
                }

                // Check MP and CC states
                if ((isSet_CC_Cooldown && GameScreen.player.mp < skill.mana) || GameScreen.player.isCC())
                {
                    btnImage = imgBtn_cooldown;
                }

                sbyte offsetIcon = 0;

                // Handle focus state
                if (isSelect && !isCooldown)
                {
                    frame = 5;
                    btnImage = imgBtn_focus;
                    offsetIcon = 1;
                }

                // This is checked last, so it dims the button even when focused.
                if (GameScreen.player.checkSkill_TangHinh(skill))
                {
                    btnImage = imgBtn_cooldown;
                }

                // Draw button
                g.drawImage(btnImage, x + offsetIcon, y + offsetIcon, 0);

                // Draw skill icon
                Skill_Info.paintIcon(g, frame, x + offsetIcon, y + offsetIcon, w, skill.idIcon, skill.isAutoUse);

                // Draw cooldown
                delaySkill.paint(g, x, y, w);
            }

            // Draw effect overlay
            if (isEffect)
            {
                // The overlay is square, using w for both sides and inset 1 px, e.g. w=40 gives
                // 38x38 at (x+1, y+1).
                MainItem.paintUpgradeEffect(x + 1, y + 1, w - 2, w - 2, 0, g);
            }
        }
        catch (Exception e)
        {
            mSystem.printlnErr("err paintbutton: " + e.ToString());
        }
    }
}
