/*
 * Pairs an image with an integer id and caches the image's width and height. Both stay 0 when the
 * image or its underlying image is missing, and the two timing counters start at 0.
 */
using UnityEngine;

public class Small
{
    public mImage img;
    public int id;
    public int wimg;
    public int himg;
    public int timePaint;
    public int timeUpdate;

    public Small(mImage img, int id)
    {
        this.img = img;
        this.id = id;
        this.timePaint = 0;
        this.timeUpdate = 0;
        if (this.img != null && img.image != null)
        {
            this.wimg = img.getWidth();
            this.himg = img.getHeight();
        }
    }

    public void paint(mGraphics g, int transform, int x, int y, int anchor)
    {
    }

    public void update()
    {
    }
}
