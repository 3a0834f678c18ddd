/*
 * Declares Scroll with only an empty parameterless constructor and no state.
 */
using UnityEngine;

public class Scroll
{
    public Scroll()
    {
    }
}
