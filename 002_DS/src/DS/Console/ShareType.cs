/*
 * Declares link kinds, an up/down direction, and share types whose top bit marks Special.
 */
using System;

namespace DS.Console
{
    public enum Links
    {
        LatestVersion = 0,
        Update = 1,
        Purchase = 2,
        Home = 3
    }

    public enum Direction
    {
        Up = 0,
        Down = 1
    }

    [Flags]
    public enum ShareType
    {
        /// <summary>
        /// Disk is zero and IPC equals Printer plus Device, so the base type is found by clearing
        /// Special and comparing values, not by flag tests.
        /// </summary>
        Disk = 0x00000000,
        Printer = 0x00000001,
        Device = 0x00000002,
        IPC = 0x00000003,
        Special = unchecked((int) 0x80000000)
    }
}
