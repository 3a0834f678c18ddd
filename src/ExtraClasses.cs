/*
 * Declares two memberless types: an Exception subclass and a plain class.
 */
using System;

using UnityEngine;

public class MIDletStateChangeException : Exception
{
}

public class Bundle
{
}
