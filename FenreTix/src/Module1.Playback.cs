/*
 * Looks up, triggers, releases and sets the volume of beams on a CProgram, lays beams out along a
 * sequence, tracks section playback and unit swapping, and captures recorded samples, all through
 * raw byte offsets. It also holds level-conversion and native file and list helpers. Beams form a
 * singly linked list headed at offset 1176, and each node's first word points to the next node. A
 * beam matches a slot when its mask at 396 shares a bit with that slot's entry in a 3-by-9 mask
 * table at 1180; a parallel volume table sits at 1288. Unit numbers are remapped by the swap
 * offset at 16 before either table is indexed. Most routines hold the critical section at 3220,
 * and GetBeam and GetSpecialBeam enter it again inside their callers' locks, which a Win32
 * critical section allows for the thread that owns it.
 */
using System;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAuxBeam(CProgram* a, CBeam* pBeam)
    {
        // Slot 7 is used unless the global value at 3096 is 6, in which case slot 5 is used.
        // Either way the slot indexes the first unit's row of the mask table, so slot 7 reads
        // offset 1180 + 28.
        int slot = (*(int*)((byte*)s_GlobalObj + 3096) != 6) ? 7 : 5;
        // The beam counts as aux when its mask shares any bit with that slot's mask.
        if ((*(int*)((byte*)a + 1180 + slot * 4) & *(int*)((byte*)pBeam + 396)) != 0)
        {
            return true;
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasSpecialBeamMask(CProgram* a)
    {
        // 1216 is 1180 plus nine entries, so this reads the second unit's row at the beam number
        // held in the global at 3096. That is the same entry GetSpecialBeam matches against.
        if (*(int*)((byte*)a + 1216 + *(int*)((byte*)s_GlobalObj + 3096) * 4) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the dwIndex-th beam, counted from zero in list order, whose mask overlaps the second
    /// unit's entry for the global beam number. It returns null when that number is above 8 or too
    /// few beams match. For example, if matches sit at list positions 0 and 3, dwIndex 1 returns
    /// the beam at position 3.
    /// </summary>
    internal static CBeam* GetSpecialBeam(CProgram* a, uint dwIndex)
    {
        CBeam* result = null;
        uint beam = (uint)(*(int*)((byte*)s_GlobalObj + 3096));
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (beam <= 8)
        {
            // This is a byte offset into both tables. For example, beam 2 gives (2 + 9) * 4 = 44,
            // so the mask comes from 1224 and the volume from 1332.
            int slot = (int)((beam + 9) * 4);
            int mask = *(int*)((byte*)a + 1180 + slot);
            CBeam* head = (CBeam*)*(uint*)((byte*)a + 1176);
            if (head != null)
            {
                CBeam* candidate = head;
                do
                {
                    if ((*(int*)((byte*)candidate + 396) & mask) != 0)
                    {
                        if (dwIndex == 0)
                        {
                            // The slot's volume is copied into the beam at 32, so a returned beam
                            // always carries the current volume for the slot it was found through.
                            result = candidate;
                            *(int*)((byte*)candidate + 32) = *(int*)((byte*)a + 1288 + slot);
                            break;
                        }
                        dwIndex--;
                    }
                    // The next pointer is read as a 32-bit value, as are all list links in this
                    // code.
                    candidate = (CBeam*)*(uint*)candidate;
                } while (candidate != null);
            }
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return result;
    }

    /// <summary>
    /// Finds the dwIndex-th beam matching a unit and beam number after the swap remap, with the
    /// same matching and volume copy as GetSpecialBeam. Callers walk every match by raising dwIndex
    /// until null comes back, and each call rescans the list from its head.
    /// </summary>
    internal static CBeam* GetBeam(CProgram* a, uint dwUnit, uint dwBeam, uint dwIndex)
    {
        CBeam* result = null;
        int swapOffset = *(int*)((byte*)a + 16);
        if (swapOffset != 0)
        {
            int unit;
            // When the global unit count at 3092 is 2, any nonzero swap offset just flips units 0
            // and 1. With unit 2 this gives 1u - 2u, which wraps to a huge value and fails the
            // range test below.
            if (*(int*)((byte*)s_GlobalObj + 3092) == 2)
            {
                dwUnit = 1u - dwUnit;
            }
            else
            {
                // The offset is added and wrapped once: below 0 becomes 2 and 3 or more becomes 0.
                // For example, offset -1 with unit 0 gives -1, which becomes 2, and offset 1 with
                // unit 2 gives 3, which becomes 0.
                unit = swapOffset + (int)dwUnit;
                if (unit < 0)
                {
                    unit = 2;
                }
                else if (unit >= 3)
                {
                    unit = 0;
                }
                dwUnit = (uint)unit;
            }
        }
        // The beam number held in the global at 3096 always uses unit 0, whatever the swap, so
        // that beam is shared by all units.
        if ((int)dwBeam == *(int*)((byte*)s_GlobalObj + 3096))
        {
            dwUnit = 0u;
        }
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // Out-of-range units or beams skip the search and return null, but the lock is still left
        // normally.
        if (dwUnit < 3 && dwBeam <= 8)
        {
            // The slot is (beam + unit * 9) * 4. For example, unit 1 with beam 3 gives 48, so the
            // mask is read at 1228 and the volume at 1336.
            int slot = ((int)dwBeam + (int)dwUnit * 9) * 4;
            int mask = *(int*)((byte*)a + 1180 + slot);
            CBeam* head = (CBeam*)*(uint*)((byte*)a + 1176);
            if (head != null)
            {
                CBeam* beam = head;
                do
                {
                    if ((*(int*)((byte*)beam + 396) & mask) != 0)
                    {
                        if (dwIndex == 0)
                        {
                            result = beam;
                            *(int*)((byte*)beam + 32) = *(int*)((byte*)a + 1288 + slot);
                            break;
                        }
                        dwIndex--;
                    }
                    beam = (CBeam*)*(uint*)beam;
                } while (beam != null);
            }
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return result;
    }

    /// <summary>
    /// Stores a volume in the volume table after the same unit remap and shared-beam rule that
    /// GetBeam uses, so a later GetBeam copies it into the matching beams. No lock is taken here.
    /// </summary>
    internal static void SetBeamVolume(CProgram* a, int nUnit, int nBeam, int nVolume)
    {
        int swapOffset = *(int*)((byte*)a + 16);
        if (swapOffset != 0)
        {
            if (*(int*)((byte*)s_GlobalObj + 3092) == 2)
            {
                nUnit = 1 - nUnit;
            }
            else
            {
                nUnit = swapOffset + nUnit;
                if (nUnit < 0)
                {
                    nUnit = 2;
                }
                else if (nUnit >= 3)
                {
                    nUnit = 0;
                }
            }
        }
        if (nBeam == *(int*)((byte*)s_GlobalObj + 3096))
        {
            nUnit = 0;
        }
        // The casts to uint make negative units or beams fail the test, so out-of-range requests
        // are silently ignored.
        if ((uint)nBeam <= 8 && (uint)nUnit < 3)
        {
            *(int*)((byte*)a + 1288 + (nUnit * 9 + nBeam) * 4) = nVolume;
        }
    }

    /// <summary>
    /// Reads the volume that SetBeamVolume stores, using the identical remap.
    /// </summary>
    internal static int GetBeamVolume(CProgram* a, int nUnit, int nBeam)
    {
        int swapOffset = *(int*)((byte*)a + 16);
        if (swapOffset != 0)
        {
            if (*(int*)((byte*)s_GlobalObj + 3092) == 2)
            {
                nUnit = 1 - nUnit;
            }
            else
            {
                nUnit = swapOffset + nUnit;
                if (nUnit < 0)
                {
                    nUnit = 2;
                }
                else if (nUnit >= 3)
                {
                    nUnit = 0;
                }
            }
        }
        if (nBeam == *(int*)((byte*)s_GlobalObj + 3096))
        {
            nUnit = 0;
        }
        // An out-of-range unit or beam returns 0, which looks the same as a stored volume of 0.
        if ((uint)nBeam <= 8 && (uint)nUnit < 3)
        {
            return *(int*)((byte*)a + 1288 + (nUnit * 9 + nBeam) * 4);
        }
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureEngine(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // The byte at 2689 guards the setup. It is set even when engine creation left 1612 at
        // zero, so a failed creation is not retried by later calls.
        if (*((byte*)a + 2689) == 0)
        {
            if (*(int*)((byte*)a + 1612) == 0)
            {
                CreateAudioEngine(a, 10u, 3u);
            }
            // Only when an engine handle exists are collections flagged at offset 12 downloaded
            // and every beam installed, and only then is the field at 3216 cleared.
            if (*(int*)((byte*)a + 1612) != 0)
            {
                CCollection* collectionHead = (CCollection*)*(uint*)((byte*)a + 1124);
                if (collectionHead != null)
                {
                    CCollection* collection = collectionHead;
                    do
                    {
                        if (*(int*)((byte*)collection + 12) != 0)
                        {
                            DownloadCollection(collection);
                        }
                        collection = (CCollection*)*(uint*)collection;
                    } while (collection != null);
                }
                CBeam* beamHead = (CBeam*)*(uint*)((byte*)a + 1176);
                if (beamHead != null)
                {
                    CBeam* beam = beamHead;
                    do
                    {
                        InstallBeam(beam, a);
                        beam = (CBeam*)*(uint*)beam;
                    } while (beam != null);
                }
                *(int*)((byte*)a + 3216) = 0;
            }
            *((byte*)a + 2689) = 1;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // The result is read after the lock is released and reflects only whether the handle at
        // 1612 is nonzero.
        if (*(int*)((byte*)a + 1612) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// When the byte at 1121 is set, this briefly triggers and then releases the shared beam on
    /// unit 0 from source 1, with the byte at 4413 raised for the duration.
    /// </summary>
    internal static void PulseSpecialBeam(CProgram* a)
    {
        if (*((byte*)a + 1121) != 0)
        {
            *((byte*)a + 4413) = 1;
            TriggerBeam(a, 1, 0, *(int*)((byte*)s_GlobalObj + 3096));
            // The calling thread blocks here for 50 ms. The lock is not held during the wait,
            // because TriggerBeam and ReleaseBeam each take and drop it themselves.
            Sleep(50u);
            ReleaseBeam(a, 1, 0, *(int*)((byte*)s_GlobalObj + 3096));
            *((byte*)a + 4413) = 0;
            *((byte*)a + 1162) = 0;
        }
    }

    /// <summary>
    /// Returns the total that UpdateBeamOffsets stores at 1116, or 0 when the flag byte at 2688 is
    /// clear.
    /// </summary>
    internal static uint GetSequenceLength(CProgram* a)
    {
        if (*((byte*)a + 2688) != 0)
        {
            return (uint)(*(int*)((byte*)a + 1116));
        }
        return 0u;
    }

    /// <summary>
    /// Gives each beam a start offset at 392 and stores the sequence total at 1116.
    /// </summary>
    internal static void UpdateBeamOffsets(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        CBeam* head = (CBeam*)*(uint*)((byte*)a + 1176);
        if (head != null)
        {
            CBeam* beam = head;
            do
            {
                *(int*)((byte*)beam + 1288) = (*(int*)((byte*)beam + 36) == 0) ? 0 : 1;
                beam = (CBeam*)*(uint*)beam;
            } while (beam != null);
        }
        // With the flag at 2688 set, pending beams are laid end to end in list order. Grouped
        // beams share one start, and the group takes up the length of its longest member.
        if (*((byte*)a + 2688) != 0)
        {
            uint offset = 0u;
            if (head != null)
            {
                CBeam* beam = head;
                do
                {
                    if (*(int*)((byte*)beam + 1288) != 0)
                    {
                        // A beam's length is its field at 756 times its field at 44.
                        uint length = (uint)(*(int*)((byte*)beam + 756) * *(int*)((byte*)beam + 44));
                        int group = *(int*)((byte*)beam + 760);
                        // A group of -1 means the beam stands alone and gets the next free offset.
                        if (group == -1)
                        {
                            *(int*)((byte*)beam + 392) = (int)offset;
                            offset += length;
                        }
                        else
                        {
                            // Later pending beams in the same group get the same start and are
                            // unmarked, so the outer loop skips them. For example, if A has length
                            // 4 and no group, and B (length 3) and C (length 6) are both in group
                            // 5, then A starts at 0, B and C start at 4, and the running offset
                            // ends at 10.
                            CBeam* nextBeam = (CBeam*)*(uint*)beam;
                            if (nextBeam != null)
                            {
                                CBeam* otherBeam = nextBeam;
                                do
                                {
                                    if (*(int*)((byte*)otherBeam + 1288) != 0 && *(int*)((byte*)otherBeam + 760) == group)
                                    {
                                        uint otherLength = (uint)(*(int*)((byte*)otherBeam + 756) * *(int*)((byte*)otherBeam + 44));
                                        if (otherLength > length)
                                        {
                                            length = otherLength;
                                        }
                                        *(int*)((byte*)otherBeam + 392) = (int)offset;
                                        *(int*)((byte*)otherBeam + 1288) = 0;
                                    }
                                    otherBeam = (CBeam*)*(uint*)otherBeam;
                                } while (otherBeam != null);
                            }
                            *(int*)((byte*)beam + 392) = (int)offset;
                            offset += length;
                        }
                    }
                    beam = (CBeam*)*(uint*)beam;
                } while (beam != null);
            }
            *(int*)((byte*)a + 1116) = (int)offset * 16;
        }
        else if (head != null)
        {
            // Without the flag, every beam's offset is reset to 0.
            do
            {
                *(int*)((byte*)head + 392) = 0;
                head = (CBeam*)*(uint*)head;
            } while (head != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    internal static void SetTempo(CProgram* a, float fTempoBPM)
    {
        // The tempo is clamped to 20 through 999 before it is stored at 2672 and passed to
        // PlayTempo. A NaN passes both tests, because every comparison with NaN is false.
        if (fTempoBPM < 20f)
        {
            fTempoBPM = 20f;
        }
        else if (fTempoBPM > 999f)
        {
            fTempoBPM = 999f;
        }
        *(float*)((byte*)a + 2672) = fTempoBPM;
        PlayTempo(a, fTempoBPM);
    }

    internal static double logbase(double a, double @base)
    {
        // This is a change of base. For example, logbase(8, 2) gives 3. A base of 1 divides by
        // zero and gives an infinity or NaN.
        return Math.Log(a) / Math.Log(@base);
    }

    internal static void SetTempoRange(CProgram* a, float fTempoRange)
    {
        *(float*)((byte*)a + 2668) = fTempoRange;
        // The value is stored first and then clamped in place to 0.1 through 1.
        if (fTempoRange < 0.1f)
        {
            *(float*)((byte*)a + 2668) = 0.1f;
        }
        else if (fTempoRange > 1f)
        {
            *(float*)((byte*)a + 2668) = 1f;
        }
    }

    internal static float GetTempoRange(CProgram* a)
    {
        // The stored value is clamped again on read and written back, so this getter can modify
        // the program.
        if (*(float*)((byte*)a + 2668) < 0.1f)
        {
            *(float*)((byte*)a + 2668) = 0.1f;
        }
        else if (*(float*)((byte*)a + 2668) > 1f)
        {
            *(float*)((byte*)a + 2668) = 1f;
        }
        return *(float*)((byte*)a + 2668);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBeamPlaying(CProgram* a, uint dwUnit, uint dwBeam)
    {
        // Reports whether any beam matching the unit and beam number is sounding, holding the lock
        // so the list cannot change between the repeated GetBeam scans.
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool playing = false;
        uint index = 0u;
        CBeam* beam = GetBeam(a, dwUnit, dwBeam, 0u);
        if (beam != null)
        {
            do
            {
                // The call sits left of the ||, so IsBeamSounding runs for every matching beam
                // even after one has been found sounding.
                playing = (IsBeamSounding(beam) || playing);
                index++;
                beam = GetBeam(a, dwUnit, dwBeam, index);
            }
            while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return playing;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBeamTriggered(CProgram* a, uint dwUnit, uint dwBeam)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool triggered = false;
        uint index = 0u;
        CBeam* beam = GetBeam(a, dwUnit, dwBeam, 0u);
        if (beam != null)
        {
            do
            {
                // A beam counts as triggered when its byte at 48 is nonzero. The result is true if
                // any match is triggered.
                triggered = (*((byte*)beam + 48) != 0 || triggered);
                index++;
                beam = GetBeam(a, dwUnit, dwBeam, index);
            }
            while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return triggered;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBeamHeld(CProgram* a, uint dwUnit, uint dwBeam)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool held = false;
        uint index = 0u;
        CBeam* beam = GetBeam(a, dwUnit, dwBeam, 0u);
        if (beam != null)
        {
            do
            {
                // A beam counts as held when its byte at 56 is nonzero. The result is true if any
                // match is held.
                held = (*((byte*)beam + 56) != 0 || held);
                index++;
                beam = GetBeam(a, dwUnit, dwBeam, index);
            }
            while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return held;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReleaseBeam(CProgram* a, int nSource, int nUnit, int nBeam)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool released = false;
        uint index = 0u;
        CBeam* beam = GetBeam(a, (uint)nUnit, (uint)nBeam, 0u);
        if (beam != null)
        {
            do
            {
                if (*(int*)((byte*)beam + 748) == 1)
                {
                    // The result is true if any StopFromSource call returned true, and every match
                    // is still visited.
                    released = (StopFromSource(beam, nSource) || released);
                }
                index++;
                beam = GetBeam(a, (uint)nUnit, (uint)nBeam, index);
            }
            while (beam != null);
        }
        // The second pass restarts the index at zero and handles only the beams the first pass
        // skipped.
        index = 0u;
        beam = GetBeam(a, (uint)nUnit, (uint)nBeam, 0u);
        if (beam != null)
        {
            do
            {
                if (*(int*)((byte*)beam + 748) != 1)
                {
                    released = (StopFromSource(beam, nSource) || released);
                }
                index++;
                beam = GetBeam(a, (uint)nUnit, (uint)nBeam, index);
            }
            while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return released;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TriggerBeam(CProgram* a, int nSource, int nUnit, int nBeam)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool triggered = false;
        uint index = 0u;
        CBeam* beam = GetBeam(a, (uint)nUnit, (uint)nBeam, 0u);
        if (beam != null)
        {
            do
            {
                // StartFromSource is called on every match, because it sits left of the ||.
                triggered = (StartFromSource(beam, nSource) || triggered);
                index++;
                beam = GetBeam(a, (uint)nUnit, (uint)nBeam, index);
            }
            while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return triggered;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReleaseSpecialBeam(CProgram* a, int nSource)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool released = false;
        uint index = 0u;
        CBeam* beam = GetSpecialBeam(a, 0u);
        if (beam != null)
        {
            do
            {
                if (*(int*)((byte*)beam + 748) == 1)
                {
                    released = (StopFromSource(beam, nSource) || released);
                }
                index++;
                beam = GetSpecialBeam(a, index);
            }
            while (beam != null);
        }
        index = 0u;
        beam = GetSpecialBeam(a, 0u);
        if (beam != null)
        {
            do
            {
                if (*(int*)((byte*)beam + 748) != 1)
                {
                    released = (StopFromSource(beam, nSource) || released);
                }
                index++;
                beam = GetSpecialBeam(a, index);
            }
            while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return released;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TriggerSpecialBeam(CProgram* a, int nSource)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool triggered = false;
        uint index = 0u;
        CBeam* beam = GetSpecialBeam(a, 0u);
        if (beam != null)
        {
            do
            {
                triggered = (StartFromSource(beam, nSource) || triggered);
                index++;
                beam = GetSpecialBeam(a, index);
            }
            while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return triggered;
    }

    /// <summary>
    /// Returns 1 if at least one beam matches the unit and beam number after the remap, and 0
    /// otherwise.
    /// </summary>
    internal static int HasBeam(CProgram* a, int nUnit, int nBeam)
    {
        int found = 0;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (GetBeam(a, (uint)nUnit, (uint)nBeam, 0u) != null)
        {
            found = 1;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return found;
    }

    /// <summary>
    /// Records the request time and tick count, stops the current section through StopSection if one is
    /// active, and keeps the previous section at 1136.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PlaySection(CProgram* a, int mtStartTime, int mtOffset)
    {
        *(int*)((byte*)a + 1148) = mtStartTime;
        *(int*)((byte*)a + 1164) = (int)timeGetTime();
        // The byte at 1160 marks a section as playing. The current section is stopped at the new
        // start time before a new one is chosen.
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (*((byte*)a + 1160) != 0)
        {
            StopSection(a, mtStartTime);
        }
        *(uint*)((byte*)a + 1136) = *(uint*)((byte*)a + 1132);
        // The previous section pointer has already been saved at 1136. The mtOffset argument is
        // handed to FindSection as the section-name pointer.
        CSection* section = FindSection(a, (sbyte*)mtOffset);
        *(uint*)((byte*)a + 1132) = (uint)section;
        if (section != null)
        {
            // mtOffset now takes the section's value at 272, and 1148 is shifted back by it. For
            // example, a start of 1000 with 400 at 272 stores 600.
            mtOffset = *(int*)((byte*)section + 272);
            *(int*)((byte*)a + 1144) = mtStartTime;
            *(int*)((byte*)a + 1148) = mtStartTime - mtOffset;
            *((byte*)a + 1160) = 1;
            *((byte*)a + 1162) = 0;
            *(int*)((byte*)a + 1140) = 0;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // Beams are restarted after the lock is released, whether or not a section was found.
        RestartBeamsAfterSectionChange(a);
        // If no section was found, the flags are left untouched, so the result shows whatever the
        // byte at 1160 already held.
        if (*((byte*)a + 1160) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same bookkeeping as PlaySection, but the current section is neither stopped nor is RestartBeamsAfterSectionChange
    /// called.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool QueueSection(CProgram* a, int mtStartTime, int mtOffset)
    {
        *(int*)((byte*)a + 1148) = mtStartTime;
        *(int*)((byte*)a + 1164) = (int)timeGetTime();
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        *(uint*)((byte*)a + 1136) = *(uint*)((byte*)a + 1132);
        // Nothing is stopped, so the section that was already current keeps playing while the new
        // pointer replaces it at 1132.
        CSection* section = FindSection(a, (sbyte*)mtOffset);
        *(uint*)((byte*)a + 1132) = (uint)section;
        if (section != null)
        {
            mtOffset = *(int*)((byte*)section + 272);
            *(int*)((byte*)a + 1144) = mtStartTime;
            *(int*)((byte*)a + 1148) = mtStartTime - mtOffset;
            *((byte*)a + 1160) = 1;
            *((byte*)a + 1162) = 0;
            *(int*)((byte*)a + 1140) = 0;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // As in PlaySection, a failed lookup returns the earlier state of the flag at 1160.
        if (*((byte*)a + 1160) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Calls EndBeamAt on every beam without taking the lock, and always returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EndBeams(CProgram* a, int mtEndTime)
    {
        CBeam* head = (CBeam*)*(uint*)((byte*)a + 1176);
        if (head != null)
        {
            CBeam* beam = head;
            do
            {
                EndBeamAt(beam, mtEndTime);
                beam = (CBeam*)*(uint*)beam;
            } while (beam != null);
        }
        return true;
    }

    /// <summary>
    /// Stores at 1156 the end of the last node in the list at 1128, found as its field at 272 plus
    /// its field at 268. For example, 960 plus 480 stores 1440.
    /// </summary>
    internal static void UpdateEndTime(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        int endTime = 0;
        CMyNode* last = (CMyNode*)*(uint*)((byte*)a + 1128);
        // An empty list leaves endTime at 0. A single node is used directly without walking.
        if (last != null)
        {
            CMyNode* second = (CMyNode*)*(uint*)last;
            if (second != null)
            {
                CMyNode* node = second;
                do
                {
                    last = node;
                    node = (CMyNode*)*(uint*)node;
                } while (node != null);
            }
            endTime = *(int*)((byte*)last + 272) + *(int*)((byte*)last + 268);
        }
        *(int*)((byte*)a + 1156) = endTime;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    /// <summary>
    /// Returns the first node in the list at 1128 whose name at offset 8 matches pszName
    /// case-insensitively, or null if none matches or the list is empty.
    /// </summary>
    internal static CSection* FindSection(CProgram* a, sbyte* pszName)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        CSection* section = (CSection*)*(uint*)((byte*)a + 1128);
        if (section != null)
        {
            while (_stricmp((sbyte*)section + 8, pszName) != 0)
            {
                section = (CSection*)*(uint*)section;
                if (section == null)
                {
                    break;
                }
            }
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return section;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ResetBeams(CProgram* a, int mtTime)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        CBeam* head = (CBeam*)*(uint*)((byte*)a + 1176);
        if (head != null)
        {
            CBeam* beam = head;
            do
            {
                // Every beam is moved to mtTime with the final flag set to true. The method always
                // returns true.
                UpdateTime(beam, mtTime, true);
                beam = (CBeam*)*(uint*)beam;
            } while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return true;
    }

    /// <summary>
    /// Turns a multimedia result code into an HRESULT. Zero maps to zero, codes 2 and 6 share one
    /// result, and any code not listed gets the default.
    /// </summary>
    internal static int MMRESULTtoHRESULT(uint mmr)
    {
        return mmr switch
        {
            0u => 0,
            2u => -2005401480, 
            4u => -2005401590, 
            6u => -2005401480, 
            7u => -2147024882, 
            8u => -2147467263, 
            32u => -2005401500, 
            _ => -2147467259, 
        };
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool UsesCollection(CProgram* a, sbyte* pszDLSCollection)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool found = false;
        CBeam* head = (CBeam*)*(uint*)((byte*)a + 1176);
        if (head != null)
        {
            CBeam* beam = head;
            do
            {
                // The search stops at the first beam that uses the collection, and the result is
                // true only if such a beam exists.
                if (UsesDLSCollection(beam, pszDLSCollection))
                {
                    found = true;
                    break;
                }
                beam = (CBeam*)*(uint*)beam;
            } while (beam != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return found;
    }

    /// <summary>
    /// Has effect only while swapping is enabled by the byte at 24. The old offset is kept at 20
    /// for ExchangeSwap, and the change byte at 25 is set only when the value actually changes.
    /// </summary>
    internal static void SetSwapped(CProgram* a, int nSwapped)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (*((byte*)a + 24) != 0)
        {
            int current = *(int*)((byte*)a + 16);
            *(int*)((byte*)a + 20) = current;
            if (current != nSwapped)
            {
                *((byte*)a + 25) = 1;
            }
            *(int*)((byte*)a + 16) = nSwapped;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    /// <summary>
    /// Swaps the current and previous swap offsets without the lock and without setting the change
    /// byte at 25.
    /// </summary>
    internal static void ExchangeSwap(CProgram* a)
    {
        int current = *(int*)((byte*)a + 16);
        *(int*)((byte*)a + 16) = *(int*)((byte*)a + 20);
        *(int*)((byte*)a + 20) = current;
    }

    internal static void RotateUnits(CProgram* a, [MarshalAs(UnmanagedType.U1)] bool bSwapUp)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (*((byte*)a + 24) != 0)
        {
            // The offset moves by one and is wrapped once by the unit count in the global at 3092.
            // The change byte at 25 is set even if the offset ends up unchanged.
            int current = *(int*)((byte*)a + 16);
            *(int*)((byte*)a + 20) = current;
            if (bSwapUp)
            {
                *(int*)((byte*)a + 16) = current + 1;
            }
            else
            {
                *(int*)((byte*)a + 16) = current - 1;
            }
            int swapped = *(int*)((byte*)a + 16);
            int* unitCount = (int*)((byte*)s_GlobalObj + 3092);
            if (swapped < 0)
            {
                *(int*)((byte*)a + 16) = *unitCount + swapped;
            }
            else
            {
                int count = *unitCount;
                if (swapped >= count)
                {
                    *(int*)((byte*)a + 16) = swapped - count;
                }
            }
            // With three units, an offset of 2 is stored as -1, keeping offsets between -1 and 1.
            // For example, with current 1 and bSwapUp, 2 becomes -1; going down from -1, -2 wraps
            // to 3 - 2 = 1.
            if (*unitCount == 3 && *(int*)((byte*)a + 16) == 2)
            {
                *(int*)((byte*)a + 16) = -1;
            }
            *((byte*)a + 25) = 1;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    internal static void EnableSwap(CProgram* a, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        // Writes the flag that SetSwapped and RotateUnits check before changing the swap offset.
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        *(bool*)((byte*)a + 24) = bEnable;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEngineRunning(CProgram* a)
    {
        // False when there is no engine handle at 1612. Otherwise it is true only when
        // CurrentMusicTime is nonzero after RefreshMusicTime has run for that handle.
        uint engine = (uint)(*(int*)((byte*)a + 1612));
        if (engine != 0)
        {
            RefreshMusicTime(engine);
            return CurrentMusicTime != 0;
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRecording(CProgram* a)
    {
        // The byte at 4420 is the same flag that ProcessSamples checks before it keeps samples.
        return *((byte*)a + 4420) != 0;
    }

    internal static uint AddRef(CProgram* a)
    {
        // Atomically increments the count at byte offset 12, which is the fourth int, and returns
        // the new count.
        return (uint)InterlockedIncrement((int*)a + 3);
    }

    internal static int ProcessSamples(CProgram* a, double SampleTime, byte* pBuffer, int BufferLen)
    {
        // While recording, the samples are kept for DoRecord to write to the record file.
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // The handle at 4428 is resolved to the stream that collects samples. Samples are appended
        // only while both that stream and the recording flag are present.
        System.IO.MemoryStream pending = HandleObject<System.IO.MemoryStream>(*(uint*)((byte*)a + 4428));
        if (*((byte*)a + 4420) != 0 && pending != null)
        {
            // BufferLen is a byte count. The native bytes are copied into a managed array first,
            // because the stream writes only from arrays.
            byte[] samples = new byte[BufferLen];
            Marshal.Copy((IntPtr)pBuffer, samples, 0, BufferLen);
            pending.Write(samples, 0, BufferLen);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // The result is always 0, whether or not samples were kept.
        return 0;
    }

    /// <summary>
    /// Closes the wave file at 3816 after ascending out of the chunk at 3820 and then the chunk at
    /// 3840. The file is closed only if both ascents succeed. The handle field is zeroed in every
    /// case, even when the file was not closed.
    /// </summary>
    internal static void CloseWaveFile(CProgram* a)
    {
        uint file = (uint)(*(int*)((byte*)a + 3816));
        if (file != 0)
        {
            uint result = mmioAscend(file, (_MMCKINFO*)((byte*)a + 3820), 0u);
            if (result == 0)
            {
                result = mmioAscend((uint)(*(int*)((byte*)a + 3816)), (_MMCKINFO*)((byte*)a + 3840), 0u);
                if (result == 0)
                {
                    mmioClose((uint)(*(int*)((byte*)a + 3816)), 0u);
                }
            }
        }
        *(int*)((byte*)a + 3816) = 0;
    }

    internal static float Sample2dB(int nSample)
    {
        // Nonpositive samples return a floor of -120 dB instead of taking the log of zero or a
        // negative.
        if (nSample <= 0)
        {
            return -120f;
        }
        // The factor is 1/32768, so full scale is 0 dB. For example, 16384 gives 20 * log10(0.5),
        // which is about -6.02 dB.
        return (float)(Math.Log10((double)nSample * 3.0517578125E-05) * 20.0);
    }

    /// <summary>
    /// Turns a dB level back into a 16-bit sample, the inverse of Sample2dB.
    /// </summary>
    internal static int dB2Sample(float fdB)
    {
        // 0 dB or more returns 32767, the largest 16-bit value.
        if (fdB >= 0f)
        {
            return 32767;
        }
        // Adding 0.5 rounds to the nearest integer for these positive results. For example,
        // -6.0206 dB gives 0.5 * 32768 + 0.5, which truncates to 16384.
        return (int)(Math.Pow(10.0, fdB / 20.0) * 32768.0 + 0.5);
    }

    /// <summary>
    /// Scales a buffer of 16-bit samples in place by fScale.
    /// </summary>
    internal static void _NormalizeBuffer(sbyte* tmpBuf, int nBytesRead, float fScale)
    {
        short* sample = (short*)tmpBuf;
        // The sample count is half the byte count, so an odd trailing byte is left unchanged.
        int sampleCount = (int)((uint)nBytesRead >> 1);
        if (0 < sampleCount)
        {
            uint remaining = (uint)sampleCount;
            do
            {
                *sample = (short)(int)((double)(*sample) * (double)fScale);
                sample++;
                remaining--;
            }
            while (remaining > 0);
        }
    }

    /// <summary>
    /// Replaces the notes string owned at 3248 with a fresh heap copy. A null or empty input leaves
    /// the field at zero.
    /// </summary>
    internal static void SetNotes(CProgram* a, sbyte* pNotes)
    {
        uint notes = (uint)(*(int*)((byte*)a + 3248));
        if (notes != 0)
        {
            delete(notes);
            *(int*)((byte*)a + 3248) = 0;
        }
        if (pNotes == null)
        {
            return;
        }
        sbyte* end = pNotes;
        sbyte first = *pNotes;
        if (first != 0)
        {
            do
            {
                end++;
            }
            while (*end != 0);
        }
        // The string is measured again to get the size, and the +1 leaves room for the terminator.
        // For example, "ab" allocates 3 bytes.
        if ((byte*)end - (byte*)pNotes != 0)
        {
            sbyte* terminator = pNotes;
            if (first != 0)
            {
                do
                {
                    terminator++;
                }
                while (*terminator != 0);
            }
            int size = (int)((byte*)terminator - (byte*)pNotes + 1);
            void* buffer = malloc((uint)size);
            *(int*)((byte*)a + 3248) = (int)buffer;
            // If the allocation fails, the field holds the null result and nothing is copied.
            if (buffer != null)
            {
                strcpy_s((sbyte*)buffer, (uint)size, pNotes);
            }
        }
    }

    internal static int MakePath(Native.CharBuffer* _Path, sbyte* _Drive, sbyte* _Dir, sbyte* _Filename, sbyte* _Ext)
    {
        // The destination is assumed to hold 260 characters.
        return _makepath_s((sbyte*)_Path, 260u, _Drive, _Dir, _Filename, _Ext);
    }

    internal static int CopyFile(sbyte* lpExistingFileName, sbyte* lpNewFileName, int bFailIfExists)
    {
        // Passes through to the ANSI CopyFileA with the same arguments and result.
        return CopyFileA(lpExistingFileName, lpNewFileName, bFailIfExists);
    }

    internal static int DeleteFile(sbyte* lpFileName)
    {
        // Passes through to the ANSI DeleteFileA.
        return DeleteFileA(lpFileName);
    }

    internal static char* GetSegmentText(CSegment* a)
    {
        // Returns a pointer into the segment itself, not a copy, so it is valid only as long as
        // the segment is.
        return (char*)((byte*)a + 896);
    }

    internal static CMix* GetSegmentMix(CSegment* a)
    {
        // Returns a pointer to the mix embedded at offset 1704 of the segment.
        return (CMix*)((byte*)a + 1704);
    }

    /// <summary>
    /// Walks the segment list at offset 8 of the region and unloads only the segments whose field
    /// at 16 is nonzero.
    /// </summary>
    internal static void UnloadSegments(CRegion* a)
    {
        CSegment* head = (CSegment*)*(uint*)((byte*)a + 8);
        if (head != null)
        {
            CSegment* segment = head;
            do
            {
                if (*(int*)((byte*)segment + 16) != 0)
                {
                    UnloadSegment(segment);
                }
                segment = (CSegment*)*(uint*)segment;
            } while (segment != null);
        }
    }

    internal static void ClearSegments(CRegion* a)
    {
        // The list at offset 8 is the same list that UnloadSegments walks.
        UnloadSegmentList((CSegmentList*)((byte*)a + 8));
    }

    /// <summary>
    /// Detaches the first region from the list and returns it, or returns null when the list is
    /// empty. The popped node's next pointer is left as it was.
    /// </summary>
    internal static CRegion* PopRegion(CRegionList* a)
    {
        CMyNode* head = (CMyNode*)*(uint*)a;
        if (head != null)
        {
            *(uint*)a = *(uint*)head;
        }
        return (CRegion*)head;
    }
}
