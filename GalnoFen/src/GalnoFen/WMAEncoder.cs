/*
 * Encodes one input file to one output file in WMA format on a worker thread while the calling
 * thread shows a modal saving dialog. EncodeToWMA stores the paths in static fields before it
 * starts EncodeThread, so the worker reads them from there. Encoder_OnStateChange clears the
 * static encoding flag once the encoder reports that it has stopped. The XML profile string sits
 * with them as static state.
 */
using WMEncoderLib;
using System.Threading;

namespace GalnoFen
{
    partial class WMAEncoder
    {
        /// <summary>
        /// Only Encoder_OnStateChange sets this back to false, when the encoder reports the stopped
        /// state.
        /// </summary>
        private static bool s_bWMAEncoding = false;
        private static string s_strInput;
        private static string s_strOutput;

        //Profile for 128kbit wma encode.
        private static string s_strProfile =
            @"  
                <profile version=""589824"" 
                    storageformat=""1"" 
                    name=""HB WMA Encode Settings"" 
                    description=""WMA encoding profile for Jalvaro""> 
                    <streamconfig majortype=""{73647561-0000-0010-8000-00AA00389B71}"" 
                        streamnumber=""1"" 
                        streamname=""Audio Stream"" 
                        inputname=""Audio409"" 
                        bitrate=""128016"" 
                        bufferwindow=""-1"" 
                        reliabletransport=""0"" 
                        decodercomplexity="""" 
                        rfc1766langid=""en-us"" 
                        vbrenabled=""1"" 
                        vbrquality=""98"" 
                        bitratemax=""0"" 
                        bufferwindowmax=""0""> 
                        <wmmediatype subtype=""{00000161-0000-0010-8000-00AA00389B71}""  
                            bfixedsizesamples=""1"" 
                            btemporalcompression=""0"" 
                            lsamplesize=""11889""> 
                            <waveformatex wFormatTag=""353"" 
                                nChannels=""2"" 
                                nSamplesPerSec=""44100"" 
                                nAvgBytesPerSec=""2147483490"" 
                                nBlockAlign=""11889"" 
                                wBitsPerSample=""16"" 
                                codecdata=""008800000F00C5B90000""/> 
                        </wmmediatype>
                    </streamconfig>
                </profile> 
            ";
        /// <summary>
        /// Every state other than stopped is ignored.
        /// </summary>
        private static void Encoder_OnStateChange(WMENC_ENCODER_STATE enumState)
        {
            switch (enumState)
            {
                case WMENC_ENCODER_STATE.WMENC_ENCODER_STOPPED:
                    s_bWMAEncoding = false;
                    break;
                default:
                    break;
            }


        }

        public delegate void OnSavingFinishedDelegate();

        public static void EncodeToWMA(string strInput, string strOutput)
        {
            // ThreadStart passes no arguments, so EncodeThread has to read the paths from these
            // fields. They are set before Start so that the worker sees them.
            s_strInput = strInput;
            s_strOutput = strOutput;

            //WMEncoder is not working because the thread in which it is running is not being processed
            //Since the HBMainWin thread will be 'busy' saving the wma file.
            Thread t = new Thread(new ThreadStart(EncodeThread));

            t.Start();

            //Give Newly started thread priority to process..
            Thread.Sleep(0);

            // ShowDialog blocks this thread until the saving dialog closes, while the encode runs
            // on the worker thread.
            HBMainWin.s_savingRecordingWnd.ShowDialog();
        }
    }
}
