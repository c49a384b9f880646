/*
 * Publishes the current song into target folders for iOS and Windows, and converts its segment
 * files to MIDI through native DLL calls. SetSourcePath must run before the dialog is shown,
 * because PublishDlg_Shown lists the song's media files from that path and fills the folder boxes
 * from the registry. A publish pass copies the song flat into a fresh temp folder and compresses
 * its .wav files to .mp3 when the pass's compress box is set. It then encrypts the checked files,
 * rewrites the single .hb song XML for the platform and copies the result to the target folder.
 * UnpackSong is static and reverses encryption and compression into a temp copy of a song.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace GalnoFen
{
    public partial class PublishDlg : Form
    {
        /// <summary>
        /// Pass numbers for the publish loop, which runs iOS first and then Windows; the XML step
        /// compares against the literals 0 and 1, so these values must stay as they are.
        /// </summary>
        private const int PASS_IOS = 0;
        private const int PASS_WINDOWS = 1;

        /// <summary>
        /// Song folder with trailing backslashes removed and any RuntimeFiles level stepped up.
        /// SetSourcePath sets it, and the Shown handler, publish and convert read it.
        /// </summary>
        private string m_strSourcePath;

        public delegate void UpdateStatusDelegate(string strStatus);
        /// <summary>
        /// The Shown handler is hooked here rather than run now, so the file list is built only
        /// after the caller has had a chance to call SetSourcePath.
        /// </summary>
        public PublishDlg()
        {
            InitializeComponent();
            Shown += new EventHandler(PublishDlg_Shown);
            listViewEncryption.ListViewItemSorter = new ListViewItemComparer();
        }

        /// <summary>
        /// The four imports from this DLL return 0 on success and a non-zero code otherwise. The
        /// code treats any non-zero value as a failure and prints it.
        /// </summary>
        [DllImport("JalvaroEncryptEncodingDll.dll",
            CharSet = CharSet.Auto)]
        static extern uint JalvaroEncode(String strInfile, String strOutfile, ref uint sampleCount, ref uint sampleRate);

        [DllImport("JalvaroEncryptEncodingDll.dll",
            CharSet = CharSet.Auto)]
        static extern uint JalvaroEncrypt(String strInfile, String strOutfile);

        [DllImport("JalvaroEncryptEncodingDll.dll",
            CharSet = CharSet.Auto)]
        static extern uint JalvaroDecode(String strInfile, String strOutfile);

        [DllImport("JalvaroEncryptEncodingDll.dll",
            CharSet = CharSet.Auto)]
        static extern uint JalvaroDecrypt( String strInfile, String strOutfile);

        /// <summary>
        /// Both converter imports return int, and buttonConvert_Click treats 0 as success.
        /// </summary>
        [DllImport("SgtToMidiConverter.dll",
            CharSet = CharSet.Auto)]
        static extern int JalvaroConvertSongWithSgtFiles(String strSourcePath, String strDestDir);

        [DllImport("SgtToMidiConverter.dll",
            CharSet = CharSet.Auto)]
        static extern int JalvaroConvertSgtToMidiFile(String strSourcePath, String strDestPath, int startTime, int endTime);

        /// <summary>
        /// Orders list rows by their size sub-item, parsed as an integer, with the largest first.
        /// </summary>
        private class ListViewItemComparer : System.Collections.IComparer
        {
            int col;
            public ListViewItemComparer()
            {
                col = 1;
            }
            /// <summary>
            /// Returns -1 when x is larger, so larger sizes sort first. For sizes 2048 and 512, the
            /// 2048 row comes before the 512 row.
            /// </summary>
            public int Compare(object x, object y)
            {
                int itemA = Convert.ToInt32(((ListViewItem)x).SubItems[col].Text);
                int itemB = Convert.ToInt32(((ListViewItem)y).SubItems[col].Text);
                if (itemA > itemB) return -1;
                if (itemB > itemA) return 1; ;
                return 0;
            }
        }

        /// <summary>
        /// Compares the lowercased extension with a fixed list, so "Loop.WAV" counts as a media
        /// file. A name with no extension gives "" and returns false. .aud is not in the list, so
        /// .aud files never become encryption rows.
        /// </summary>
        private bool IsMediaFile(string filePath)
        {
			string strExt = System.IO.Path.GetExtension(filePath).ToLower();
			if( strExt == ".wav" || strExt == ".mp4" || strExt == ".mid" || strExt == ".mp3" ||
                strExt == ".mp2" || strExt == ".mpg" || strExt == ".mpe" || strExt == ".mov" ||
                strExt == ".m4a" || strExt == ".m4v" || strExt == ".avi" || strExt == ".sgt" ||
                strExt == ".aac" || strExt == ".wma" || strExt == ".wmv" || strExt == ".flv" ||
                strExt == ".m1v" || strExt == ".m2v" || strExt == ".mpeg" || strExt == ".dls" )
			{
                return true;
			}
            return false;
        }

        /// <summary>
        /// Resets the checkboxes, restores saved folders and fills the encryption list. It depends
        /// on m_strSourcePath being set first, because new DirectoryInfo(null) throws.
        /// </summary>
        void PublishDlg_Shown(object sender, EventArgs e)
        {
            checkBoxPublishIOS.Checked = false;
            // The designer disables both compress boxes, so the user cannot change these values.
            // Compression is fixed on for iOS and off for Windows.
            checkBoxCompressIOS.Checked = true;

            checkBoxPublishWindows.Checked = false;
            checkBoxCompressWindows.Checked = false;

            RegistryKey rkJalvaro;

            try
            {
                // OpenSubKey returns null when a key is absent. A missing "Software" key throws
                // here and the outer catch takes it. A missing song subkey makes each GetValue
                // below throw, and its own catch swallows it, so each box that can't be read
                // simply keeps its text.
                rkJalvaro = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey(HBMainWin.BEAMZ_SUBKEY);
                object objIOSFolder;
                try
                {
                    objIOSFolder = rkJalvaro.GetValue("PublishIOSFolder", string.Empty);
                    // GetValue returns string.Empty when the value is absent. A value of another
                    // registry kind fails the cast, and that one box is left unchanged.
                    textBoxTargetIOS.Text = (string)objIOSFolder;
                }
                catch
                {
                }
                object objWindowsFolder;
                try
                {
                    objWindowsFolder = rkJalvaro.GetValue("PublishWindowsFolder", string.Empty);
                    textBoxTargetWindows.Text = (string)objWindowsFolder;
                }
                catch
                {
                }
                object objConversionFolder;
                try
                {
                    objConversionFolder = rkJalvaro.GetValue("ConversionFolder", string.Empty);
                    textBoxConversionOutput.Text = (string)objConversionFolder;
                }
                catch
                {
                }
            }
            catch
            {
            }

            // Lists the media files that the flat copy of DirectoryCopyPhase1 takes: those of
            // RuntimeFiles when the song has it, else those directly in the song folder.
            DirectoryInfo[] runtimeDirs = Array.FindAll(new DirectoryInfo(m_strSourcePath).GetDirectories(), d => d.Name == "RuntimeFiles");
            string[] files = Directory.GetFiles(runtimeDirs.Length > 0 ? runtimeDirs[0].FullName : m_strSourcePath, "*", SearchOption.TopDirectoryOnly);
            FileInfo fileInfo;            
            // Each media file becomes a row holding its file name and its byte length. The file
            // name is the text that the encryption step later joins to the temp song path.
            foreach (String sFileName in files)
            {
                if (IsMediaFile(sFileName))
                {
                    fileInfo = new FileInfo(sFileName);
                    String[] strItem = { System.IO.Path.GetFileName(sFileName), fileInfo.Length.ToString() };
                    ListViewItem itemEncryption = new ListViewItem(strItem);
                    listViewEncryption.Items.Add(itemEncryption);
                }
            }
        }

        /// <summary>
        /// Example: "Songs\Demo\RuntimeFiles\" is trimmed to "Songs\Demo\RuntimeFiles", then
        /// stepped up to "Songs\Demo". Every temp and output folder takes its name from the last
        /// part, "Demo".
        /// </summary>
        public void SetSourcePath(string strSrcPath)
        {
            m_strSourcePath = strSrcPath.TrimEnd(new char[] { '\\' });

            // Only one RuntimeFiles level is removed; the parent is trimmed again so the stored
            // path never ends in a backslash.
            if (System.IO.Path.GetFileName(m_strSourcePath) == "RuntimeFiles")
            {
                m_strSourcePath = System.IO.Path.GetDirectoryName(m_strSourcePath).TrimEnd(new char[] { '\\' });
            }
            labelSongPath.Text = m_strSourcePath;
        }

        /// <summary>
        /// Enables the iOS folder label, box and browse button together with the publish box.
        /// Publish stays enabled while either platform is checked.
        /// </summary>
        private void checkBoxPublishIOS_CheckedChanged(object sender, EventArgs e)
        {
            bool isEnabled = checkBoxPublishIOS.Checked;
            label1IOS.Enabled = isEnabled;
            textBoxTargetIOS.Enabled = isEnabled;
            buttonBrowseIOS.Enabled = isEnabled;

            // Both handlers recompute this from both checkboxes, so the result does not depend on
            // which box changed last.
            buttonPublish.Enabled = (checkBoxPublishIOS.Checked || checkBoxPublishWindows.Checked);
        }

        private void checkBoxPublishWindows_CheckedChanged(object sender, EventArgs e)
        {
            bool isEnabled = checkBoxPublishWindows.Checked;
            label1Windows.Enabled = isEnabled;
            textBoxTargetWindows.Enabled = isEnabled;
            buttonBrowseWindows.Enabled = isEnabled;

            buttonPublish.Enabled = (checkBoxPublishIOS.Checked || checkBoxPublishWindows.Checked);
        }

        /// <summary>
        /// The text box changes only on OK, so cancelling keeps the previous folder. The other two
        /// browse handlers follow the same pattern.
        /// </summary>
        private void buttonBrowseIOS_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = true;
            folderDlg.Description = "Select target folder for iOS song publication.";
            
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                textBoxTargetIOS.Text = folderDlg.SelectedPath;
            }
        }

        private void buttonBrowseWindows_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = true;
            folderDlg.Description = "Select target folder for Windows song publication.";
            
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                textBoxTargetWindows.Text = folderDlg.SelectedPath;
            }
        }

        private void buttonBrowseConvert_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = true;
            folderDlg.Description = "Select target folder for segment conversion output.";
            
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                textBoxConversionOutput.Text = folderDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Appends one CRLF-terminated line to the publish log. UpdateConversionStatus does the
        /// same for the convert tab's log.
        /// </summary>
        private void UpdateStatus(string strStatus)
        {
            textBoxStatus.AppendText(strStatus);
            textBoxStatus.AppendText("\r\n");
        }

        private void UpdateConversionStatus(string strStatus)
        {
            textBoxStatusConvert.AppendText(strStatus);
            textBoxStatusConvert.AppendText("\r\n");
        }

        /// <summary>
        /// Calls UpdateStatus directly on the calling thread. Both publish and convert run inside
        /// their click handlers on the UI thread.
        /// </summary>
        private void InvokeUpdateStatus(string strStatus)
        {
            UpdateStatus(strStatus);
        }

        private void InvokeUpdateConversionStatus(string strStatus)
        {
            UpdateConversionStatus(strStatus);
        }

        /// <summary>
        /// Returns the checked state of the first row whose file-name text equals strFileName, and
        /// false when no row matches.
        /// </summary>
        private bool IsEncryptionSelected(string strFileName)
        {
            foreach (ListViewItem listItem in listViewEncryption.Items)
            {
                if (listItem.Text == strFileName)
                {
                    return listItem.Checked;
                }
            }
            return false;
        }

        /// <summary>
        /// Validates input, saves folders, then runs up to two passes synchronously on the UI
        /// thread. errorCode is shared by both passes, so a failure in the iOS pass stops the
        /// Windows pass. errorCount is counted per pass and only drives the summary line.
        /// </summary>
        private void buttonPublish_Click(object sender, EventArgs e)
        {
            if (!checkBoxPublishIOS.Checked && !checkBoxPublishWindows.Checked)
            {
                return;
            }

            if (checkBoxPublishIOS.Checked)
            {
                if (textBoxTargetIOS.Text == null || textBoxTargetIOS.Text == string.Empty)
                {
                    MessageBox.Show("Please provide a destination folder for iOS songs.", "Missing Folder");
                    return;
                }
            }
            
            if (checkBoxPublishWindows.Checked)
            {
                if (textBoxTargetWindows.Text == null || textBoxTargetWindows.Text == string.Empty)
                {
                    MessageBox.Show("Please provide a destination folder for Windows songs.", "Missing Folder");
                    return;
                }
            }

            // A publish box checked with an empty target stops the click before this point, and so
            // does a missing source path. In each case only a message box is shown.
            if (m_strSourcePath == null || m_strSourcePath == string.Empty)
            {
                MessageBox.Show( "Source song path is missing.", "Missing Source" );
                return;
            }
            
            RegistryKey rkJalvaro;
            
            try
            {
                // CreateSubKey opens the keys for writing and creates any that are missing. Only
                // non-empty folder boxes are stored, so an empty box never clears a saved value.
                rkJalvaro = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(HBMainWin.BEAMZ_SUBKEY);
                if (textBoxTargetIOS.Text != string.Empty)
                {
                    rkJalvaro.SetValue("PublishIOSFolder", textBoxTargetIOS.Text, RegistryValueKind.String);
                }
                if (textBoxTargetWindows.Text != string.Empty)
                {
                    rkJalvaro.SetValue("PublishWindowsFolder", textBoxTargetWindows.Text, RegistryValueKind.String);
                }
            }
            catch
            {
            }

            // Close is disabled as well, because the dialog must not close while temp folders
            // exist and files are being written.
            buttonPublish.Enabled = false;
            buttonClose.Enabled = false;
            
            // The control values are copied once, so both passes use the same settings.
            String strSourcePath = m_strSourcePath;
            String strTargetIOS = textBoxTargetIOS.Text;
            String strTargetWindows = textBoxTargetWindows.Text;
            bool bPublishIOS = checkBoxPublishIOS.Checked;
            bool bPublishWindows = checkBoxPublishWindows.Checked;
            bool bCompressIOS = checkBoxCompressIOS.Checked;
            bool bCompressWindows = checkBoxCompressWindows.Checked;

            try
            {
                uint errorCode = 0;
                // Maps each lowercased .wav file name to its length in music time. It is filled
                // during compression and read only by the iOS XML rewrite.
                Dictionary<string, int> wavFilesInMusicTime = new Dictionary<string, int>();

                for (int nPass = PASS_IOS; nPass <= PASS_WINDOWS; nPass++)
                {
                    bool bPublish = nPass == PASS_IOS ? bPublishIOS : bPublishWindows;
                    bool bCompressPass = nPass == PASS_IOS ? bCompressIOS : bCompressWindows;

                    if (bPublish)
                    {
                        InvokeUpdateStatus(nPass == PASS_IOS ? "Publish to iOS" : "Publish to Windows");
                        // A random name under the temp path gives each pass its own empty folder.
                        // The song is copied into a subfolder named after the source folder, so
                        // that DirectoryCopyPhase2 recreates that folder under the target.
                        String strPubTempPath = System.IO.Path.GetTempPath() + Path.GetRandomFileName();
                        Directory.CreateDirectory(strPubTempPath);

                        String strPubTempSongPath = strPubTempPath + "\\" + System.IO.Path.GetFileName(strSourcePath);
                        Directory.CreateDirectory(strPubTempSongPath);

                        // Copies the song's files flat, with no subfolders, and adds
                        // StandardMusic.aud from the application folder.
                        DirectoryCopyPhase1(strSourcePath, strPubTempSongPath);
                        
                        InvokeUpdateStatus("Copied song to " + strPubTempPath);

                        // Counts failures in this pass only. Compression failures raise it but
                        // never change errorCode, so the pass still continues to the copy step.
                        int errorCount = 0;
                        // Compress all .wav file into .mp3 audio file
                        if (bCompressPass && errorCode == 0)
                        {
                            // Now check for wave files and compress them as we go
                            string[] dirFiles = Directory.GetFiles(strPubTempSongPath, "*", SearchOption.TopDirectoryOnly);

                            foreach (String dirFile in dirFiles)
                            {
                                uint compressionError = 0;

                                // The comparison is case-sensitive here, so only files ending in
                                // exactly ".wav" are compressed, while IsMediaFile accepts any
                                // case.
                                if (Path.GetExtension(dirFile) == ".wav")
                                {
                                    InvokeUpdateStatus("Compress " + Path.GetFileName(dirFile));

                                    String strCompressedFile = Path.ChangeExtension(dirFile, ".mp3");
                                    
                                    uint sampleCount = 0;
                                    uint sampleRate = 0;
                                    // On return, sampleCount and sampleRate are filled in by the
                                    // native call. They are used only when it returns 0.
                                    compressionError = JalvaroEncode(dirFile, strCompressedFile, ref sampleCount, ref sampleRate);
                                    if (compressionError == 0)
                                    {
                                        // 768 × samples ÷ rate gives 768 units per second. For
                                        // example, 441000 samples at 44100 Hz gives 7680.
                                        // ReplaceWavWithMp3 later multiplies this by tempo/60,
                                        // which makes it 768 per beat.
                                        double lengthInMusicTime = 768.0 * sampleCount / sampleRate;
                                        wavFilesInMusicTime[Path.GetFileName(dirFile).ToLower()] = (int)lengthInMusicTime;
                                    }
                                    // The .wav is deleted whether or not encoding succeeded, so a
                                    // failed file leaves neither the .wav nor a recorded length.
                                    File.Delete(dirFile);
                                }
                                // compressionError is reset for each file, so only the file that
                                // just failed is counted.
                                if (compressionError != 0)
                                {
                                    InvokeUpdateStatus("Encoding process FAILED (" + compressionError + "). File skipped.");
                                    errorCount++;
                                }
                            }
                        }

                        // Encrypt the selected .aud, .sgt, .mp3 and (uncompressed) .wav files
                        if (errorCode == 0)
                        {
                            // Works on the checked rows, whose names come from the source folder.
                            // Each is turned into a path inside the temp song folder.
                            foreach (ListViewItem itemEncryption in listViewEncryption.Items)
                            {
                                if (itemEncryption.Checked)
                                {
                                    InvokeUpdateStatus("Encrypt " + itemEncryption.Text);

                                    string strFile = itemEncryption.Text;

                                    if (bCompressPass)
                                    {
                                        // After compression the .wav file is gone and an .mp3 file
                                        // has the same base name. For example, "Drums.wav" becomes
                                        // "Drums.mp3".
                                        strFile = strFile.Replace(".wav", ".mp3");
                                    }

                                    string strInfile = strPubTempSongPath + "\\" + strFile;
                                    // Encrypted output keeps the full name and adds ".bze"; for
                                    // example "Drums.mp3" becomes "Drums.mp3.bze". UnpackSong
                                    // removes that suffix again.
                                    string strOutfile = strInfile + ".bze";
                                    errorCode = JalvaroEncrypt(strInfile, strOutfile);
                                    // The unencrypted input is deleted after the call, so only the
                                    // .bze copy reaches the target.
                                    File.Delete(strInfile);
                                }
                                if (errorCode != 0)
                                {
                                    InvokeUpdateStatus("Encryption process FAILED with error " + errorCode);
                                    errorCount++;
                                }
                            }
                        }

                        // Modify all .wav and .aud file in song XML into their compressed and encrypted name
                        String[] xmlDirFiles;
                        if (errorCode == 0)
                        {
                            // The song XML is the .hb file at the top level of the temp song
                            // folder. There must be exactly one.
                            xmlDirFiles = Directory.GetFiles(strPubTempSongPath, "*.hb");
                            
                            if (xmlDirFiles.Length <= 0)
                            {
                                MessageBox.Show("Unable to locate song XML file!", "Song Publication Error");
                                errorCount++;
                                // Code 10 is set here, and for the duplicate case below, so that
                                // the copy step is skipped and the loop stops after the temp
                                // folder is removed.
                                errorCode = 10;
                            }
                            else if (xmlDirFiles.Length > 1)
                            {
                                MessageBox.Show("More than one song XML file in folder!  Please delete one and try again.", "Song Publication Error");
                                errorCount++;
                                errorCode = 10;
                            }
                            else
                            {
                                string strXMLPath = xmlDirFiles[0];
                                StreamReader XMLFile = new StreamReader(strXMLPath);
                                string strXMLFile = XMLFile.ReadToEnd();
                                XMLFile.Close();
                                XMLFile.Dispose();
                                // iOS renames and prefixes file references and sets per-song
                                // lengths; Windows only resets AudioPath.
                                if (nPass == 0)
                                {
                                    string strSongName = System.IO.Path.GetFileName(strSourcePath);
                                    strXMLFile = ReplaceWavWithMp3(strXMLFile, strSongName, wavFilesInMusicTime);
                                }
                                else if (nPass == 1)
                                {
                                    strXMLFile = ReplaceAudioPath(strXMLFile, nPass);
                                }

                                // The file is overwritten, not appended to. StreamWriter writes
                                // UTF-8, which matches the header the rewrite methods put in
                                // place.
                                StreamWriter XMLFileOut = new StreamWriter(strXMLPath, false);
                                XMLFileOut.Write(strXMLFile);
                                XMLFileOut.Close();
                                XMLFileOut.Dispose();
                            }
                        }

                        // Copy all files into destination folder
                        if (errorCode == 0)
                        {
                            // Picks the target folder for the current pass.
                            string strNewTargetPath = nPass == PASS_IOS ? strTargetIOS : strTargetWindows;

                            // The source is the temp root, whose only entry is the song folder, so
                            // the target receives a folder named after the song. For iOS, files
                            // are also given a "SongName_" prefix there, matching the XML rewrite.
                            DirectoryCopyPhase2(strPubTempPath, strNewTargetPath, nPass == PASS_IOS);
                            
                            InvokeUpdateStatus("Publication Complete, song copied to " + strNewTargetPath);
                        }

                        if (errorCount != 0)
                        {
                            InvokeUpdateStatus("Publication completed with " + errorCount + 
                                (errorCount > 1 ? " errors." : " error."));
                        }

                        // Delete temp folder
                        Directory.Delete(strPubTempPath, true);

                        // Stops before the Windows pass once errorCode is set. The temp folder of
                        // the pass has already been deleted.
                        if (errorCode != 0)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole publish run. The temp folder of the failing pass is
                // not deleted on this path.
                MessageBox.Show(ex.Message, "Song Publication Error");                
            }

            // Runs after both success and a caught exception, so the dialog always becomes usable
            // again.
            buttonPublish.Enabled = true;
            buttonClose.Enabled = true;
        }

        /// <summary>
        /// Works on the parsed document: it reads the tempo, walks the fixed element chain down to
        /// each Segment, then rewrites attributes on segments, mix channels, the Program node and
        /// DLSList entries.
        /// </summary>
        private String ReplaceWavWithMp3(String strXMLText, String strSongName, Dictionary<string, int> wavFilesInMusicTime)
        {
            // Rewrites the song XML for iOS: compressed segment .wav references become .mp3, lengths
            // marked "1" are set from the encoded audio, and the file, DLS and video names get the
            // song-name prefix.
            XmlDocument SongDoc = new XmlDocument();
            SongDoc.LoadXml(strXMLText);

            // Retrieve song information - tempo
            XmlElement songNode = (XmlElement)SongDoc.SelectSingleNode("Program");
            // Program must be the document element, because SelectSingleNode("Program") on the
            // document only matches the root.
            if (songNode == null)
            {
                throw new Exception("Cannot find \"Program\" node in song XML");
            }

            // NominalBPM is parsed with invariant culture, so "92.5" reads the same on every
            // system locale. A missing or unparsable value falls back to 120.
            double dSongTempo;
            if (songNode.HasAttribute("NominalBPM"))
            {
                string strSongTempo = songNode.GetAttribute("NominalBPM");
                if (!Double.TryParse(strSongTempo, System.Globalization.NumberStyles.Float,
                    System.Globalization.NumberFormatInfo.InvariantInfo, out dSongTempo))
                {
                    dSongTempo = 120.0;
                }
            }
            else
            {
                dSongTempo = 120.0;
            }

            // Traverse all segment node to rename .wav audio in to .mp3 audio
            IList<XmlElement> programChilds = GetXmlChilds(new XmlElement[] { songNode }, "Beams");
            // Each call keeps only direct children with the given name. The chain matches only
            // Program/Beams/Beam/Regions/Region/Segments/Segment, and skipping any level yields no
            // segments.
            IList<XmlElement> beamsChilds = GetXmlChilds(programChilds, "Beam");
            IList<XmlElement> beamChilds = GetXmlChilds(beamsChilds, "Regions");
            IList<XmlElement> regionsChilds = GetXmlChilds(beamChilds, "Region");
            IList<XmlElement> regionChilds = GetXmlChilds(regionsChilds, "Segments");
            IList<XmlElement> segmentsChilds = GetXmlChilds(regionChilds, "Segment");

            foreach (XmlElement segmentsChild in segmentsChilds)
            {
                string strOrigPath = segmentsChild.GetAttribute("File");
                if (!string.IsNullOrEmpty(strOrigPath))
                {
                    // A segment counts as a .wav only if its file was actually compressed, that
                    // is, if its name is in the dictionary. Segments pointing to uncompressed .wav
                    // files keep their name.
                    bool bIsWav = Path.GetExtension(strOrigPath).ToLower() == ".wav" &&
                        wavFilesInMusicTime.ContainsKey(Path.GetFileName(strOrigPath).ToLower());

                    // Cuts the last four characters and adds ".mp3"; for example "Loops\Bass.WAV"
                    // becomes "Loops\Bass.mp3". It is the case-insensitive check above that makes
                    // the cut safe.
                    string newFilePath = bIsWav ?
                        strOrigPath.Substring(0, strOrigPath.Length - ".wav".Length) + ".mp3" :
                        strOrigPath;

                    if (bIsWav)
                    {
                        if (segmentsChild.HasAttribute("EndTime"))
                        {
                            string strEndTime = segmentsChild.GetAttribute("EndTime");
                            // Only the exact value "1" is replaced; any other EndTime is kept as
                            // written. LoopEnd below follows the same rule.
                            if (!string.IsNullOrEmpty(strEndTime) && strEndTime == "1")
                            {
                                int endTime;
                                // The lookup uses the whole lowercased attribute, while the check
                                // above uses only the file name. A value is therefore found only
                                // when the attribute has no folder part.
                                if (wavFilesInMusicTime.TryGetValue(strOrigPath.ToLower(), out endTime))
                                {
                                    // With 7680 stored and a tempo of 120, this gives 7680 × 120 /
                                    // 60 = 15360, which is 20 beats at 768 per beat.
                                    endTime = (int)Math.Round(endTime * dSongTempo / 60.0);
                                    segmentsChild.SetAttribute("EndTime", endTime.ToString());
                                }
                            }
                        }
                        if (segmentsChild.HasAttribute("LoopEnd"))
                        {
                            string strLoopEnd = segmentsChild.GetAttribute("LoopEnd");
                            if (!string.IsNullOrEmpty(strLoopEnd) && strLoopEnd == "1")
                            {
                                int loopEnd;
                                if (wavFilesInMusicTime.TryGetValue(strOrigPath.ToLower(), out loopEnd))
                                {
                                    loopEnd = (int)Math.Round(loopEnd * dSongTempo / 60.0);
                                    segmentsChild.SetAttribute("LoopEnd", loopEnd.ToString());
                                }
                            }
                        }
                    }

                    // Every segment file gets the song prefix, compressed or not. This matches the
                    // names DirectoryCopyPhase2 gives the files for iOS; for example song "Demo"
                    // and "Bass.mp3" give "Demo_Bass.mp3".
                    newFilePath = strSongName + "_" + newFilePath;
                    segmentsChild.SetAttribute("File", newFilePath );

                    // Prefix DLS references of mix channels with the song name
                    IList<XmlElement> arrayMixes = GetXmlChilds(new XmlElement[] { segmentsChild }, "Mix");
                    foreach (XmlElement MixChild in arrayMixes)
                    {
                        IList<XmlElement> arrayChannels = GetXmlChilds(new XmlElement[] { MixChild }, "Channel");
                        foreach (XmlElement channel in arrayChannels)
                        {
                            string strChildPath = channel.GetAttribute("DLS");
                            if (!string.IsNullOrEmpty(strChildPath))
                            {
                                newFilePath = strSongName + "_" + strChildPath;
                                channel.SetAttribute("DLS", newFilePath);
                            }
                        }
                    }
                }
            }

            // prefix video file name with the song name
            if (songNode.HasAttribute("VideoFile"))
            {
                string strSongVideoPath = songNode.GetAttribute("VideoFile");
                string strSongVideoPathNew = strSongName + "_" + strSongVideoPath;
                songNode.SetAttribute("VideoFile", strSongVideoPathNew);
            }

            // set modified name of the compressed audio
            string strTargetRuntimeAudiouFile = "StandardMusic.aud";
            // AudioPath points at the standard .aud with the song prefix, which is the name
            // DirectoryCopyPhase1's copy receives in the iOS target.
            string strTargetRuntimeAudioFileRenamed = strSongName + "_" + strTargetRuntimeAudiouFile; ;
            // set audio path
            songNode.SetAttribute("AudioPath", strTargetRuntimeAudioFileRenamed);

            // Top-level DLS entries are prefixed in the same way as the channel DLS references, so
            // that all names match the prefixed files.
            IList<XmlElement> arrayDLSLists = GetXmlChilds(new XmlElement[] { songNode }, "DLSList");
            foreach (XmlElement DLSList in arrayDLSLists)
            {
                IList<XmlElement> arrayDLS = GetXmlChilds(new XmlElement[] { DLSList }, "DLS");
                foreach (XmlElement DLS in arrayDLS)
                {
                    string strOrigPath = DLS.GetAttribute("File");
                    if (!string.IsNullOrEmpty(strOrigPath))
                    {
                        string strNewFilePath = strSongName + "_" + strOrigPath;
                        DLS.SetAttribute("File", strNewFilePath);
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            // StringWriter works in UTF-16, so the saved declaration says utf-16; it is rewritten
            // so that it matches the UTF-8 the caller writes.
            SongDoc.Save(new StringWriter(sb));
            sb.Replace("utf-16", "utf-8");
            return sb.ToString();
        }

        /// <summary>
        /// Sets AudioPath to the unprefixed "StandardMusic.aud", which is the name the Windows
        /// target and the convert output hold.
        /// </summary>
        private String ReplaceAudioPath(String strXMLText, int nPass)
        {
            // Returns null for any pass other than Windows. Both callers pass 1.
            if (nPass != PASS_WINDOWS)
            {
                return null;
            }

            XmlDocument SongDoc = new XmlDocument();
            SongDoc.LoadXml(strXMLText);

            // Retrieve song node
            XmlElement songNode = (XmlElement)SongDoc.SelectSingleNode("Program");
            if (songNode == null)
            {
                throw new Exception("Cannot find \"Program\" node in song XML");
            }

            // set audio path
            string strTargetRuntimeAudiouFile = "StandardMusic.aud";
            // Any existing AudioPath value is replaced; the attribute is added if absent.
            songNode.SetAttribute("AudioPath", strTargetRuntimeAudiouFile);

            StringBuilder sb = new StringBuilder();
            SongDoc.Save(new StringWriter(sb));

            // StringWriter always declares utf-16 in the XML header, while StreamWriter writes
            // UTF-8 by default, so the header is changed to match. The iOS path does the same.
            sb.Replace("utf-16", "utf-8");
            return sb.ToString();
        }


        /// <summary>
        /// Collects, in document order, the direct element children named childName of every
        /// parent. Text, comment and deeper nodes are ignored, and empty or childless parents give
        /// an empty list.
        /// </summary>
        static IList<XmlElement> GetXmlChilds(IList<XmlElement> parents, string childName)
        {
            var nodes = new List<XmlElement>();
            foreach (XmlElement perent in parents)
            {
                for (XmlNode child = perent.FirstChild; child != null; child = child.NextSibling)
                {
                    XmlElement elChild = child as XmlElement;
                    if (elChild != null && elChild.Name == childName)
                    {
                        nodes.Add(elChild);
                    }
                }
            }

            return nodes;
        }
        /// <summary>
        /// Copies files, and optionally all subfolders recursively. A missing source returns
        /// without doing anything, and a missing destination is created.
        /// </summary>
        static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                return;
            }
            DirectoryInfo[] dirs = dir.GetDirectories();
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // overwrite is false, so an existing destination file throws IOException.
                // UnpackSong calls this only after recreating its temp folder empty.
                file.CopyTo(temppath, false);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Flat copy into destDirName, taking the files of RuntimeFiles when present and otherwise
        /// the folder's own files. It always ends by adding the standard .aud file.
        /// </summary>
        static private void DirectoryCopyPhase1(string sourceDirName, string destDirName)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                return;
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Copy all files except .aud file into destination folder
            DirectoryInfo[] childDirs = Array.FindAll(dir.GetDirectories(), d => d.Name == "RuntimeFiles");
            // RuntimeFiles is used wherever it sorts among the subfolders. Files are copied flat,
            // and subfolders are never copied.
            if (childDirs.Length > 0)
            {

                FileInfo[] files = childDirs[0].GetFiles();                
                foreach (FileInfo file in files)
                {
                    // Song .aud files are left out. The only .aud in the copy is the standard one,
                    // so the File.Copy below, which does not overwrite, finds no existing file.
                    if (Path.GetExtension(file.Name).ToLower() == ".aud")
                    {
                        continue;
                    }
                    string temppath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(temppath, true);
                }
            }
            else
            {
                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo file in files)
                {
                    if (Path.GetExtension(file.Name).ToLower() == ".aud")
                    {
                        continue;
                    }
                    string temppath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(temppath, true);
                }
            }

            // Copy the standard .aud file into target directory
            {
                // The source is StandardMusic.aud next to the running executable; if it is
                // missing, File.Copy throws and the caller's catch reports it.
                string strSourceAudioFile = System.Windows.Forms.Application.StartupPath + "\\StandardMusic.aud";
                string strTargetAudioFile = Path.Combine(destDirName, "StandardMusic.aud");
                File.Copy(strSourceAudioFile, strTargetAudioFile);
            }
        }

        /// <summary>
        /// Recursive copy that overwrites existing files. For iOS, each file is renamed with the
        /// name of the folder being copied as its prefix.
        /// </summary>
        static private void DirectoryCopyPhase2(string sourceDirName, string destDirName, bool bIOS)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                return;
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // The prefix is the name of the current source folder. At the temp root this is the
            // random name, but the root holds no files; inside the song folder it is the song
            // name.
            string strSongName = Path.GetFileName(sourceDirName);

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                // For song "Demo", file "Bass.mp3.bze" and target "Out", iOS gives
                // "Out\Demo\Demo_Bass.mp3.bze". Windows gives "Out\Demo\Bass.mp3.bze".
                string temppath = bIOS ? // if iOS
                        destDirName + "\\" + strSongName + "_" + file.Name :
                        Path.Combine(destDirName, file.Name);
                
                file.CopyTo(temppath, true);
            }
            
            // Subfolders keep their names in both modes. Only file names get the prefix.
            DirectoryInfo[] childDirs = dir.GetDirectories();
            foreach (DirectoryInfo subdir in childDirs)
            {
                string temppath = Path.Combine(destDirName, subdir.Name);
                DirectoryCopyPhase2(subdir.FullName, temppath, bIOS);
            }
        }

        /// <summary>
        /// Returns a temp folder with the .bze files decrypted and any .mp3 files decoded back to
        /// .wav. It returns null when the song has no .bze file or when an exception occurs.
        /// </summary>
        public static String UnpackSong( String strOrigSongFilePath )
        {
            bool bRequireCompressionOverhaul = false;
            bool bRequireDecryption = false;

            // Standardize the path of the new music file so we may test it for existance
            String newSongFolder = Path.GetDirectoryName(strOrigSongFilePath).TrimEnd(new char[] { '\\' });
            // Example: "Songs\Demo\RuntimeFiles\Demo.hb" gives "Songs\Demo". A file sitting
            // directly in "Songs\Demo" gives the same result.
            if (Path.GetFileName(newSongFolder) == "RuntimeFiles")
            {
                newSongFolder = Path.GetDirectoryName(newSongFolder).TrimEnd(new char[] { '\\' });
            }

            // Searches every subfolder. The two loops below only set flags, using case-sensitive
            // extension checks.
            String[] MusicFiles = Directory.GetFiles(newSongFolder, "*", SearchOption.AllDirectories);

            foreach (String fileName in MusicFiles)
            {
                if (Path.GetExtension(fileName) == ".bze")
                {
                    bRequireDecryption = true;
                    break;
                }
            }

            foreach (String fileName in MusicFiles)
            {
                if (Path.GetExtension(fileName) == ".mp3")
                {
                    bRequireCompressionOverhaul = true;
                    break;
                }
            }

            try
            {
                uint decryptErrorCode = 0;
                if (bRequireDecryption)
                {
                    // Firstly we'll create a temp directory and copy the whole song to this folder
                    string TempNewSongFolder = Path.GetTempPath() + Path.GetFileName(newSongFolder);

                    // The temp folder is named after the song, not randomly, so an earlier unpack
                    // of a song with the same name is deleted first.
                    if (Directory.Exists(TempNewSongFolder))
                    {
                        Directory.Delete(TempNewSongFolder, true);
                    }
                    Directory.CreateDirectory(TempNewSongFolder);
                    // Copies the whole tree, subfolders included, so nested .bze files are also
                    // found below.
                    DirectoryCopy(newSongFolder, TempNewSongFolder, true);

                    // Decrypt all files requiring decryption and put into temp folder
                    String[] DirFiles = Directory.GetFiles(TempNewSongFolder, "*", SearchOption.AllDirectories);

                    foreach (String dirFile in DirFiles)
                    {
                        if (Path.GetExtension(dirFile) == ".bze")
                        {
                            // Drops only the last extension, so "Bass.mp3.bze" becomes "Bass.mp3"
                            // in the same folder.
                            String strDecFilePath = Path.GetDirectoryName(dirFile) + "\\" +
                                Path.GetFileNameWithoutExtension(dirFile);

                            // The .bze is deleted after the call whatever the result, and the
                            // first non-zero code ends the loop after a message.
                            decryptErrorCode = JalvaroDecrypt(dirFile, strDecFilePath);

                            File.Delete(dirFile);
                        }
                        if (decryptErrorCode != 0)
                        {
                            MessageBox.Show("Decryption process failed with error " + decryptErrorCode);
                            break;
                        }
                    }

                    // IMPORTANT!!!  Set newSongFolder to point to temp path
                    newSongFolder = TempNewSongFolder;
                }

                // Decodes in newSongFolder. That is the temp copy when decryption ran, and the
                // original song folder when no .bze file exists.
                if (bRequireCompressionOverhaul)
                {
                    // Now check for wave files and decompress them as we go
                    string[] dirFiles = Directory.GetFiles(newSongFolder, "*", SearchOption.AllDirectories);
                    foreach (String dirFile in dirFiles)
                    {
                        if (Path.GetExtension(dirFile) == ".mp3")
                        {
                            // "Bass.mp3" is decoded to "Bass.wav" beside it, and the .mp3 is then
                            // deleted.
                            String strDecompressedFile = Path.ChangeExtension(dirFile, ".wav");
                            decryptErrorCode = JalvaroDecode(dirFile, strDecompressedFile);

                            File.Delete(dirFile);
                        }

                        if (decryptErrorCode != 0)
                        {
                            MessageBox.Show("Decompression process failed with error " + decryptErrorCode);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error Unpacking Song");
                newSongFolder = null;
            }
            // Returns the folder only when decryption made a temp copy. After an exception
            // newSongFolder is null, so null is returned.
            return bRequireDecryption ? newSongFolder : null;
        }

        /// <summary>
        /// Checks every row; buttonClearAll_Click below unchecks them all. Both change only the
        /// rows' state, which the next publish reads.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem listItem in listViewEncryption.Items)
            {
                listItem.Checked = true;
            }
        }

        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem listItem in listViewEncryption.Items)
            {
                listItem.Checked = false;
            }
        }

        /// <summary>
        /// Copies the song to a random temp folder and runs the native converter on its single .hb
        /// file. The output goes to a folder named after the song under the output box's folder.
        /// After success, AudioPath in the output XML is set to the standard .aud name.
        /// </summary>
        private void buttonConvert_Click(object sender, EventArgs e)
        {
            if (m_strSourcePath == null || m_strSourcePath == string.Empty)
            {
                MessageBox.Show("Source song path is missing.", "Missing Source");
                return;
            }

            RegistryKey rkJalvaro;
            
            try
            {
                // The output folder is saved only when non-empty, as on publish. Registry failures
                // are ignored.
                rkJalvaro = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(HBMainWin.BEAMZ_SUBKEY);
                if (textBoxConversionOutput.Text != string.Empty)
                {
                    rkJalvaro.SetValue("ConversionFolder", textBoxConversionOutput.Text, RegistryValueKind.String);
                }
            }
            catch
            {
            }

            int errorCode = 0;
            int errorCount = 0;
            
            try
            {
                String strSourcePath = m_strSourcePath;
                // A fresh random temp root for this run; it is deleted at the end unless an
                // exception occurs first.
                String strTempPath = System.IO.Path.GetTempPath() + Path.GetRandomFileName();
                Directory.CreateDirectory(strTempPath);

                String strTempSongPath = strTempPath + "\\" + System.IO.Path.GetFileName(strSourcePath);
                Directory.CreateDirectory(strTempSongPath);

                DirectoryCopyPhase1(strSourcePath, strTempSongPath);

                // The output path is plain concatenation, so an empty output box gives "\Demo",
                // rooted at the current drive.
                String strConvertOutputPath = textBoxConversionOutput.Text + "\\" + System.IO.Path.GetFileName(strSourcePath);
                Directory.CreateDirectory(strConvertOutputPath);

                InvokeUpdateConversionStatus("Copied song to " + strTempPath);

                String[] xmlDirFiles = Directory.GetFiles(strTempSongPath, "*.hb");
                
                if (xmlDirFiles.Length <= 0)
                {
                    MessageBox.Show("Unable to locate song XML file!", "Song Conversion Error");
                    errorCount++;
                    errorCode = 10;
                }
                else if (xmlDirFiles.Length > 1)
                {
                    MessageBox.Show("More than one song XML file in folder!  Please delete one and try again.", "Song Conversion Error");
                    errorCount++;
                    errorCode = 10;
                }
                else
                {
                    string strXMLPath = xmlDirFiles[0];

                    // The converter gets the temp XML path and the output folder, and writes its
                    // results there.
                    errorCode = JalvaroConvertSongWithSgtFiles(strXMLPath, strConvertOutputPath);
                    if (errorCode == 0)
                    {
                        InvokeUpdateConversionStatus("Song converted and copied to destination folder.");

                        // Retrieve song XML path
                        string[] dirXmlFiles = Directory.GetFiles(strConvertOutputPath, "*.hb");
                        // Takes the first .hb file found in the output folder, since the converter
                        // writes the song XML there.
                        string strXMLPath2 = dirXmlFiles[0];

                        // Replace song XML audio path
                        StreamReader XMLFile = new StreamReader(strXMLPath2);
                        string strXMLFile = XMLFile.ReadToEnd();
                        XMLFile.Close();
                        XMLFile.Dispose();
                        // Pass 1 selects the Windows rewrite, so the converted song points at the
                        // unprefixed "StandardMusic.aud".
                        strXMLFile = ReplaceAudioPath(strXMLFile, 1);
                        StreamWriter XMLFileOut = new StreamWriter(strXMLPath2, false);
                        XMLFileOut.Write(strXMLFile);
                        XMLFileOut.Close();
                        XMLFileOut.Dispose();
                        InvokeUpdateConversionStatus("Replaced audio path.");
                    }
                    else
                    {
                        InvokeUpdateConversionStatus("Song XML file conversion fails, error " + errorCode);
                    }
                }

                // Delete temp folder
                Directory.Delete(strTempPath, true);
                InvokeUpdateConversionStatus("Temp folder deleted.");
            }
            catch (Exception ex)
            {
                // An exception skips deleting the temp folder and the last status line. Only the
                // message is shown.
                MessageBox.Show(ex.Message, "Song Conversion Error"); 
            }
        }
    }
}
