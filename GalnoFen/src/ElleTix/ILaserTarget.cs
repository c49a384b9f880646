/*
 * Callback contract for mouse-blocked beams: it receives a unit index, a beam index and a flag for
 * entering.
 */
namespace ElleTix
{
    interface ILaserTarget
    {
        void SetMouseBlockedBeam(int nUnit, int nBeam, bool bEnter);
    }
}
