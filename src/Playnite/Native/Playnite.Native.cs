/*
 * Enums carrying native flag and option values, all with uint underlying types.
 */
using System;

namespace Playnite.Native
{
    /// <summary>
    /// Members combine by bitwise OR, e.g. Multiple | DontStripSpaces is 0x00010001.
    /// </summary>
    [Flags]
    public enum MatchPatternFlags : uint
    {
        Normal = 0x00000000,
        Multiple = 0x00000001,
        DontStripSpaces = 0x00010000
    }

    public enum MonitorOptions : uint
    {

        MONITOR_DEFAULTTONULL = 0x00000000,

        MONITOR_DEFAULTTOPRIMARY = 0x00000001,

        MONITOR_DEFAULTTONEAREST = 0x00000002
    }

    public enum QUERY_DEVICE_CONFIG_FLAGS : uint
    {
        QDC_ALL_PATHS = 0x00000001,
        QDC_ONLY_ACTIVE_PATHS = 0x00000002,
        QDC_DATABASE_CURRENT = 0x00000004
    }
}
