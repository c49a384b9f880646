/*
 * Takes a snapshot of the per-beam map and volume arrays, plus the program's tempo and master
 * volume, and later writes them back. RestoreState copies the stored values into the caller's
 * arrays and pushes tempo and volume back into the program. Both loops read or write TOTAL_BEAMS
 * entries, so the caller's arrays must be at least that long.
 */
using FenreTix;

namespace GalnoFen
{
	/// <summary>
	/// Used to store beam volume and mapping state.
	/// </summary>
	public class ConfigState
	{
		public ConfigState ()
		{
		}

		public ConfigState (int[] beamMap, int[] volumes, MProgram program)
		{
			for (int b = 0; b < HBMainWin.s_MainWin.TOTAL_BEAMS; b++)
			{
				BeamMap [b] = beamMap [b];
				Volumes [b] = volumes [b];
			}

			fTempo = program.GetTempo ();
			nMasterVol = program.GetVolume ();
		}

		public void RestoreState (int[] beamMap, int[] volumes, MProgram program)
		{
			for (int b = 0; b < HBMainWin.s_MainWin.TOTAL_BEAMS; b++)
			{
				beamMap [b] = BeamMap [b];
				volumes [b] = Volumes [b];

				int nGroup = b / HBMainWin.SIXBEAM_U4;
				int nIndex = b % HBMainWin.SIXBEAM_U4;

				// Beams with no main index (negative result) keep their restored array value but
				// get no SetBeamVolume call. Mapped beams get the stored offset plus that beam's
				// factory volume.
				int nMapIndex = CustomLayout.CLIndexToMainIndex(b);
				if (nMapIndex >= 0)
				{
					program.SetBeamVolume
                    (nGroup, nIndex, volumes [b] + 
								HBMainWin.s_MainWin.m_BeamFactoryVolumes [nMapIndex]);
				}

			}

			program.SetMasterTempo (fTempo);
			program.SetVolume (nMasterVol);
		}

		int [] BeamMap = new int [HBMainWin.MAX_BEAMS];
		int [] Volumes = new int [HBMainWin.MAX_BEAMS];
		float fTempo = 1.0f;
		int nMasterVol;
	}
}
