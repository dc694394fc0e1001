/*
 * Coordinates the application's work by routing file lists, presets and processing to the image
 * side or the PDF side according to the SelectedPage string. It expands folders and zip archives
 * into file paths and keeps per-user state in an application-data folder and a current-user
 * registry key. A job sets SelectedPage, adds files through setFilePathList and picks a preset
 * with SetJobDimensions, which hands bounds to controller_Image; ProcessFiles then runs once per
 * file. PreJobSize and PostJobSize accumulate byte counts for calculateSpaceSaved, and extracted
 * zips stay listed in cleanupDirs until CleanupDirs repacks or removes them. Network calls check
 * for updates, fetch a banner and report crash logs and installs, with marker files in the data
 * folder selecting the endpoints.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using Microsoft.Win32;
using System.Management;
using System.Reflection;
using System.Linq;
using System.IO.Compression;

namespace GarlaTra.Controller {
    public class controller_Main {
        private controller_Image controller_IMG;
        private controller_Pdf controller_PDF;
        private Models.model_Presets_Img model_presets_img;
        private Models.model_Presets_Pdf model_presets_pdf;
        private Models.model_FileList model_imgList;
        private Models.model_FileList model_pdfList;
        private string selectedPreset;
        private string selectedPage;
        private decimal preJobSize;
        private decimal postJobSize;
        /// <summary>
        /// Set by the constructor and static so the static unhandled-exception handler can reach
        /// it; every data file path in this class is built from it.
        /// </summary>
        public static string appDataDir;
        /// <summary>
        /// SetJobDimensions uses index 0 as the maximum height and index 1 as the maximum width; a
        /// 0 leaves that side unbounded.
        /// </summary>
        private List<int> customDimensions = new List<int> { 0, 0 };
        /// <summary>
        /// Shared by every RandomString call.
        /// </summary>
        static Random random = new Random();
        private string basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        /// <summary>
        /// Each entry is a pair: the original zip path at index 0 and its extraction folder at
        /// index 1.
        /// </summary>
        public List<List<string>> cleanupDirs = new List<List<string>>();

        /// <summary>
        /// The constructor gives this proxy the current user's default credentials, and it is
        /// assigned to the WebClient in the update, crash-log and check-in requests.
        /// </summary>
        private IWebProxy defaultWebProxy = WebRequest.DefaultWebProxy;

        public controller_Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnHandledErrorHandler);
            // appDataDir must be set before CheckProfileExist runs, because that method builds its
            // file path from it.
            appDataDir = CheckForAppdata();
            CheckProfileExist();
            this.controller_IMG = new controller_Image();
            this.controller_PDF = new controller_Pdf();
            this.model_presets_img = new Models.model_Presets_Img(this);
            this.model_presets_pdf = new Models.model_Presets_Pdf();
            this.model_imgList = new Models.model_FileList();
            this.model_pdfList = new Models.model_FileList();

            defaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
        }
        //Expands directories and zip files into their files. Returns a new List
        public List<string> SortFileList(List<string> filePathArray) {
            // Input order is kept. A path that throws, for example one that no longer exists, is
            // logged through WriteErrorReport and skipped while the remaining paths continue.
            List<string> newList = new List<string>();
            foreach (string i in filePathArray) {
                try
                {
                    if ((File.GetAttributes(i) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        //directory
                        try
                        {
                            // Files from every nested folder are added with no type filter at this
                            // point.
                            foreach (string file in Directory.GetFiles(i, "*.*", SearchOption.AllDirectories)) {
                                newList.Add(file);
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteErrorReport(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
                        }
                    }
                    else
                    {
                        // A zip is recognised by its header bytes, not its extension. Its
                        // extracted files are listed in place of the archive, and the pair is
                        // recorded so that CleanupDirs can later repack or delete the folder.
                        if (CheckForZip(i))
                        {
                            string extractPath = ProcessZip(i);
                            foreach (string file in Directory.GetFiles(extractPath, "*.*", SearchOption.AllDirectories)) {
                                newList.Add(file);
                            }
                            List<string> cleaupMapping = new List<string>();
                            cleaupMapping.Add(i);
                            cleaupMapping.Add(extractPath);
                            this.cleanupDirs.Add(cleaupMapping);
                        }
                        else
                        {
                            newList.Add(i);
                        }
                    }
                }
                catch (Exception err)
                {
                    WriteErrorReport(err.ToString(), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
            }
            return newList;
        }

        /// <summary>
        /// Sets the file path list up
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        public void setFilePathList(string filePath) {
            // Each call handles a single path; the loops below run over this one-element array.
            string[] files = { filePath };

            if (selectedPage == "tab_IMG") {
                foreach (string file in files) {
                    // A file is admitted only when its leading bytes match the current page's
                    // check. Only image sizes are added to PreJobSize, so PDF jobs leave the size
                    // counters untouched.
                    if (controller_IMG.IsValidImage(file)) {
                        model_imgList.AppendFilePath(file);
                        FileInfo info = new FileInfo(file);
                        PreJobSize += info.Length;
                    }
                }
            }
            else if (selectedPage == "tab_PDF") {
                foreach (string file in files) {
                    if (controller_IMG.IsValidPDF(file)) {
                        model_pdfList.AppendFilePath(file);
                    }
                }
            }
        }

        public string CheckForAppdata() {
            // Directory.CreateDirectory returns without error when the folder already exists, so
            // this can run at every start.
            string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telnonix");
            //Create Telnonix folder if it doesn't exist yet
            Directory.CreateDirectory(filepath);
            return filepath;
        }

        //Check if internet connection exists
        public bool CheckForInternetConnection() {
            try {
                // Success only means a response stream opened; any exception, including one raised
                // for an HTTP error status, returns false.
                using (var client = new WebClient())
                using (var stream = client.OpenRead("http://clients3.google.com/generate_204")) {
                    return true;
                }
            }
            catch {
                return false;
            }
        }

        //Checks for update
        public void CheckForUpdate() {
            string url;
            string bitVersion = "";
            if (Environment.Is64BitOperatingSystem)
            {
                bitVersion = "x64";
            }
            else
            {
                bitVersion = "x86";
            }
            // Two marker files pick the endpoint: dev.dat selects the development host and
            // staff.dat the staff access level, which gives four combinations. The OS bitness is
            // appended as the assembly parameter.
            if (File.Exists(Path.Combine(appDataDir, "dev.dat"))) {
                if (File.Exists(Path.Combine(appDataDir, "staff.dat"))) {//Staff Dev
                    url = "https://www.dev.update-portal.example/api/software/latest.json?app=ImageResizer&os=win&access=staff&assembly="+bitVersion;
                }
                else {// liaison dev
                    url = "https://www.dev.update-portal.example/api/software/latest.json?app=ImageResizer&os=win&access=liaison&assembly="+bitVersion;
                }
            }
            else {
                if (File.Exists(Path.Combine(appDataDir, "staff.dat"))) {//staff prod
                    url = "https://www.update-portal.example/api/software/latest.json?app=ImageResizer&os=win&access=staff&assembly="+bitVersion;
                }
                else {	//liaison prod
                    url = "https://www.update-portal.example/api/software/latest.json?app=ImageResizer&os=win&access=liaison&assembly=" + bitVersion;
                }
            }
            ClientVersion cVersion = new ClientVersion();
            try {            
                using (WebClient client = new WebClient())
                {
                    client.Proxy = this.defaultWebProxy;
                    // The response's version token is itself parsed as a JSON object holding
                    // download_url and version_number. An empty array in its place leaves cVersion
                    // unset.
                    string version = JObject.Parse(client.DownloadString(url)).SelectToken("version").ToString();
                    if (version!=null && version!="[]") {
                        cVersion.download_url = JObject.Parse(version).SelectToken("download_url").ToString();
                        cVersion.version_number = JObject.Parse(version).SelectToken("version_number").ToString();
                    }
                }
            }
            catch (Exception){
                Console.WriteLine("Couldnt reach chosen server...");
            }
            
            // The prompt appears only when a version number was read and it is newer than this
            // build; any network or parse failure above leaves version_number null, so nothing is
            // shown.
            if (cVersion.version_number!=null && CompareVers(cVersion.version_number)) {
                view_UpdatePrompt updatePrompt = new view_UpdatePrompt(cVersion.download_url);
                updatePrompt.ShowDialog();
            }
        }
        
        //Compares two (build) versions
        public bool CompareVers(string onlVer) {
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string thisAppVersion = fvi.ProductVersion;
            // Version compares component by component: a local 1.2.0 against a server 1.3 gives -1
            // because 2 is less than 3, so the method returns true. Both strings must parse as a
            // Version, or the constructor throws.
            Version thisAppVer = new Version(thisAppVersion), serverAppVer = new Version(onlVer);
            int versionComp = thisAppVer.CompareTo(serverAppVer);
            if (versionComp > 0) {
                return false;
                //The version is greater
            }
            else if (versionComp < 0) {
                return true;
                //The version is lower
            }
            else {
                return false;
                //The version is equal
            }
        }

        public List<string> GetFilePathList() {
            // An unset or unrecognised page returns an empty list.
            List<string> filePathList = new List<string>();
            if (selectedPage == "tab_IMG") {
                filePathList = model_imgList.GetFilePathList();
            }
            else if (selectedPage == "tab_PDF") {
                filePathList = model_pdfList.GetFilePathList();
            }
            return filePathList;
        }

        public int GetFilePathListCount() {
            int count = 0;
            if (selectedPage == "tab_IMG") {
                count = model_imgList.GetFilePathList().Count();
            }
            else if (selectedPage == "tab_PDF") {
                count = model_pdfList.GetFilePathList().Count();
            }
            return count;
        }

        public Dictionary<string, string> GetPresetList() {
            // Uses the same page routing as GetFilePathList; an unknown page gives an empty
            // dictionary.
            Dictionary<string, string> presetList = new Dictionary<string, string>();
            if (selectedPage == "tab_IMG") {
                presetList = model_presets_img.Preset_list;
            }
            else if (selectedPage == "tab_PDF") {
                presetList = model_presets_pdf.Preset_list;
            }
            return presetList;
        }

        public void SetJobDimensions(string profile) {
            // Both bounds are reset first so that a bound from the previous preset can't carry
            // over into this job.
            controller_IMG.SetMaxWidth(0);
            controller_IMG.SetMaxHeight(0);
            this.SelectedPreset = profile;
            if (this.SelectedPreset.Equals("Custom")) {
                // CustomDimensions[1] supplies the width bound and CustomDimensions[0] the height
                // bound.
                controller_IMG.SetMaxWidth(CustomDimensions[1]);
                controller_IMG.SetMaxHeight(CustomDimensions[0]);
            }
            else {
                foreach (KeyValuePair<string, string> p in GetPresetList()) {
                    string currentPreset;
                    if (p.Key == SelectedPreset) {
                        // Preset values are a letter followed by a number, as in
                        // GenerateDefaultList: "w550" sets width 550 and leaves height at 0, so
                        // ResizeImg scales proportionally. A number that fails to parse leaves 0,
                        // meaning no bound, and an unknown letter sets nothing.
                        currentPreset = p.Value.Substring(0, 1);
                        int presetSize = 0;
                        int.TryParse(p.Value.Substring(1), out presetSize);
                        switch (currentPreset) {
                            case "w":
                                controller_IMG.SetMaxWidth(presetSize);
                                break;
                            case "h":
                                controller_IMG.SetMaxHeight(presetSize);
                                break;
                        }
                        // Stops at the first matching key.
                        break;
                    }
                }
            }
        }

        public void ProcessFiles(string path) {
            if (selectedPage == "tab_IMG") {
                // With Custom, ResizeImg uses the exact bounds when both are set; every other
                // preset scales proportionally.
                if (this.SelectedPreset.Equals("Custom")) {
                    controller_IMG.ResizeImg(path, true);
                }
                else {
                    controller_IMG.ResizeImg(path, false);
                }
                // The file is measured after the resize has overwritten it, so this adds the new
                // size.
                FileInfo info = new FileInfo(path);
                PostJobSize += info.Length;
            }
            else if (selectedPage == "tab_PDF") {
                if(this.SelectedPreset== "Convert to Jpeg (Default width)") {
                    controller_PDF.PDFToImage(path,false);
                }
                else if (this.SelectedPreset == "Convert to Jpeg (600px width)") {
                    // This preset overwrites the image bounds with width 600 and no height, and
                    // they stay in place until the next SetJobDimensions; each returned image path
                    // is then resized in place.
                    List<string> imagePaths = controller_PDF.PDFToImage(path, false);
                    controller_IMG.SetMaxWidth(600);
                    controller_IMG.SetMaxHeight(0);
                    foreach (var item in imagePaths) {
                        controller_IMG.ResizeImg(item, false);
                    }
                }
                else if(this.SelectedPreset == "Compress Pdf") {
                    controller_PDF.CompressPDF(path);
                }
            }
        }

        public decimal calculateSpaceSaved() {
            // Converts bytes to mebibytes: 5,242,880 before and 2,097,152 after gives 3,145,728 /
            // 1024 / 1024 = 3. The result is negative when the files grew.
            return ((preJobSize - postJobSize) / 1024) / 1024;
        }

        public void ClearFileList() {
            // Resets both counters and both lists; cleanupDirs is not touched.
            PreJobSize = 0;
            PostJobSize = 0;
            model_imgList.ClearFilePathList();
            model_pdfList.ClearFilePathList();
        }
        
        //Creates the initial default list
        public void CheckProfileExist() {
            string filePath = Path.Combine(appDataDir, "profiles.dat");
            //Check if already exists
            if (!File.Exists(filePath)) {
                using (StreamWriter myWriter = File.CreateText(filePath)) {
                    //Writing into file
                    foreach (System.Collections.Generic.KeyValuePair<string, string> entry in GenerateDefaultList()) {
                        myWriter.WriteLine(entry.Key + "|" + entry.Value);
                    }
                }
            }
        }

        //Writes an error report into the Telnonix folder called Crashlog.txt
        public void WriteErrorReport(string exception, string methodName) {
            // The true argument opens the file in append mode so entries accumulate, and two blank
            // lines separate one entry from the next.
            using (StreamWriter crashFile = new StreamWriter(Path.Combine(appDataDir, "Crashlog.txt"), true)) {
                crashFile.WriteLine(DateTime.Now);
                crashFile.WriteLine("Method Name: " + methodName);
                crashFile.WriteLine(exception);
                crashFile.WriteLine();
                crashFile.WriteLine();
            }
        }

        public Dictionary<string, string> GenerateDefaultList() {
            Dictionary<string, string> dict = new Dictionary<string, string>(){
                { "Image Center (550px Width)", "w550" },
                { "Gallery (600px Height)", "h600" },
                { "Image Float (200px Width)", "w200" },
                { "Side Panel (220px Width)", "w220" },
                { "Design (2000px Width)", "w2000" },
                { "Newsflash (500px Width)", "w500" }
            };
            return dict;
        }

        public string SelectedPreset {
            get { return this.selectedPreset; }
            set { this.selectedPreset = value; }
        }

        public string SelectedPage {
            get { return this.selectedPage; }
            set { this.selectedPage = value; }
        }

        public void SubmitCrashLog(string crashLog) {
            string url = "";
            if (File.Exists(Path.Combine(appDataDir, "dev.dat"))) {
                // crashLog is appended to the query as given, and the body is sent empty.
                url = "http://www.dev.update-portal.example/api/error/log.json?app=resizer&data=" + crashLog;
            }
            else {
                url = "http://www.update-portal.example/api/error/log.json?app=resizer&data=" + crashLog;
            }
            var newData = "";
            try {
                using (WebClient client = new WebClient()) {
                    client.Proxy = this.defaultWebProxy;
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    client.UploadString(url, newData);
                }
            }
            catch (Exception e) {
                // A failed upload is itself appended to the same crash log.
                WriteErrorReport(e.ToString(), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        public bool CrashLogExists() {
            if (File.Exists(Path.Combine(appDataDir, "Crashlog.txt"))) {
                return true;
            }
            return false;
        }
        public void DeleteCrashLog() {
            File.Delete(Path.Combine(appDataDir, "Crashlog.txt"));
        }

        public bool getOverwriteValue() {
            // Convert.ToBoolean turns a missing value (null) into false and parses stored strings
            // such as "true".
            if (Convert.ToBoolean(getRegistryKey(@"Software\Telnonix\garlaTra").GetValue("OverwriteValue"))) {
                return true;
            }
            return false;
        }
        public void disableOverwritePopup() {
            // Stored as the string "false", which getOverwriteValue reads back through
            // Convert.ToBoolean.
            getRegistryKey(@"Software\Telnonix\garlaTra").SetValue("OverwriteValue", "false");
        }
        public bool GetFastProcessValue() {
            if (Convert.ToBoolean(getRegistryKey(@"Software\Telnonix\garlaTra").GetValue("FastProcessValue"))) {
                return true;
            }
            return false;
        }
        public void EnableFastProcess() {
            getRegistryKey(@"Software\Telnonix\garlaTra").SetValue("FastProcessValue", "true");
        }

        public bool CheckForZip(string path) {
            // Reads the whole file and compares its first four bytes with the zip local-file
            // signature; a file shorter than four bytes returns false.
            byte[] zipBytes = File.ReadAllBytes(path);
            byte[] zipHeader = new byte[] { 0x50, 0x4B, 0x03, 0x04 };
            return zipHeader.SequenceEqual(zipBytes.Take(zipHeader.Length));
        }

        public string ProcessZip(string zipPath) {
            // A fresh ten-character name from RandomString gives each archive its own folder under
            // the data directory.
            string dirName = RandomString(10);
            string path = Path.Combine(appDataDir, dirName);
            Directory.CreateDirectory(path);
            ZipFile.ExtractToDirectory(zipPath, path);
            return path;
        }

        public void ClearCleanupDirs() {
            // Only forgets the recorded pairs; the extraction folders on disk stay where they are.
            this.cleanupDirs.Clear();
        }

        /// <summary>
        /// Entries remain in cleanupDirs after this runs; ClearCleanupDirs empties the list.
        /// </summary>
        public void CleanupDirs(bool fullCleanup) {
            if(this.cleanupDirs.Count() > 0) {
                foreach (var folder in this.cleanupDirs) {
                    var zipPath = folder[0];
                    var extractPath = folder[1];                

                    string ZipTMPPath = Path.Combine(appDataDir, "tmp.zip");
                    // A full cleanup zips the extraction folder, which now holds the processed
                    // files, and copies the result over the original archive. Otherwise the
                    // archive keeps its old content and only the folder is deleted.
                    if (fullCleanup)
                    {
                        File.Delete(ZipTMPPath);
                        ZipFile.CreateFromDirectory(extractPath, ZipTMPPath);
                        File.Copy(ZipTMPPath, zipPath, true);
                    }
                    Directory.Delete(extractPath, true);
                    // tmp.zip is removed before and after every pass, because CreateFromDirectory
                    // throws if the target already exists.
                    File.Delete(ZipTMPPath);
                }
            }
        }

        public bool InitialCheckIn() {
            // True once ProcessInitalCheckIn has recorded a successful report; a missing value
            // reads as false.
            return Convert.ToBoolean(getRegistryKey(@"Software\Telnonix\garlaTra").GetValue("CheckInValue"));
        }

        public void ProcessInitalCheckIn() {
            string bitVersion = "";
            // Reads the OS caption through WMI; a null result becomes "Unknown" below.
            var os = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem")
            .Get()
            .Cast<ManagementObject>()
            .Select(x => x.GetPropertyValue("Caption"))
            .FirstOrDefault();

            var osName = os != null ? os.ToString() : "Unknown";
            // Spaces become underscores before the name goes into the query string, so "A B C"
            // becomes "A_B_C".
            osName = osName.Replace(" ", "_");
            if (Environment.Is64BitOperatingSystem) {
                bitVersion = "x64";
            }
            else {
                bitVersion = "x86";
            }
            string url = "";
            if(File.Exists(Path.Combine(appDataDir, "dev.dat"))) {
                url = "http://www.dev.update-portal.example/api/resizer/install.json?os=" + osName + "&assembly="+ bitVersion;
            }
            else {
                url = "http://www.update-portal.example/api/resizer/install.json?os=" + osName + "&assembly=" + bitVersion;
            }

            var newData = "";
            string response = "";
            try {
                using (WebClient client = new WebClient())
                {
                    client.Proxy = this.defaultWebProxy;
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    // An empty body is posted, and the response is kept for the success check
                    // below.
                    response = client.UploadString(url, newData);
                }
            }
            catch (Exception error) {
                WriteErrorReport(error.ToString(), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            // If the request failed, response is still empty and the flag stays unset, so
            // InitialCheckIn keeps returning false.
            if (response.Contains("success")) {
                getRegistryKey(@"Software\Telnonix\garlaTra").SetValue("CheckInValue", true);
            }
        }
        public static string RandomString(int length) {
            // Each of the length positions gets one character picked independently from the 26
            // upper-case letters and 10 digits.
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", length).Select(s => s[random.Next(s.Length)]).ToArray());
        }


        public decimal PreJobSize {
            get { return preJobSize; }
            set { preJobSize = value; }
        }
        public decimal PostJobSize {
            get { return postJobSize; }
            set { postJobSize = value; }
        }
        public List<int> CustomDimensions {
            get { return customDimensions; }
            set { customDimensions = value; }
        }
        static void UnHandledErrorHandler(object sender, UnhandledExceptionEventArgs args) {//Gets called when an unhandled exception gets called. Normally will time out the app, but in this case, allows the developers to figure out some problems.
            // Static because it is registered on the AppDomain, so it can reach only the static
            // appDataDir. It logs the message and the IsTerminating flag but not the stack trace.
            Exception e = (Exception)args.ExceptionObject;
            using (StreamWriter crashFile = new StreamWriter(Path.Combine(appDataDir, "Crashlog.txt"), true)) {
                crashFile.WriteLine(DateTime.Now);
                crashFile.WriteLine("UNHANDLED EXCEPTION - Controller_Main");
                crashFile.WriteLine(e.Message);
                crashFile.WriteLine(args.IsTerminating);
                crashFile.WriteLine();
                crashFile.WriteLine();
            }
        }
        public static RegistryKey getRegistryKey(string keyPath) {
            // Opens the current-user subkey for writing. OpenSubKey returns null when the key is
            // absent, and the callers above call GetValue or SetValue on the result directly.
            return Registry.CurrentUser.OpenSubKey(keyPath, true);
        }
        
        public bool hasBannerDownloaded() {
            if(File.Exists(getBannerPath())) {
                return true;
            }
            return false;
        }
        public string getBannerPath() {
            // The file has no extension; downloadBannerImage may store JPEG, PNG or GIF content
            // under this name.
            return Path.Combine(appDataDir,"banner");
        }
        public Image getBannerImage() {
            // GDI+ needs the stream for the whole lifetime of the returned image, so the file is read
            // into memory and not kept open.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(getBannerPath())));
        }
        public void downloadBannerImage() {
            string filePath = getBannerPath();
            string url = "https://www.update-portal.example/resizer-footer-image";
            // staff.dat selects the staff banner address in place of the general one.
            if (File.Exists(Path.Combine(appDataDir, "staff.dat"))) {
                url = "https://www.update-portal.example/garlatra-banner-staff";
            }
            try {
                using (WebClient wc = new WebClient())
                using (Image img = Image.FromStream(new MemoryStream(wc.DownloadData(url))))
                {
                    // Only JPEG, PNG and GIF downloads are saved, and each overwrites any previous
                    // banner; other formats are decoded and then dropped, leaving the old file in
                    // place.
                    if (ImageFormat.Jpeg.Equals(img.RawFormat))
                    {
                        img.Save(filePath, ImageFormat.Jpeg);
                    }
                    else if (ImageFormat.Png.Equals(img.RawFormat))
                    {
                        img.Save(filePath, ImageFormat.Png);
                    }
                    else if (ImageFormat.Gif.Equals(img.RawFormat))
                    {
                        img.Save(filePath, ImageFormat.Gif);
                    }
                }
            }
            catch (Exception) {
                // A banner that can't be fetched leaves view_Main on the bundled or earlier one.
                Console.WriteLine("Couldnt download the banner...");
            }

        }
        }
}
