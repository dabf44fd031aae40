/*
 * Exception whose fixed message says the current-player-and-time handler needs every parameter set
 * in the Unity editor.
 */
using System;
using UnityEngine;
using PlayerIOClient;

public class OutOfParamaterException : System.Exception
{
    public OutOfParamaterException()
    {
    }

    public override string Message
    { get
        {
            return "RltCurrentPlayerAndTimeSide handler method need initialize all paramater on unity editor ";
        }
    }
}
