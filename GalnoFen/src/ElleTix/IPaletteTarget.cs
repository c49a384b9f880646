/*
 * Callback pair: StartFloater receives the sender and an index, while ReleaseFloater receives only
 * the sender.
 */
using System;

namespace ElleTix
{
    interface IPaletteTarget
    {
        void StartFloater(Object sender, int nIndex);

        void ReleaseFloater(Object sender);
    }
}
