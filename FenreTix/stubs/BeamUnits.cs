// Stand-in for the USB beam units (a HID device) and the Windows keyboard-input API that the
// engine drives. No beam unit is attached on this host; the layout they report is the one the
// keyboard rows and the unit windows are made for: 3 units of 6 beams. Keystrokes sent for the
// beams are kept as the set of key codes that are down.
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    internal const int AttachedBeamUnits = 0, BeamUnitLayoutUnits = 3, BeamUnitLayoutBeams = 6;

    static readonly HashSet<uint> s_keysDown = new HashSet<uint>();

    /// <summary>
    /// Presses or releases one key (a virtual-key code, or the mouse codes 0x1000..0x1009).
    /// </summary>
    internal static void keybd_event(uint code, bool keyUp)
    {
        lock (s_keysDown)
        {
            if (keyUp)
                s_keysDown.Remove(code);
            else
                s_keysDown.Add(code);
        }
    }
}
