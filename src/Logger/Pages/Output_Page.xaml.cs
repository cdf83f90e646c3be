/*
 * Exports a downloaded flight log, held in the shared Global.Informations.LogDownload table, to
 * files the user picks. Page_Loaded fills version and count labels and enables only the export
 * buttons that have data behind them. Each button handler selects rows of one LogType from
 * LogTable, formats them and writes one file. The photo exports first pair a sorted, numerically
 * consecutive photo selection with the camera-trigger rows by position. The EXIF export writes GPS
 * tags into copies of the photos in a "geotagged" subfolder, using coordtobytearray to encode each
 * coordinate.
 */
using System;
using System.Windows;
using System.Timers;
using System.Windows.Controls;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;
using Norremex.Logger;
using Norremex.Logger.Struct;
using Norremex.Util;
using Norremex.GeoRef;
using System.Text;
using System.Windows.Media;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Globalization;

namespace Norremex.Logger.Pages
{
    /// <summary>
    /// Output_Page.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Output_Page : Page
    {
        public Output_Page()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Output_Page Loaded");

            // All labels and button states come from this one shared object, so the page reflects
            // whatever download last filled it.
            LogDownload LD = Global.Informations.LogDownload;

            txtLogFlightDataVersion.Text = "V" + LD.FlightDataVersion;
            txtLogCamTriggVersion.Text = "V" + LD.CamTriggVersion;
            // AppVersion is read as three components joined with dots, so "V1.2.3" for {1, 2, 3}.
            txtFwVersion.Text = "V" + LD.LogInfoPowerOn.AppVersion[0] + "." + LD.LogInfoPowerOn.AppVersion[1] + "." + LD.LogInfoPowerOn.AppVersion[2];

            txtLogFlightDataCount.Text = LD.FlightDataCount + " count(s)";
            txtLogCamTriggCount.Text = LD.CamTriggCount + " count(s)";

            // A button is enabled only when its data exists, so the handlers below can assume at
            // least one matching row.
            btnSaveRawData.IsEnabled = LD.LogCount > 0;

            btnSaveLogCamTrigg.IsEnabled = LD.CamTriggCount > 0;
            btnSaveLogCamTriggWithPhoto.IsEnabled = LD.CamTriggCount > 0;
            btnSaveLogCamTriggToEXIF.IsEnabled = LD.CamTriggCount > 0;

            btnSaveGPSRawData.IsEnabled = LD.GPSRawDataCount > 0;

            // The flight-data export also needs a record version of at least 1, not just a
            // non-zero count.
            btnSaveLogFlightData.IsEnabled = LD.FlightDataCount > 0 && LD.FlightDataVersion >= 1;
            btnSaveLogCamTriggBinary.IsEnabled = LD.CamTriggCount > 0;
        }

        private void btnPageBack_Click(object sender, RoutedEventArgs e)
        {
            // Going back is done only by assigning the log page's number to the shared
            // configuration.
            Global.Config.Main_PageNo = Pages.PageNo.PageLog;
        }

        private void btnSaveRawData_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog(); // 파일 저장 대화 상자 실행
            dlg.Filter = "Log Raw File|*.blog";
            if (dlg.ShowDialog() == true)
            {
                LogDownload LD = Global.Informations.LogDownload;

                string filename = dlg.FileName;
                using FileStream fs = File.Open(filename, FileMode.Create, FileAccess.ReadWrite);
                using BinaryWriter bw = new BinaryWriter(fs);

                string tmpStr = "";
                // Builds a hex dump of the header for the console; {0:X} does not pad, so byte 5
                // prints as "0x5".
                foreach (byte tmp in Global.Informations.LogInfo.GetBytes(LD.LogInfoPowerOn))
                    tmpStr += string.Format("0x{0:X}", tmp) + " ";

                Log.ToConsole(LogMsgType.Error, tmpStr);

                // The file starts with the power-on info bytes, followed by the raw bytes of every
                // row in table order, whatever its LogType.
                bw.Write(Global.Informations.LogInfo.GetBytes(LD.LogInfoPowerOn).ToArray());

                DataRow[] drArray = Global.Informations.LogDownload.LogTable.Select();

                foreach (DataRow row in drArray)
                    bw.Write((byte[])row["RawData"]);

                // Closing here flushes the file before the "Saved!" message; the using disposal at
                // block end then has nothing left to do.
                bw.Close();

                Additional_Page.ShowMessage("Saved!", "", "OK");
            }
        }

        private void btnSaveLogCamTrigg_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog(); // 파일 저장 대화 상자 실행
            dlg.Filter = "Georeference Data File|*.txt";
            if (dlg.ShowDialog() == true)
            {
                string FileName = dlg.FileName;

                using StreamWriter sw = new StreamWriter(FileName);

                // Only camera-trigger rows are selected; the filter compares LogType with the
                // enum's byte value.
                DataRow[] drArray = Global.Informations.LogDownload.LogTable.Select("LogType = " + (byte)LogType.CamTrigg);
                for (int i = 0; i < drArray.Length; i++)
                {
                    LogCamTrigg log = (LogCamTrigg)(drArray[i]["Data"]);
                    // Columns are space-separated, led by the zero-based row index; GPSTime uses a
                    // sortable pattern such as 20240101_120000.500.
                    sw.WriteLine(i + "   " + log.Latitude + "   " + log.Longitude + "   " + log.Height + "  " + log.Theta + "   " + log.Phi + "   " + log.Psi + "   " + log.GPSTime.ToString("yyyyMMdd_HHmmss.fff") + "  " + log.Altitude + "   " + log.LaserHeight);
                }

                sw.Close();

                Additional_Page.ShowMessage("Saved!", "", "OK");
            }
        }

        private void btnSaveLogCamTriggWithPhoto_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Multiselect = true;
            dlg.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
            if (dlg.ShowDialog() == true)
            {
                // SafeFileNames carry names without folders, so the names written to the file
                // match the photos' own file names.
                List<string> fileNames = new List<string>(dlg.SafeFileNames);
                // The default string sort gives the order in which photos pair with trigger rows,
                // so "IMG_10.JPG" sorts before "IMG_9.JPG" and then fails the continuity check.
                fileNames.Sort();

                // Requires exactly one photo per recorded trigger; fileNames[i] below stays in
                // range while the CamTrigg rows number no more than CamTriggCount.
                if (fileNames.Count != Global.Informations.LogDownload.CamTriggCount)
                {
                    string strMsg = "Camera trigger count (" + Global.Informations.LogDownload.CamTriggCount + ") does not match with selected photo amount (" + fileNames.Count + ").";
                    Additional_Page.ShowMessage(strMsg, "", "OK");
                    return;
                }

                if(!CheckPhotoContinous(fileNames))
                {
                    string strMsg = "Selected files are not continous.";
                    Additional_Page.ShowMessage(strMsg, "", "OK");
                    return;
                }

                SaveFileDialog dlg2 = new SaveFileDialog();
                dlg2.Filter = "Georeference Data File|*.txt|Georeference Data File for AGI Format|*.txt|Georeference Data File for pix4D Format|*.txt";
                if (dlg2.ShowDialog() == true)
                {
                    string FileName = dlg2.FileName;

                    using StreamWriter sw = new StreamWriter(FileName);

                    DataRow[] drArray = Global.Informations.LogDownload.LogTable.Select("LogType = " + (byte)LogType.CamTrigg);
                    for (int i = 0; i < drArray.Length; i++)
                    {
                        LogCamTrigg log = (LogCamTrigg)(drArray[i]["Data"]);

                        // FilterIndex is one-based and follows the order of the three filter
                        // entries.
                        if (dlg2.FilterIndex == 1)
                        {
                            // The plain format writes name, latitude, longitude and altitude;
                            // InvariantCulture keeps "." as the decimal mark so it never clashes
                            // with the comma separator.
                            sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0},{1:F7},{2:F7},{3:F2}", fileNames[i], log.Latitude, log.Longitude, log.Altitude));
                        }
                        else if (dlg2.FilterIndex == 2)
                        {
                            // The AGI format is tab-separated, with longitude before latitude,
                            // then yaw, pitch and roll; (Psi + 360) % 360 maps -30 to 330 and
                            // leaves 30 as 30.
                            sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0}\t{1:F8}\t{2:F8}\t{3:F3}\t{4:F2}\t{5:F2}\t{6:F2}", fileNames[i], log.Longitude, log.Latitude, log.Altitude, (log.Psi + 360) % 360, log.Theta, log.Phi));
                        }
                        else if (dlg2.FilterIndex == 3)
                        {
                            // The pix4D format keeps latitude first and writes Phi, Theta and the
                            // normalised Psi in that order.
                            sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0}, {1:F8}, {2:F8}, {3:F3}, {4:F2}, {5:F2}, {6:F2}", fileNames[i], log.Latitude, log.Longitude, log.Altitude, log.Phi, log.Theta, (log.Psi + 360) % 360));
                        }
                    }

                    sw.Close();

                    Additional_Page.ShowMessage("Saved!", "", "OK");
                }
            }
        }

        /// <summary>
        /// Succeeds only when each file's number is exactly one more than the previous file's
        /// number, taken in list order.
        /// </summary>
        private bool CheckPhotoContinous(List<string> lstFileName)
        {
            // -1 marks that no number has been seen yet; parsed numbers are digit runs and can
            // never be negative.
            int prevNumber = -1;

            foreach (string fileName in lstFileName)
            {
                // Takes the leftmost digit run that is followed by non-digits up to a word
                // boundary; for "DSC_0012.JPG" this is "0012", which parses to 12.
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(fileName, @"(\d+)\D*\b");
                // A name without digits cannot be placed in the sequence, so the whole selection
                // is rejected.
                if (!m.Success)
                    return false;

                int photoNum = int.Parse(m.Groups[1].Value);

                Log.ToConsole(LogMsgType.Normal, "" + photoNum);

                // The first file sets the starting number; after that, 12, 13, 14 passes, while
                // 12, 14 returns false at 14.
                if (prevNumber == -1)
                {
                    prevNumber = photoNum;
                }
                else if(photoNum == prevNumber + 1)
                {
                    prevNumber++;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        private void btnSaveLogCamTriggToEXIF_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Multiselect = true;
            dlg.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
            if (dlg.ShowDialog() == true)
            {
                // All files of one multi-selection share a folder, so the first file's directory
                // serves as the folder for every name.
                string rootFolder = Path.GetDirectoryName(dlg.FileName);
                List<string> fileNames = new List<string>(dlg.SafeFileNames);
                fileNames.Sort();

                if (fileNames.Count != Global.Informations.LogDownload.CamTriggCount)
                {
                    string strMsg = "Camera trigger count (" + Global.Informations.LogDownload.CamTriggCount + ") does not match with selected photo amount (" + fileNames.Count + ").";
                    Additional_Page.ShowMessage(strMsg, "", "OK");
                    return;
                }

                if (!CheckPhotoContinous(fileNames))
                {
                    string strMsg = "Selected files are not continous.";
                    Additional_Page.ShowMessage(strMsg, "", "OK");
                    return;
                }

                DataRow[] drArray = Global.Informations.LogDownload.LogTable.Select("LogType = " + (byte)LogType.CamTrigg);
                bool saved = true;
                for (int i = 0; i < drArray.Length; i++)
                {
                    LogCamTrigg log = (LogCamTrigg)(drArray[i]["Data"]);

                    // &= keeps tagging the remaining photos after a failure and only records that
                    // at least one photo failed.
                    saved &= WriteCoordinatesToImage(rootFolder, fileNames[i], log.Latitude, log.Longitude, log.Altitude);
                }

                Additional_Page.ShowMessage(saved ? "Saved!" : "Some photos could not be geotagged.", "", "OK");
            }
        }

        /// <summary>
        /// Loads the photo from an in-memory copy, sets five EXIF GPS tags and saves the result as
        /// a new file; returns false if decoding, tagging or saving throws. The file is read before
        /// the try, so an error while reading it is not turned into false.
        /// </summary>
        public bool WriteCoordinatesToImage(string rootFolder, string Filename, double dLat, double dLong, double alt)
        {
            // the Exif property info ids are going to be stored here, so we
            // can re-use the reference to the first PropertyItem (not sure
            // if it is safe, though)
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(rootFolder + Path.DirectorySeparatorChar + Filename)))
            {
                Log.ToConsole(LogMsgType.Normal, "GeoTagging " + rootFolder + Path.DirectorySeparatorChar + Filename);
                try
                {
                    using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
                    {
                        // An existing PropertyItem is reused as a carrier for each new tag because
                        // PropertyItem has no public constructor; an image with no properties
                        // throws here and the catch returns false.
                        PropertyItem[] propertyItems = img.PropertyItems;

                        propertyItems[0].Id = 0x0004; // GPSLongitude
                        // EXIF type 5 is RATIONAL, and length 24 holds three 8-byte rationals for
                        // degrees, minutes and seconds.
                        propertyItems[0].Type = 5;
                        propertyItems[0].Len = 24;
                        propertyItems[0].Value = coordtobytearray(dLong);
                        // SetPropertyItem stores the item's current values, so the same item can
                        // be changed and set again for the next tag.
                        img.SetPropertyItem(propertyItems[0]);

                        propertyItems[0].Id = 0x0002; // GPSLatitude
                        propertyItems[0].Type = 5;
                        propertyItems[0].Len = 24;
                        propertyItems[0].Value = coordtobytearray(dLat);
                        img.SetPropertyItem(propertyItems[0]);

                        propertyItems[0].Id = 0x0006; // ALTITUDE
                        propertyItems[0].Type = 5;
                        // Length 8 is one rational for the altitude value.
                        propertyItems[0].Len = 8;
                        propertyItems[0].Value = new Rational(alt).GetBytes();
                        img.SetPropertyItem(propertyItems[0]);

                        propertyItems[0].Id = 0x0001; // GPSLatitudeRef
                        propertyItems[0].Len = 2;
                        // EXIF type 2 is ASCII; the reference letter is followed by a terminating
                        // zero, which gives length 2.
                        propertyItems[0].Type = 2;
                        // coordtobytearray stores only the absolute value, so the hemisphere
                        // exists only in this reference tag.
                        if (dLat < 0)
                            propertyItems[0].Value = new byte[] { (byte)'S', 0 };
                        else
                            propertyItems[0].Value = new byte[] { (byte)'N', 0 };

                        img.SetPropertyItem(propertyItems[0]);

                        propertyItems[0].Id = 0x0003; // GPSLongitudeRef
                        propertyItems[0].Len = 2;
                        propertyItems[0].Type = 2;
                        if (dLong < 0)
                            propertyItems[0].Value = new byte[] { (byte)'W', 0 };
                        else
                            propertyItems[0].Value = new byte[] { (byte)'E', 0 };

                        img.SetPropertyItem(propertyItems[0]);

                        // Output goes to a "geotagged" subfolder, each name with a "_geotag"
                        // suffix, so the selected photos are never overwritten.
                        string geotagFolder = rootFolder + Path.DirectorySeparatorChar + "geotagged";
                        Directory.CreateDirectory(geotagFolder);
                        string geotagFile = geotagFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(Filename) + "_geotag" + Path.GetExtension(Filename);
                        Log.ToConsole(LogMsgType.Error, geotagFile);

                        // Deletes an earlier result first, so running the export again replaces
                        // the previous copies.
                        if (File.Exists(geotagFile))
                            File.Delete(geotagFile);

                        // Saving under a new path works because the source image was decoded from
                        // memory and no handle on the original file is held.
                        img.Save(geotagFile);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // The error is only logged; the caller turns the false result into its warning
                    // message.
                    Log.ToConsole(LogMsgType.Error, "There was a problem with image " + Filename);
                    Log.ToConsole(LogMsgType.Error, ex.Message);

                    return false;
                }
            }
        }

        /// <summary>
        /// Encodes an absolute coordinate as three EXIF rationals: whole degrees over 1, whole
        /// minutes over 1, and seconds scaled by 10,000,000 over 10,000,000.
        /// </summary>
        private byte[] coordtobytearray(double coordin)
        {
            double coord = Math.Abs(coordin);

            //convert from the double to 3 Rational values (Rational is simply an unsigned int and the divisor.
            //Coordinates are stored as DDD, MM, SSSSSS, where SSSSSS is stored as SS,SSSS
            //first convert to degrees, minutes, and seconds (full precision)

            byte[] retval = new byte[24];

            //first get the individual values

            uint degrees = (uint)coord; //just drop the decimal portion
            // For 37.5665, degrees is 37 and 0.5665 * 60 = 33.99, so minutes is 33.
            uint minutes = (uint)((coord - degrees) * 60); //use the decimal portion of DDD and convert to minutes
            // The remaining 0.99 minutes times 60 gives 59.4 seconds.
            double seconds = (((coord - degrees) * 60) - minutes) * 60; //use the decimal portion of minutes and convert to seconds - max of 60 seconds

            //now copy into result array
            byte[] temp;
            // Each numerator and denominator is a 4-byte integer in the machine's byte order,
            // placed at fixed offsets 0, 4, 8, 12, 16 and 20.
            temp = BitConverter.GetBytes(degrees);
            Array.Copy(temp, 0, retval, 0, 4); //copy the integer value of degrees
            temp = BitConverter.GetBytes(1);
            Array.Copy(temp, 0, retval, 4, 4); //1 in the divisor so it's an integer.

            temp = BitConverter.GetBytes(minutes);
            Array.Copy(temp, 0, retval, 8, 4);
            temp = BitConverter.GetBytes(1);
            Array.Copy(temp, 0, retval, 12, 4); //1 in the divisor      

            // 59.4 * 10,000,000 = 594,000,000; seconds stay below 60, so the product stays under
            // uint's limit of about 4.29 billion.
            temp = BitConverter.GetBytes((uint)(seconds * 10000000)); //uint with the seconds*10000000 value
            Array.Copy(temp, 0, retval, 16, 4);
            temp = BitConverter.GetBytes(10000000);
            Array.Copy(temp, 0, retval, 20, 4); //10000000 in the divisor
            return retval;
        }

        /// <summary>
        /// Searches the installed GDI+ encoders for an exact MIME type match such as "image/jpeg"
        /// and returns null when none matches.
        /// </summary>
        public static ImageCodecInfo GetImageCodec(string mimetype)
        {
            foreach (ImageCodecInfo l_ICI in ImageCodecInfo.GetImageEncoders())
            {
                if (l_ICI.MimeType == mimetype)
                    return l_ICI;
            }

            return null;
        }

        private void btnSaveGPSRawData_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog(); // 파일 저장 대화 상자 실행
            dlg.Filter = "rt27 File|*.rt27";
            if (dlg.ShowDialog() == true)
            {
                string filename = dlg.FileName;
                using FileStream fs = File.Open(filename, FileMode.Create, FileAccess.ReadWrite);
                using BinaryWriter bw = new BinaryWriter(fs);

                // Only GPS raw-data rows are written, their bytes concatenated with no header or
                // separators.
                DataRow[] drArray = Global.Informations.LogDownload.LogTable.Select("LogType = " + (byte)LogType.GPSRawData);
                foreach (DataRow row in drArray)
                    bw.Write((byte[])row["RawData"]);

                bw.Close();

                Additional_Page.ShowMessage("Saved!", "", "OK");
            }
        }

        private void btnSaveLogFlightData_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog(); // 파일 저장 대화 상자 실행
            // Four filter entries give two layouts, each as CSV or as space-separated text;
            // FilterIndex picks among them.
            dlg.Filter = "Log Data File(CSV)|*.csv|Log Data File|*.txt|Log Data for Sylenex(CSV)|*.csv|Log Data File for Sylenex|*.txt";

            if (dlg.ShowDialog() == true)
            {
                string FileName = dlg.FileName;

                using StreamWriter sw = new StreamWriter(FileName);

                string tmpLog;

                // Filter entries 3 and 4 use the Sylenex layout, and the rows must hold
                // LogSylenexData for the casts below.
                if (dlg.FilterIndex == 3 || dlg.FilterIndex == 4)
                    tmpLog = LogSylenexData.LogTitleForUser;
                else
                    tmpLog = LogFlightData.LogTitleForUser;

                // The CSV choices (1 and 3) turn the space-separated title and rows into
                // comma-separated columns.
                if (dlg.FilterIndex == 1 || dlg.FilterIndex == 3)
                    tmpLog = tmpLog.Replace(' ', ',');

                // The column title line comes first, converted the same way as the data rows so
                // that columns line up.
                sw.WriteLine(tmpLog);

                // Each flight-data row yields one output line, in table order.
                DataRow[] drArray = Global.Informations.LogDownload.LogTable.Select("LogType = " + (byte)LogType.FlightData);
                for (int i = 0; i < drArray.Length; i++)
                {
                    if (dlg.FilterIndex == 3 || dlg.FilterIndex == 4)
                        tmpLog = ((LogSylenexData)(drArray[i]["Data"])).LogDataForUser();
                    else
                        tmpLog = ((LogFlightData)(drArray[i]["Data"])).LogDataForUser();

                    if (dlg.FilterIndex == 1 || dlg.FilterIndex == 3)
                        tmpLog = tmpLog.Replace(' ', ',');

                    sw.WriteLine(tmpLog);
                }

                sw.Close();

                Additional_Page.ShowMessage("Saved!", "", "OK");
            }
        }        

        private void btnSaveLogCamTriggBinary_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog(); // 파일 저장 대화 상자 실행
            dlg.Filter = "Georeference Binary File|*.ipgm";

            if (dlg.ShowDialog() == true)
            {
                string FileName = dlg.FileName;

                // Each trigger becomes a dictionary with fixed key names, so the output holds one
                // named record per camera trigger.
                List<SerializableDictionary<string, object>> Logs = new List<SerializableDictionary<string, object>>();

                DataRow[] drArray = Global.Informations.LogDownload.LogTable.Select("LogType = " + (byte)LogType.CamTrigg);

                foreach (DataRow row in drArray) 
                {
                    LogCamTrigg log = (LogCamTrigg)(row["Data"]);

                    SerializableDictionary<string, object> point = new SerializableDictionary<string, object>();
                    point.Add("Latitude", log.Latitude);
                    point.Add("Longitude", log.Longitude);
                    point.Add("Height", log.Height);
                    point.Add("Theta", log.Theta);
                    point.Add("Phi", log.Phi);
                    point.Add("Psi", log.Psi);
                    // GPSTime is stored as its DateTime value, unlike the text export, which
                    // formats it.
                    point.Add("GPSTime", log.GPSTime);
                    point.Add("Altitude", log.Altitude);
                    point.Add("LaserHeight", log.LaserHeight);
                    Logs.Add(point);
                }

                using StreamWriter sw = new StreamWriter(FileName, false, Encoding.UTF8);
                XmlSerializer s = new XmlSerializer(Logs.GetType());
                s.Serialize(sw, Logs);
                sw.Close();

                Additional_Page.ShowMessage("Saved!", "", "OK");
            }
        }
    }
}
