using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using HB_BackEnd;
using System.Timers;
using System.Xml;
using System.IO.Ports;
using Microsoft.Win32;

using RentaVo.App;

namespace ElleTix
{
	public partial class HBMainWin : Form, IPaletteTarget, ISliderTarget, ILaserTarget
	{
		// Checks to see if the mouse has passed over a button.
		public bool CursorInButton ( System.Drawing.Point cursor, System.Windows.Forms.Button b )
		{
			// Both the cursor and the button are compared in screen coordinates, with the right
			// and bottom edges exclusive.
			Control pb = b.Parent;
			// The virutal location of beam grabber in the form
			System.Drawing.Point loc = pb.PointToScreen( b.Location );

			if ((cursor.X >= loc.X) && (cursor.X < (loc.X + b.Width)) &&  // Mouse past left and right borders
				(cursor.Y >= loc.Y) && (cursor.Y < (loc.Y + b.Height)) )  // Mouse past top and bottom borders
			{
				return true;
			}

			
			return false;

		}


        private void MoveFloater(System.Drawing.Point p, System.Windows.Forms.Control sender)
		{
			// A floater is created only on the first move that has a source control; moves from
			// the form itself just reposition an existing one.
			if (m_Floater == null && sender != null)
			{
				// Determine the name and the initial location based on the type of control called us
				System.Windows.Forms.Control pb = sender.Parent;
				
				System.Drawing.Point loc = pb.PointToScreen( sender.Location );	
				
				m_Floater = new Floater();
				m_Floater.Visible = false;
				m_Floater.Parent = this;
				m_Floater.Tag = sender; // Store the source control in the Tag
		
				m_Floater.Paint += new System.Windows.Forms.PaintEventHandler ( this.PaintFloater );
				
				Rectangle palRect;
					
				if (sender is HBPalette)
				{
					HBPalette pal = sender as HBPalette;
					 palRect = pal.GetItemRectangle(m_nPaletteIndex);
					loc.X += palRect.X;
					loc.Y += palRect.Y;

					
					m_Floater.Text = pal.Items[m_nPaletteIndex].ToString();
				}
				else
				{
					GrabButton pal = sender as GrabButton;
					m_Floater.Text=pal.Text;

					palRect = pal.ClientRectangle;

				}

				System.Drawing.Size sz = System.Windows.Forms.TextRenderer.MeasureText( m_Floater.Text, HBFontSmall);
				
				// The floater is centred horizontally over the source item, which is the palette
				// row or the grab button.
				loc.X += (palRect.Width - sz.Width) / 2;
				
				System.Drawing.Point parentLoc = this.PointToClient( loc );
				
				m_Floater.SetBounds( parentLoc.X, parentLoc.Y, sz.Width + 12, sz.Height + 2, System.Windows.Forms.BoundsSpecified.All );
				m_Floater.BackColor = FloaterColor;
				// The grab offset is kept, so the floater moves with the cursor without jumping to
				// its corner.
				m_Floater.MouseOffset = new System.Drawing.Point( p.X - loc.X, p.Y - loc.Y );
				m_Floater.Show();
				m_Floater.BringToFront();
				
			}

			if (m_Floater != null)
			{
				// Get current bounds, save off. We'll need these to refresh the "old" location of the floater 
				System.Drawing.Rectangle old = m_Floater.Bounds;

				// The old bounds are invalidated before the move, so the form repaints where the
				// floater used to be.
				this.Invalidate(old);
				System.Drawing.Point loc = this.PointToClient(p);
						
				// Adjust the loc to the mouse offset of the floater
				m_Floater.SetBounds(loc.X - m_Floater.MouseOffset.X, loc.Y - m_Floater.MouseOffset.Y, 0, 0, System.Windows.Forms.BoundsSpecified.Location );

				int unit, beam;
				for (unit=0;unit < BEAM_UNITS; unit++)
				{
					for (beam=0; beam < BEAMS_PER_UNIT; beam++)
					{
						int nIndex;
						nIndex = beam+ (unit*BEAMS_PER_UNIT);
						// The source button is never highlighted as a drop target.
						if (m_GrabButtons[nIndex] != m_Floater.Tag)
						{
							m_GrabButtons[nIndex].Highlight(CursorInButton(p, m_GrabButtons[nIndex]));
						}
							
					}
				}

				this.Update();


			}


 
		}

		private void PaintFloater(object sender, System.Windows.Forms.PaintEventArgs e)
		{

			Floater f = sender as Floater;

			Rectangle r = f.ClientRectangle;

			r = new Rectangle(r.Left, f.ClientRectangle.Top, f.Width - 1, f.Height - 1 );
		
			Pen p = new Pen( TextEnabledColor, 1 ); 
			SolidBrush b = new SolidBrush( TextEnabledColor );
			SolidBrush rb = new SolidBrush( FloaterColor );
		
		 	e.Graphics.DrawRectangle( p, r );
		 
			r.Inflate(-1,-1);

			e.Graphics.FillRectangle( rb, r);


			System.Drawing.StringFormat format = new System.Drawing.StringFormat();
			format.Alignment = System.Drawing.StringAlignment.Center;
			format.LineAlignment = System.Drawing.StringAlignment.Center;
			e.Graphics.DrawString( f.Text, HBFontSmall, b, r, format );

		}

		private int GetButtonIndex(GrabButton gb)
		{
			for (int i=0; i < TOTAL_BEAMS; i++)
			{
				if (gb == m_GrabButtons[i]) 
					return i;
			}
			return -1;

		}

		public void StartFloater(object sender, int nIndex)
		{
			m_bMovingFloater = true;
			m_nPaletteIndex = nIndex;



		}


		int[] PaletteMap = { 	0,2,4,6,1,3,5,7,8,10,12,14,9,11,13,15	};

		/// <summary>
		/// Palette rows list the sounds in a different order from the logical beams: within each
		/// group of eight, the first four palette entries map to even beams and the next four to
		/// odd beams. For example, palette 5 gives beam 3 and palette 12 gives beam 9. Any index
		/// outside 0 to 15 falls back to beam 0.
		/// </summary>
		private int Palette2Logical(int nPaletteIndex)
		{

			switch(nPaletteIndex)
			{

				case 0: return 0;
				case 1: return 2;
				case 2: return 4;
				case 3: return 6;

				case 4: return 1;
				case 5: return 3;
				case 6: return 5;
				case 7: return 7;

				case 8: return 8;
				case 9: return 10;
				case 10: return 12;
				case 11: return 14;

				case 12: return 9;
				case 13: return 11;
				case 14: return 13;
				case 15: return 15;
	  
			}
				return 	0;

		}


		public void ReleaseFloater(object sender)
		{
			if (m_Floater != null)
			{
				// search for what button we are dropping onto.
				int unit, beam;
				bool bDropped = false;

				for (unit=0;unit < BEAM_UNITS && !bDropped; unit++)
				{
					for (beam=0; beam < BEAMS_PER_UNIT && !bDropped; beam++)
					{
						int nIndex;
						nIndex = beam+ (unit*BEAMS_PER_UNIT);

						if ( (m_GrabButtons[nIndex] != m_Floater.Tag)  &&
							CursorInButton( System.Windows.Forms.Control.MousePosition , m_GrabButtons[nIndex] ))
						{
							// column 0: beams 1,2 --> 4
							// column 1: beams 3,4 --> 8
							bool bSwap = m_ActiveSong.Program.AreBeamsSwapped();
							// When the units are swapped, the drop target is shifted by one unit
							// before indexing the map, so with eight beams per unit and sixteen in
							// total, button 3 maps to slot 11 and button 11 wraps to slot 3.
							int nMapIndex = bSwap? (nIndex + BEAMS_PER_UNIT) % TOTAL_BEAMS : nIndex;

							// A non-negative palette index means the drag began on the palette; a
							// drag from a beam is expected to leave it negative.
							if (m_nPaletteIndex >= 0) // From Pallete
							{
								m_BeamMap[nMapIndex] = Palette2Logical(m_nPaletteIndex);
							}
							else // from another beam location
							{
								// get the beam button index of the floater
								int nFloaterIndex = GetButtonIndex((GrabButton)(m_Floater.Tag));

								if (bSwap)
								{
									// The dragged button's index gets the same one-unit shift as
									// the target, so the swap below exchanges the two slots in the
									// same frame of reference.
									nFloaterIndex += BEAMS_PER_UNIT;
									nFloaterIndex %= TOTAL_BEAMS;

								}


								
								// A drag between two beams exchanges their sound assignments
								// rather than copying, so no sound is lost or duplicated.
								int nTemp = m_BeamMap[nMapIndex];
								m_BeamMap[nMapIndex] = m_BeamMap[nFloaterIndex];
								m_BeamMap[nFloaterIndex] = nTemp;
							}
							// The undo snapshot is taken after the map has changed, then the
							// buttons and the back end are refreshed from the new map.
							AddUndo();
							UpdateBeams(true);
							UpdateBackEndBeamMap();
							m_GrabButtons[nIndex].Highlight(false);

							bDropped = true;
						}
					
					}

				}

				// The floater is always disposed on release, whether or not it landed on a button,
				// so the next drag starts a new one.
				m_Floater.Dispose();
				m_Floater = null;

			}
			// Clearing the flag here ends the drag even when no floater was ever created.
			m_bMovingFloater = false;

 		}

		protected override void OnMouseMove ( System.Windows.Forms.MouseEventArgs mevent )
		{
			if (m_bMovingFloater)
				MoveFloater(this.PointToScreen( mevent.Location ), null);


		}
		private void palette_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if (m_bMovingFloater)
			{
				// get the sender and Point
				HBPalette pal = (sender as HBPalette);
				if (pal != null)
				{
					MoveFloater(pal.PointToScreen(e.Location),pal);
					
				}
			}

		}

		// This is for the BeamsRemoteGrabGUI CopyButton to mimic the PallettePanel logic.
		private void buttonGrab_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if (m_bMovingFloater)
			{
				// get the sender and Point
				GrabButton gb = (sender as GrabButton);
				if (gb != null)
				{
					MoveFloater(gb.PointToScreen(e.Location),gb);
					
				}
			}


		}
		
		
		// Save a few important elements of the song for a preset file
		// an xml file, with 
		// 		beamMap values
		// 		tempo value	
		// 		master volume value
		public bool CreatePresetFile( Song s )
		{
			try
			{
				
				XmlDocument doc = new XmlDocument();
				XmlDeclaration xmldecl;            
                xmldecl = doc.CreateXmlDeclaration("1.0", null, "yes");
                XmlElement root = doc.DocumentElement;
                doc.InsertBefore(xmldecl, root);                
                XmlElement preset = doc.CreateElement("Preset");

				XmlElement song = doc.CreateElement("Song");				
				song.SetAttribute("Name",s.m_strFriendlyName);
				song.SetAttribute("GUID",s.m_strGUID);				
				preset.AppendChild(song); 				
				
				XmlElement master = doc.CreateElement("Master");
				
				master.SetAttribute("Tempo",s.m_fTempo.ToString());
				master.SetAttribute("Volume",s.m_nVolume.ToString());
				preset.AppendChild(master); 
				
				
				for (int n = 0; n < TOTAL_BEAMS; n++)
				{
					XmlElement beamMap = doc.CreateElement("BeamMap" + n.ToString());
					beamMap.SetAttribute("Map",s.m_BeamMap[n].ToString());
					preset.AppendChild(beamMap);
					
				}
				
				for (int i = 0; i < TOTAL_BEAMS; i++)
				{
					XmlElement bv = doc.CreateElement("Volume" + i.ToString());
					bv.SetAttribute("Vol",s.m_UserVolumes[i].ToString());
					preset.AppendChild(bv);
					
				}
				

				doc.AppendChild(preset);

				string strPath = s.m_strFilePath.Replace(FILEEXT_SONG, FILEEXT_PRESET);

				doc.Save(strPath);
				return true;
			}
			catch 
			{
				return false;
			}

		}
		public void DeletePresetFile( Song s )
		{
			try
			{
			
				string str = s.m_strFilePath.Replace( FILEEXT_SONG , FILEEXT_PRESET );
				File.Delete(str );
				
			}
			catch
			{
			}

		}




		public void OnTimerEvent(object source, System.Timers.ElapsedEventArgs e)
		{
			try{
            // The timer runs on a thread-pool thread, so the handler is marshalled to the UI
            // thread with Invoke. Exceptions raised while the form is closing are swallowed here.
            this.Invoke(new OnTimerDelegate(TimerEventHandler));
			}catch{}
		}

		public void OnPlaybackTimerEvent(object source, System.Timers.ElapsedEventArgs e)
		{

			try{
            this.Invoke(new OnPlaybackTimerDelegate(PlaybackTimerEventHandler));
			}catch{}
		}

		public void PlaybackTimerEventHandler() 
		{ 

			// The timer is stopped first so the simulated Play click fires only once per arm.
			m_PlaybackTimer.Stop();
			buttonPlay.PerformClick();
		}

		// Polled once a second to update button states, beams, and SongPosition/Time
		// If Flame is not On, This function mostly only will poll the s_Global variable to 
		// determine if any Memory stuff has been touched, like the PreviewButton of the rack panel


        public void TimerEventHandler()
	    {
		    try
		    {
			
			    this.SuspendLayout();
			    if ((FlameOn) && (m_ActiveSong != null) && (m_ActiveSong.State == Song.states.SS_WAITING_FOR_PROGRAM))
            {
				    m_ActiveSong.Program.DoRecord();
				    m_ActiveSong.Program.DoRecord();
				    UpdateBeamLabels(false);					

				    bool bSwap = m_ActiveSong.Program.AreBeamsSwapped();
				    // The unit buttons are redrawn only when the swap state actually changes,
				    // rather than on every tick.
				    if (bSwap != bLastSwappedState)
				    {
					    bLastSwappedState = bSwap;
					    SwapUnitButtons();
				    }

                    for (int unit = 0; unit < BEAM_UNITS; unit++)
					    for (int beam = 0; beam < BEAMS_PER_UNIT; beam++)
					    {
					    	
						    int nBeamIndex = beam + unit * BEAMS_PER_UNIT;	
					
						    if (m_LaserBeams[nBeamIndex].Assigned)
						    {

							    // The logical beam is split into a unit and a beam within that
							    // unit by repeated subtraction. For example, 13 gives unit 1, beam
							    // 5.
							    int logBeam = Physical2Logical(m_BeamMap, nBeamIndex, bSwap);
							    int nUnit=0;
							
							    while (logBeam >= BEAMS_PER_UNIT) 
							    {
									  logBeam -= BEAMS_PER_UNIT;
									  nUnit +=1;
							    }
                                bool bBeamState = m_ActiveSong.Program.BeamPlaying(nUnit, logBeam);

						
							    if (bBeamState)
							    {
								    if (m_LaserBeams[nBeamIndex].State != LaserBeam.states.LS_GREEN)
								    {
									    m_LaserBeams[nBeamIndex].State = LaserBeam.states.LS_GREEN;
									
								    }
								    // Only these four physical beams have their own status button,
								    // so every other index has no matching case and only the laser
								    // display changes.
								    switch(nBeamIndex)
								    {
									    case 06:
									    {
										    if (buttonBeam7.State != HBMainWin.ButtonStates.BS_ACTIVE)
											    buttonBeam7.State = HBMainWin.ButtonStates.BS_ACTIVE;
									    }
									    break;
									    case 07:
									    {
										    if (buttonBeam8.State != HBMainWin.ButtonStates.BS_ACTIVE)
											    buttonBeam8.State = HBMainWin.ButtonStates.BS_ACTIVE;
									    }
									    break;
									    case 14:
									    {
										    if (buttonBeam17.State != HBMainWin.ButtonStates.BS_ACTIVE)
											    buttonBeam17.State = HBMainWin.ButtonStates.BS_ACTIVE;
									    }
									    break;
									    case 15:
									    {
										    if (buttonBeam18.State != HBMainWin.ButtonStates.BS_ACTIVE)
											    buttonBeam18.State = HBMainWin.ButtonStates.BS_ACTIVE;
									    }
									    break;


								    }
							    }
							    else
							    {
									    
								    if (m_LaserBeams[nBeamIndex].State != LaserBeam.states.LS_RED)
								    {
									    m_LaserBeams[nBeamIndex].State = LaserBeam.states.LS_RED;								

								    }

									    
								    switch(nBeamIndex)
								    {
									    case 06:
									    {
										    if (buttonBeam7.State != HBMainWin.ButtonStates.BS_READY)

											    buttonBeam7.State = HBMainWin.ButtonStates.BS_READY;
									    }
									    break;
									    case 07:
									    {
										    if (buttonBeam8.State != HBMainWin.ButtonStates.BS_READY)
											    buttonBeam8.State = HBMainWin.ButtonStates.BS_READY;
									    }
									    break;
									    case 14:
									    {
										    if (buttonBeam17.State != HBMainWin.ButtonStates.BS_READY)
											    buttonBeam17.State = HBMainWin.ButtonStates.BS_READY;
									    }
									    break;
									    case 15:
									    {
										    if (buttonBeam18.State != HBMainWin.ButtonStates.BS_READY)
											    buttonBeam18.State = HBMainWin.ButtonStates.BS_READY;
									    }
									    break;

										
								    }
							    }


						    }
					    }

				    // Get the song position
				    string sectionName = m_ActiveSong.Program.GetCurrentSectionName();

				    // An empty section name must be seen on five consecutive ticks before it
				    // replaces the label. Shorter blank readings keep the previous text, and any
				    // non-empty value resets the count and shows at once.
				    if (sectionName !=		this.labelSongPos.Text)
				    {
					    // Apply some smoothing here -- reading a blank string even for a few
					    // Seconds returns blank for a few samples -- Keep the old string around
					    if (sectionName == string.Empty)
						    nSectionNameCount++;
					    else
						    nSectionNameCount=0;

					    // A count of 0 means a non-empty value just arrived; 5 or more means the
					    // blank reading has persisted long enough to be shown.
					    if ((nSectionNameCount==0) || (nSectionNameCount>= 5))
					    {

						    this.labelSongPos.Text = sectionName;

					    }

				    }


				    string sectionTime = m_ActiveSong.Program.GetCurrentSectionTime();
				    if ( sectionTime != this.labelSectionTime.Text)
				    {
						    
					    // Apply some smoothing here -- reading a blank string even for a few
					    // Seconds returns blank for a few samples -- Keep the old string around
					    if (sectionTime == string.Empty)
						    nSectionTimeCount++;
					    else
						    nSectionTimeCount=0;


					    if ((nSectionTimeCount==0) || (nSectionTimeCount>= 5))
					    {
						    this.labelSectionTime.Text = sectionTime;
					    }

				    }

				    string strTimeTotal = m_ActiveSong.Program.GetCurrentTimeTotal();
				    if (strTimeTotal != this.labelSongTime.Text)
				    {
					    // Apply some smoothing here -- reading a blank string even for a few
					    // Seconds returns blank for a few samples -- Keep the old string around
					    if (strTimeTotal == string.Empty)
						    nSongTimeCount++;
					    else
						    nSongTimeCount=0;


					    if ((nSongTimeCount==0) || (nSongTimeCount>= 5))
					    {
						    this.labelSongTime.Text = strTimeTotal;

					    }
						
				    }

				    // Get The Tempo
				    int nTempo = (int)(m_ActiveSong.Program.GetTempoBPM() + 0.5);
				    textBoxMainTempo.Text = nTempo.ToString();

				    // The slider is not pushed from the program while the layout view is showing.
				    if (!s_bViewLayout)
				    {
					    int nVolSlider = MasterVolumeToSlider();
					    if (sliderVolume.SliderValue != nVolSlider)
					    {
						    sliderVolume.SliderValue = nVolSlider;
						    SliderToMasterVolume();
					    }
				    }

				    // determine the record/preview button states:
				    uint nState = m_ActiveSong.Program.GetRecordState();

				    // Button states are rewritten only when the record state changes. Setting the
				    // last state to 0xFFFFFFFF on song open forces the first tick to apply them.
				    if (m_LastRecordState != nState)
				    {
					    switch (nState)
					    {
					    case 0 : // garbage states
						    {
							    buttonRecord.State = HBMainWin.ButtonStates.BS_DISABLED;
							    buttonPlay.State = HBMainWin.ButtonStates.BS_DISABLED;
                                buttonSave.State = HBMainWin.ButtonStates.BS_DISABLED;								
						    }
						    break;
					    case 1: // Waiting for Record file 
						    {
							    buttonRecord.State = HBMainWin.ButtonStates.BS_READY;
							    buttonPlay.State = m_ActiveSong.Program.HaveRecordFile()? HBMainWin.ButtonStates.BS_READY: HBMainWin.ButtonStates.BS_DISABLED;
                                buttonSave.State = m_ActiveSong.Program.HaveRecordFile()? HBMainWin.ButtonStates.BS_READY : HBMainWin.ButtonStates.BS_DISABLED;								
							
						    }
						    break;
					    case 2:	// Recording
						    {
							    buttonRecord.State = HBMainWin.ButtonStates.BS_ACTIVE;
							    buttonPlay.State = HBMainWin.ButtonStates.BS_DISABLED;
                                buttonSave.State = HBMainWin.ButtonStates.BS_DISABLED;								
						    }
						    break;
					    case 3: // CueTrack Playing
						    {
							    buttonRecord.State = HBMainWin.ButtonStates.BS_DISABLED;
							    buttonPlay.State = HBMainWin.ButtonStates.BS_ACTIVE;
                                buttonSave.State = HBMainWin.ButtonStates.BS_DISABLED;                                
							    
						    }
						    break;
					    default:
						    break;
					    }

					    m_LastRecordState = nState;		
				    }


			    } 

				    
				    // Next and previous requests from the hardware are handled on every tick, even
				    // when the beams are off, and only while the matching playlist button is
				    // enabled.
				    switch(s_Global.ReadProgramIncrement())
				    {
				    case 1: // Next
				    {
					    if(buttonPlaylistNext.Enabled)
						    buttonPlaylistNext.PerformClick();
				    }
					    break;
				    case -1: // Previous
				    {
					    if (buttonPlaylistPrev.Enabled)
						    buttonPlaylistPrev.PerformClick();
				    }
					    break;
                    default:
					    break;
				    }
			

		    }
		    catch
		    {
		     
		    }
		    finally
		    {
				// Layout is resumed in the finally block so that a failure anywhere in the tick
				// cannot leave the form suspended.
				this.ResumeLayout();


				// When the controls are touched, a running screen saver is dismissed with a
				// keystroke. Otherwise, if the app manages the saver, writing back the current
				// timeout restarts its countdown.
				if(s_Global.TouchedControls())
				{
					if (GetScreenSaverRunning())
					{	// Send a key to get it back
						System.Windows.Forms.SendKeys.Send("{BREAK}");
					}
					else
						if (m_bScreenSaverActive)
					{

						SetScreenSaverTimeout(GetScreenSaverTimeout());

					}


				}
			
		    }
	    }

		// Delay the ON display of the LED light.
		private void m_LEDDelayTimer_Tick(object sender, System.EventArgs e)
		{
			m_LEDDelayTimer.Stop();
			s_Global.SetLEDDisplay( 2 );

		}

		public void SetWaitCursor( bool bSet ) 
		{
			if (bSet) 
			{
				this.Cursor = Cursors.WaitCursor;
				m_LEDDelayTimer.Start();
			}	
			else
			{

				m_LEDDelayTimer.Stop();
				this.Cursor = Cursors.Default;
				s_Global.SetLEDDisplay( 1 ); // Device in normal mode
			}
		}

		public void OnSongOpened(Song s)
		{

			// Close out a loading Splash form if it exists
			if( s_jalvaroLaunchingWnd != null)
			{
				s_jalvaroLaunchingWnd.Close();
				s_jalvaroLaunchingWnd = null;
				Registration.CheckRegistration(false);
			}

			// Make sure this callback is the the active song, not from a unload request
			if	(m_ActiveSong != null && s != m_ActiveSong) return;
			if ((m_ActiveSong != null) && (m_ActiveSong.Program != null))
			{
				// Make sure flame engine is in playback mode
				m_ActiveSong.Program.SetEditing(false);
				
				if (m_ActiveSong.State == Song.states.SS_WAITING_FOR_PROGRAM)
				{
					m_Timer.Stop(); // Stop playback timer until music starts
							
					// Set the Volume to zero 		
					m_ActiveSong.Program.SetMasterVolume(-PROGRAM_VOLUME_RANGE);
					m_ActiveSong.ActivateProgram(false); // Activate in a muted state
					m_ActiveSong.DeactivateProgram(false);// Deactivate but pause for playback delay

					bool bCustomLayout;
					
					bCustomLayout = m_ActiveSong.HasCustomLayout();
					bool bUseSongPreset = bCustomLayout;

					
					if (m_nPlaylistIndex >= 0)
					{
						// A song's own preset is used only when it has a custom layout and, inside
						// a playlist, the playlist entry allows presets.
						bUseSongPreset = (m_ActivePlaylist.UseSongPreset(m_nPlaylistIndex) ? bCustomLayout : false);
						// Program numbers passed to the global state are 1-based: the playlist
						// position plus one, or 1 for a single song.
						s_Global.SetActiveProgram(m_ActiveSong.Program, (m_nPlaylistIndex + 1));
					}
					else
					{
						// A single song opened
						s_Global.SetActiveProgram(m_ActiveSong.Program, 1);
					}

					// Get the factory volumes
					for (int v=0; v < TOTAL_BEAM_ASSIGNMENTS; v++)
					{
						// Assignment indices up to the autoplay slot belong to unit 0; higher ones
						// belong to unit 1, rebased to start at 0. For example, index autoplay+1
						// reads unit 1, slot 0.
						int unit = (v > BEAM_AUTOPLAY)? 1 : 0;
						int vol =   (unit == 1)? (v-(BEAM_AUTOPLAY + 1)) : v;

						m_BeamFactoryVolumes[v] = m_ActiveSong.Program.GetBeamVolume(unit, vol );

					}


					// Get the user Volumes from THIS song.
					for (int v=0;v < TOTAL_BEAMS; v++)
					{
						m_BeamUserVolumeOffsets[v] = m_ActiveSong.m_UserVolumes[v];
					}

					// VIEW LAYOUT
					//
					// There are these possible settings the the m_ActiveSong
					// 1. m_BeamMap slots set to -1: This means load the layout from the factory files
					// 2. m_BeamMap slots set to a preset value: This means used factory PLUS a user preset
					
					// 3. Any combination of the above
					//
					// There are different views of the layout, too, which are governed in variables
					//
					// m_bViewCustomLayout	In the layout view, view the custom layout (from preset)
					// m_bViewAlt			In the swap mode.
					// m_bViewSavedAlt		State of the above swap mode variable
					// 


					if ( bUseSongPreset )
					{
						// default view mode in a song that has a preset is the preset itself.

						m_bViewCustomLayout = true;
						for (int b=0; b < TOTAL_BEAMS; b++)
						{
							m_BeamMap[b] = m_ActiveSong.m_BeamMap[b];
						}

						// automatcally set master tempo and voume if the song has a pres

						m_ActiveSong.Program.SetMasterTempo(m_ActiveSong.m_fTempo);
						m_ActiveSong.Program.SetVolume(m_ActiveSong.m_nVolume);
						
					}
					else
					{
						m_bViewCustomLayout = false; // View the factory layout, not the custom preset.

						// One program channel is shared to play any number of songs (Playlists)
						// so we need to reset these in case a previous song set them.
						// The a song with a preset will set the values
						ResetBeamMap(m_BeamMap);
                        
						
					}

					// Restore the master volume
					m_ActiveSong.Program.SetMasterVolume(m_nUserMasterVolume);
		
					// Update the tempo readout and the volume slider
					int nCMDTempo = (int)(m_ActiveSong.Program.GetTempoBPM() + 0.5);
					textBoxMainTempo.Text = nCMDTempo.ToString();

					sliderVolume.SliderValue = MasterVolumeToSlider();

								

					m_LastRecordState = 0xFFFFFFFF;
					UpdateBeamLabels(true);
					UpdateBeamVolumes();
					UpdateBackEndBeamMap();
					
					DisplaySongTitle();
		
					// The song has been loaded from scratch
					// Save It
					SaveLastSong();
						
						
				}
				else
				{
					m_ActiveSong = null;
					MessageBox.Show( "There was an error loading song " + s.ToString());
				}
			}


			// Restart the playback timer
		
			m_Timer.Start();
			// May as well repaint it now, rather than waiting for the timer subroutine to refresh it
			this.Update();
			System.Threading.Thread.Sleep(0);	// Give some cycles to process the windows messages
			EnablePlaylistAccess( true );

				
			// Beams are turned back on if they were on before the load, or if this is the very
			// first song.
			if (s_bFlameWasOn)
				UpdatePowerButton(true);
			else
				UpdatePowerButton(s_bFirstSongLoaded);


			ActivateBeams(s_bFirstSongLoaded || s_bFlameWasOn);
			SetWaitCursor(false);
			s_bFirstSongLoaded = false;

			// if it is in a playlist, start loading the songs on both sides so Next/Prev will seem instantaneous
			LoadNextPrevSong();

		}



		// Open a Song for playing. (not enough memory to allow multiple songs open)
		public void OpenSongForPlaying(Song s, bool blnReloading)
		{
			if (s == null) return;
			// FlameOn is captured before the beams are deactivated, because deactivating clears it
			// and the saved value decides whether to re-enable them once the song opens.
			s_bFlameWasOn = FlameOn;	// Save off the state of FlameOn, because ActivateBeams(false) will set it false.

			EnablePlaylistAccess( false );  // disabled transport stuff, Menus, etc
			labelProgram.ForeColor = TextEnabledColor; 
			labelProgram.Text = ( (blnReloading) ? "Reloading " : "Loading ") + s.ToString() + "...";
			SetWaitCursor(true); 

			s_Global.SetActiveProgram(null, 0);
			ActivateBeams(false);							// Stop Lasers from playing

			// The active song is cleared while loading so that the timer and callbacks skip it
			// until OnSongOpened runs.
			m_ActiveSong = null;							// Kills callback functions snooping about m_ActiveSong variable
			ClearLabels(false);
			UpdatePowerButton(false);						// High voltage light is off while song is loading
			m_bViewCustomLayout = false;
			this.Update();

			// Free everything up to make room for this one!
			if (!blnReloading)
				UnloadSongs(s);

			m_ActiveSong = s;

			switch (m_ActiveSong.State)
			{
                //not Loaded, Song not found, Unloaded Song
				case Song.states.SS_SONG_NOT_LOADED:	
                case Song.states.SS_SONG_NOT_FOUND:	
                case Song.states.SS_SONG_UNLOADED:
				{
					// Async loads
					//
					// When the loading is finished (or immediatly if already loaded) the OnSongOpened event is fired

					m_ActiveSong.LoadSong( System.Threading.ThreadPriority.Normal );

				}
				break;
                //WAITING_FOR_PROGRAM
				case Song.states.SS_WAITING_FOR_PROGRAM:
				{
					// An already loaded program skips the asynchronous load and opens at once.
					this.OnSongOpened( m_ActiveSong );
				}
				break;

			}
		}

		// Called when Quitting app
		public void UnloadAll()
		{

			m_Timer.Stop(); // Kill the timer that snoops m_ActiveSong
		
			s_Global.SetActiveProgram(null, 0);
			m_ActiveSong = null;
			m_ActivePlaylist = null;
			m_nPlaylistIndex = -1;

			foreach(Song s in m_SongLibrary)
			{
				s.UnloadProgram();
			}

			SetupVideo(false);

			m_Timer.Start(); // Restart the timer that snoops m_ActiveSong

		}

		// Call to unload when opening a song not in the playlist
		public void UnloadSongs(Song sException)
		{
			if (m_ActivePlaylist == null)
			{

				foreach(Song s in m_SongLibrary)
				{
					if (sException == null || s != sException)
						s.UnloadProgram();
				}

			}
			else if (m_nPlaylistIndex >= 0)
			{

				// The previous and next indices wrap around the playlist ends, so in a list of 5
				// songs, position 0 has a previous of 4 and position 4 has a next of 0.
				int index				=	m_nPlaylistIndex;
				int indexPrev			=	m_nPlaylistIndex - 1;
				if (indexPrev < 	0)	indexPrev =	m_ActivePlaylist.Count - 1;
				int indexNext			=	m_nPlaylistIndex + 1;
				if (indexNext >=	m_ActivePlaylist.Count) indexNext = 0;
				
				foreach(Song s in m_SongLibrary)
				{
					// The front end firmware currently (MCB V11.011) is limited to about 
					// 14 programs before the tank can seg fault after a reloadProgram.
					// I have limited the Unload time to be at least the next and 
					// prev songs within the playlist.

					if (m_ActivePlaylist.Contains(s))
					{
						// Only the current song and its two neighbours stay loaded, paused without
						// a delay, so the playlist can step either way at once. Every other song
						// is unloaded.
						if ((m_ActivePlaylist[index]	!= s) &&
							(m_ActivePlaylist[indexPrev]!= s) &&
							(m_ActivePlaylist[indexNext]!= s))
						{
							s.UnloadProgram();
						}
						else
						{
							// Deactivate with No Pause
							s.DeactivateProgram(true);
						}

					}
					else
					{
						s.UnloadProgram();
					}



				}

			}
		}

		private void LoadNextPrevSong()
		{
			// A negative index means there is no playlist position, so there is nothing to
			// preload.
			if (m_nPlaylistIndex < 0) return; // Happens when a long loads

			// Load Next and Prev
			int indexPrev			=	m_nPlaylistIndex - 1;
			if (indexPrev < 	0)	indexPrev =	m_ActivePlaylist.Count - 1;
			int	indexNext			=	m_nPlaylistIndex + 1;
			if (indexNext >=	m_ActivePlaylist.Count) indexNext = 0;

			// Neighbours are preloaded at below-normal priority so they do not slow the current
			// song.
			int nState = m_ActivePlaylist[indexNext].State;
			if (nState == Song.states.SS_SONG_NOT_LOADED || nState == Song.states.SS_SONG_UNLOADED)
				m_ActivePlaylist[indexNext].LoadSong(   System.Threading.ThreadPriority.BelowNormal );
			
			switch (m_ActivePlaylist[indexPrev].State)
			{
				case Song.states.SS_SONG_NOT_LOADED:	
				case Song.states.SS_SONG_UNLOADED:
				{
					// Async loads
					m_ActivePlaylist[indexPrev].LoadSong(   System.Threading.ThreadPriority.BelowNormal );

				}
				break;
			
			}
		}

		/// <summary>
		/// Activates or Deactivates the video window if the song can support it
		/// </summary>
		/// <param name="bActive"></param>
		public void SetupVideo(bool bActive)
		{

		try
		{
				if (bActive == true &&
					m_ActiveSong != null && m_ActiveSong.Program != null &&m_ActiveSong.Program.HasVideo())
				{
				ReadVideoRegistrySettings();

				if (m_VideoWindow == null)
				{
					m_VideoWindow = new VideoWindow();
				}

				// The height is kept and the width is derived from the program's aspect ratio,
				// rounded; for example, a height of 360 at 16:9 gives a width of 640.
				m_VideoWindow.AspectRatio = (float)m_ActiveSong.Program.GetPreferredVideoWidth()/
											(float)m_ActiveSong.Program.GetPreferredVideoHeight();
			
				m_VideoWindow.Owner = this;
				m_VideoWindow.MainWin = this;
				m_VideoWindow.Text = m_ActiveSong.m_strFriendlyName;
				m_nVideoWidth =( (int)( (float)m_nVideoHeight * m_VideoWindow.AspectRatio + 0.5));
				m_VideoWindow.SetDesktopBounds(m_nVideoLeft, 
					m_nVideoTop, 
					m_nVideoWidth, 
					m_nVideoHeight );
				m_VideoWindow.Show();
				// The handle is passed as a 32-bit value.
				m_ActiveSong.Program.SetVideoOwner((uint)((int)m_VideoWindow.Handle),
					m_VideoWindow.ClientSize.Width,
					m_VideoWindow.ClientSize.Height );

				// Activation Video does not turn beams on, but it will Tell front end 
				// to start looking for new beam changes.
				//
				// This call also puts the Mediaplayer in an inactive state for now.
				m_ActiveSong.Program.StopSong();
			}
			else
			{
				// StopSong() also stops the video
				if (m_VideoWindow != null)
					m_VideoWindow.Hide();

			}


		}
		catch
		{
		}
}
		private void ShowVideoWindow(bool bShow)
		{
			if (m_VideoWindow == null)
				return;

			try
			{

				if (m_ActiveSong != null && m_ActiveSong.Program != null && m_ActiveSong.Program.HasVideo() )
				{

					if (bShow && !m_VideoWindow.Visible)
					{
						m_VideoWindow.Show();
					}
					else if (!bShow)
					{
						m_VideoWindow.Hide();
					}
				}
				else 
				{
				m_VideoWindow.Hide();
				}
			}
			catch
			{

			}
		}
		// Called by VideoWindow when a resize is completed
		public void OnVideoResizeEnd()
		{
			// The placement is saved only in the normal window state, so maximized or minimized
			// bounds are never stored.
			if (m_VideoWindow.WindowState == FormWindowState.Normal)
				SaveVideoRegistrySettings();

		}

		// called by VideoWindow when it closes
		public void OnVideoClosed()
		{
			m_ActiveSong.Program.DeactivateVideo();
			m_VideoWindow = null;
		}
		

		public void OnVideoSizeChanged()
		{
			m_ActiveSong.Program.ResizeVideo(m_VideoWindow.ClientSize.Width,
											 m_VideoWindow.ClientSize.Height);

			if (m_VideoWindow.WindowState == FormWindowState.Normal)
				SaveVideoRegistrySettings();

		}

		// called by VideoWindow when it moves
		public void OnVideoLocationChanged()
		{
			if (!m_ActiveSong.Program.VideoPlaying())
				m_ActiveSong.Program.RefreshVideo();

			if (m_VideoWindow.WindowState == FormWindowState.Normal)
				SaveVideoRegistrySettings();

		}

		private void ReadVideoRegistrySettings()
		{
			// Set Defaults
			m_nVideoTop		= 	System.Windows.Forms.SystemInformation.WorkingArea.Bottom - DEFAULT_VIDEO_HEIGHT; 
			m_nVideoLeft	=	System.Windows.Forms.SystemInformation.WorkingArea.Right- DEFAULT_VIDEO_WIDTH;
			m_nVideoWidth	=	DEFAULT_VIDEO_WIDTH;
			m_nVideoHeight	=	DEFAULT_VIDEO_HEIGHT;

			try
			{

				RegistryKey cbKey = Registry.CurrentUser.OpenSubKey("Software");
				RegistryKey jalvaroKey = cbKey.OpenSubKey("Jalvaro");
				
				m_nVideoTop		= (int)jalvaroKey.GetValue("VideoTop"	, m_nVideoTop);
				m_nVideoLeft	= (int)jalvaroKey.GetValue("VideoLeft", m_nVideoLeft);
				m_nVideoWidth	= (int)jalvaroKey.GetValue("VideoWidth", m_nVideoWidth);
				m_nVideoHeight	= (int)jalvaroKey.GetValue("VideoHeight", m_nVideoHeight);

			}
			catch
			{
			}

		}

		// Saves the placement of the video window
		public void SaveVideoRegistrySettings()
		{
			// The fields are updated before the registry write, so the next show uses the new
			// placement even if the write fails.
			m_nVideoTop		= m_VideoWindow.DesktopLocation.Y;
			m_nVideoLeft	= m_VideoWindow.DesktopLocation.X;
			m_nVideoWidth	= m_VideoWindow.DesktopBounds.Width;
			m_nVideoHeight	= m_VideoWindow.DesktopBounds.Height;


			try
			{
				// if a registry key does not exist, it will create one, (RW Privellege only) 
				RegistryKey cbKey = Registry.CurrentUser.CreateSubKey("Software");
				RegistryKey jalvaroKey = cbKey.CreateSubKey("Jalvaro");


				jalvaroKey.SetValue("VideoTop"	,m_nVideoTop, RegistryValueKind.DWord);
				jalvaroKey.SetValue("VideoLeft"	,m_nVideoLeft, RegistryValueKind.DWord);
				jalvaroKey.SetValue("VideoWidth"	,m_nVideoWidth, RegistryValueKind.DWord);
				jalvaroKey.SetValue("VideoHeight"	,m_nVideoHeight, RegistryValueKind.DWord);
			}
			catch
			{
			}



		}






		// Detect OS 32 or 64 bit
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern uint GetSystemWow64Directory([Out] StringBuilder lpBuffer, uint nSize); 

		public static bool Is64Bit()
		{
			StringBuilder sb = new StringBuilder(260);
			// This call returns 0 on a 32-bit OS, which has no WOW64 directory, and a nonzero path
			// length on a 64-bit OS.
			uint rc = GetSystemWow64Directory(sb, 260);

			// In a 32 bit OS, rc=0
			// in a 64 bit OS, it will get the direcory
			return (rc > 0) ? true : false;

				
		}


		// Screen saver management
		
		[StructLayout(LayoutKind.Sequential)]
			public struct POINTAPI
		{
			public int x;
			public int y;
		}

	

		
		[DllImport("user32")]
		public static extern int SystemParametersInfo(int uAction, int uParam, ref int pvParam , int fuWinIni);

		[DllImport("user32")]
		public static extern int SystemParametersInfo(int uAction, int uParam, ref bool pvParam , int fuWinIni);


		/// <returns>Screen Saver Active</returns>
		public static bool GetScreenSaverActive() 
		{
			bool Active = false;
			SystemParametersInfo(16,0, ref Active, 0);	
			return Active;
		}
		/// <returns>Screen Saver Running</returns>
		public static bool GetScreenSaverRunning()
		{
			bool Running = false;
			SystemParametersInfo(SPI_GETSCREENSAVERRUNNING,0,ref Running,0);
			return Running;
		}
		/// <returns>Screen saver time-out, in seconds</returns>
		public static int GetScreenSaverTimeout()
		{
			int Timeout = 0;
			SystemParametersInfo(14,0, ref Timeout, 0);
			return(Timeout);
		}
		/// <summary>
		/// Sets whether the screen saver is enabled.
		/// </summary>
		/// <param name="Active"></param>
		public static void SetScreenSaverActive(int Active) 
		{
			int Timeout = 0;
			SystemParametersInfo
				(17,       // Action to take -- here, to set whether screen saver is enabled
				Active,    // 0 - disable, 1 - enable
				ref Timeout, // to specify change, must be set to 0
				2);       // Change is written
			return;
		}

		/// <summary>
		/// Sets the screen saver time-out.
		/// </summary>
		public static void SetScreenSaverTimeout(int nTimeout)
		{
			int Timeout = 0;
			SystemParametersInfo(SPI_SETSCREENSAVERTIMEOUT,	// Action to take -- here, to set the time-out
						nTimeout,    // Time-out value, in seconds
						ref Timeout, // to specify change, must be set to 0
						2);       // Persist the change in the user profile.
			return;
		}


		/// <summary>
		/// Converts a physical button index to the logical beam it plays. With the swap on, both
		/// the slot and its value are shifted by one unit with wraparound. For example, with eight
		/// beams per unit and an identity map, n = 2 reads slot 10, whose value 10 minus 8 gives 2.
		/// </summary>
		public static int Physical2Logical(int[] map, int n, bool bSwap)
		{
			if (bSwap)
			{
				int nSwap = n + BEAMS_PER_UNIT;
				if (nSwap >= TOTAL_BEAMS)
					nSwap -= TOTAL_BEAMS;

				// A negative result wraps back into range; for example, a stored 3 minus 8 gives
				// -5, and adding 16 gives 11.
				int nVal = map[nSwap] - BEAMS_PER_UNIT;
				if (nVal<0) 
					nVal+= TOTAL_BEAMS;

				return nVal;
			}

			return map[n];



		}
						

		public static void ResetBeamMap(int[] map)
		{
			for (int b=0; b < TOTAL_BEAMS; b++)
			{
				// An identity map means each physical beam plays the logical beam of the same
				// index.
				map[b] = b;
			}
		}
		

		
		public static void ResetVolumes(int[] volumes)
		{
			for (int b=0, nLen = volumes.Length; b < nLen; b++)
			{
				volumes[b] = 0;
			}
		}

	}

}
