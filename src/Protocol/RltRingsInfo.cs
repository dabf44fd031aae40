/*
 * Holds the rings information string sent by the server, exposed as RingInfo; the handler is
 * empty, so receiving it has no effect.
 */
using System;
using UnityEngine;

namespace Protocol
{
    public class RltRingsInfo : RltProtocolBase
    {
        String ringsInfo;
        public RltRingsInfo()
        {
        }

        public string RingInfo
        {
            get
            {
                return ringsInfo;
            }

            set
            {
                ringsInfo = value;
            }
        }

        public override void handler()
        {
        }
    }
}
