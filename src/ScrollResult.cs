/*
 * Carries a selected index, starting at -1, plus two flags.
 */
using UnityEngine;

public class ScrollResult
{
    public int selected = -1;
    public bool isDowning;
    public bool isFinish;
}
