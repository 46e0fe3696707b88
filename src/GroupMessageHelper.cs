/*
 * Wraps the compose box and message view of one group chat channel. Pictures dropped, pasted or
 * added as emoji go into the compose box as small inline thumbnails, and their full-size copies
 * are kept in a temp folder under a counter id that is also registered in GlobalState.ImagePaths.
 * On send, each picture is swapped for an [IMAGE_ID_n] marker and the text and images are uploaded
 * as one multipart form. Incoming messages come from form posts in three ways: an initial load
 * after the highest cached id, a five-second timer poll and a page request for older ones. Each
 * way skips ids already listed in a per-channel messageIds.txt, stores thumbnails per message,
 * passes the rest to GroupMessageRenderer and rewrites the id file. The current group and category
 * are read from the shared Groups instance at each call.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace Dorrorel
{
    /// <summary>
    /// Derives from RichTextBox, but the typing, drag-drop and paste handling shown here is wired
    /// to the separate sendRichTextBox passed in, not to this control itself.
    /// </summary>
    public class GroupMessageHelper : RichTextBox
    {
        private string groupName;
        private string categoryName;
        /// <summary>
        /// Static, so one value is shared by every instance; it is set through
        /// SetEncryptionPassword.
        /// </summary>
        private static string encryptionPassword;

        /// <summary>
        /// One client shared by all instances and reused for every upload, message query and image
        /// download below.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// A single viewer that is reused for each opened image and replaced only after it has been
        /// disposed.
        /// </summary>
        private ShowImages showImagesForm; // To hold a ShowImages instance
        
        public bool DragDropOccurred { get; private set; }
        /// <summary>
        /// Folder under the application base directory holding the full-size "{id}.png" and
        /// "Thumbnail_{id}.png" files of the message being composed; HandleSendButtonClick deletes
        /// and recreates it after a successful send.
        /// </summary>
        private string tempDirectory;
        private WebView2 webBrowser;
        private string userName;
        /// <summary>
        /// Next id handed out by GenerateUniqueImageId; reset to 0 together with
        /// GlobalState.ImagePaths after a successful send.
        /// </summary>
        private int imageCount = 0;
        private DateTime savedTimestamp;
        private Groups groupsInstance;
        private Timer messageTimer;
        private List<JObject> allMessages = new List<JObject>();
        bool isContentBeingAdded = false;
        /// <summary>
        /// Set around each Paste() call this class makes on the compose box, so that HandlePaste
        /// returns at once if it is reached while the helper's own thumbnail paste is running.
        /// </summary>
        private bool isProgrammaticPaste = false;
        private bool isDoubleClickHandled = false;

        public event EventHandler SendButtonClicked;
        public RichTextBox sendRichTextBox;
        private CustomMessageBoxLoading loadingForm;
        /// <summary>
        /// Receives every batch of fetched messages; all three load paths hand their new messages
        /// to RenderMessages on it.
        /// </summary>
        private GroupMessageRenderer? messageRenderer;

        /// <summary>
        /// Writes the group and category onto the Groups instance, which the timer, the send path
        /// and older-message requests later read instead of this object's own fields. It also takes
        /// over the compose box: the box is cleared, subscribed for drag and Ctrl+V, and URL
        /// detection and automatic drag-drop are turned off. With automatic drag-drop off, the
        /// DragDrop handler below decides what a drop inserts.
        /// </summary>
        public GroupMessageHelper(WebView2 webBrowser, string userName, string groupName, string categoryName, RichTextBox sendRichTextBox, Groups groupsInstance)
        {
            showImagesForm = new ShowImages();
            this.groupsInstance = groupsInstance;
            this.webBrowser = webBrowser;
            this.userName = userName;
            this.groupsInstance.groupName = groupName;
            this.groupsInstance.categoryName = categoryName;
            this.groupName = groupName;
            this.categoryName = categoryName;
            this.sendRichTextBox = sendRichTextBox;
            this.sendRichTextBox.Clear();
            this.sendRichTextBox.AllowDrop = true;
            this.sendRichTextBox.DragEnter += sendRichTextBox_DragEnter;
            this.sendRichTextBox.DragDrop += sendRichTextBox_DragDrop;
            this.sendRichTextBox.KeyDown += SendRichTextBox_KeyDown;
            this.sendRichTextBox.DetectUrls = false;
            this.sendRichTextBox.AutoWordSelection = false;
            this.sendRichTextBox.EnableAutoDragDrop = false;
            this.messageRenderer = new GroupMessageRenderer(webBrowser);

            // Use the single instance of Timer
            InitializeTimer();

            // The folder is created up front because SaveOriginalAndThumbnailImages saves into it
            // without checking that it exists.
            this.tempDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
            if (!Directory.Exists(this.tempDirectory))
            {
                Directory.CreateDirectory(this.tempDirectory);
            }

            // Called without being awaited, so the constructor returns before the browser script
            // and message handler are attached.
            InitializeWebView2();
        }

        /// <summary>
        /// The null check keeps repeated calls on one instance from creating a second timer or
        /// subscribing MessageTimer_Tick twice.
        /// </summary>
        private void InitializeTimer()
        {
            if (messageTimer == null)
            {
                messageTimer = new Timer();

                // A WinForms Timer raises Tick on the UI thread, so the polling it starts runs
                // alongside UI work on that thread between awaits.
                messageTimer.Interval = 5000; // Update every 5 seconds
                messageTimer.Tick += MessageTimer_Tick; // Set event handler only once
            }
        }

        /// <summary>
        /// Polling begins only when this is called; the constructor creates the timer but does not
        /// start it.
        /// </summary>
        public async void StartTimer()
        {
            messageTimer.Start();
        }

        public void StopTimer()
        {
            messageTimer.Stop();
        }

        public virtual void OnSendButtonClicked(EventArgs e)
        {
            SendButtonClicked?.Invoke(this, e);
        }

        /// <summary>
        /// If the browser core does not exist yet, the script and message handler are attached
        /// later in the InitializationCompleted callback. Subscribing does not itself start
        /// initialization; LoadMessages starts it by calling EnsureCoreWebView2Async. If the core
        /// already exists, the same setup runs at once through InitializeScriptAndHandlers.
        /// </summary>
        private async void InitializeWebView2()
        {
            if (webBrowser.CoreWebView2 == null)
            {
                webBrowser.CoreWebView2InitializationCompleted += async (sender, args) =>
                {
                    if (args.IsSuccess)
                    {
                        string scriptPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mouse.js");
                        if (File.Exists(scriptPath))
                        {
                            string scriptContent = File.ReadAllText(scriptPath);
                            // A script registered this way runs in each document created after
                            // registration, so it reaches pages loaded later, not a page that is
                            // already showing.
                            await webBrowser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(scriptContent);
                        }
                        else
                        {
                            CustomMessageBox.Show("Script file not found: " + scriptPath, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                        }

                        // Messages posted from the page are routed to OnWebMessageReceived, which
                        // acts on the "showImage" and "loadOlderMessages" actions.
                        webBrowser.CoreWebView2.WebMessageReceived += OnWebMessageReceived;
                    }
                    else
                    {
                        CustomMessageBox.Show("Failed to initialize CoreWebView2.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    }
                };
            }
            else
            {
                await InitializeScriptAndHandlers();
            }
        }

        /// <summary>
        /// Public entry point for a full load. Errors that escape LoadMessages are written to the
        /// console rather than thrown to the caller.
        /// </summary>
        public async Task LoadMessagesFromWorld(string phpUrl, string categoryName, string groupName, bool checkForNewMessages = false)
        {
            try
            {
                await LoadMessages(phpUrl, categoryName, groupName, checkForNewMessages);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while loading messages: " + ex.Message);
            }
        }

        /// <summary>
        /// Scrolls the page to its end after rendering. It does nothing but log when the browser
        /// core is not ready, and script errors are logged, not thrown.
        /// </summary>
        private async Task ScrollToBottom()
        {
            string script = "window.scrollTo(0, document.body.scrollHeight);";

            try
            {
                if (webBrowser.CoreWebView2 != null)
                {
                    // The short wait lets the page lay out freshly rendered messages before
                    // scrollHeight is read.
                    await Task.Delay(100);
                    await webBrowser.CoreWebView2.ExecuteScriptAsync(script);
                }
                else
                {
                    Console.WriteLine("WebView2 is not initialized.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error executing scroll script: " + ex.Message);
            }
        }

        public static void SetEncryptionPassword(string password)
        {
            encryptionPassword = password; // Set static password for encryption
        }

        /// <summary>
        /// Used before each message load so that the id file's folder exists before messageIds.txt
        /// is read or written.
        /// </summary>
        public void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Moves downloaded thumbnails into
        /// Images\GroupMessages\group\category\messageId\Resized\imageId.png, under the system temp
        /// folder when isTemp is true (as in every call here) or else under the application base
        /// directory. It awaits nothing, so it runs to completion on the caller's thread.
        /// </summary>
        private async Task SaveThumbnailsToDisk(string groupName, string categoryName, string messageId, Dictionary<string, string> thumbnails, bool isTemp = false)
        {
            // Determine the base path based on whether we are in temporary mode
            string basePath = isTemp ? Path.GetTempPath() : AppDomain.CurrentDomain.BaseDirectory;
            string categoryPath = Path.Combine(basePath, "Images", "GroupMessages", groupName, categoryName);
            string resizedPath = Path.Combine(categoryPath, messageId, "Resized");

            // A messageId that resolves outside the category folder, for example one holding
            // "..\..", makes the whole batch for that message be skipped, with nothing created on
            // disk.
            if (!IsPathInsideFolder(categoryPath, resizedPath))
            {
                Console.WriteLine($"Invalid message ID {messageId}: thumbnails not saved.");
                return;
            }

            // Ensure the directory exists
            Directory.CreateDirectory(resizedPath);

            foreach (var entry in thumbnails)
            {
                string imageId = entry.Key;
                string tempFileName = entry.Value; // Temporary file path
                string destinationFileName = Path.Combine(resizedPath, $"{imageId}.png");

                // Checks each imageId the same way against the Resized folder, so one bad id skips
                // only that file.
                if (!IsPathInsideFolder(resizedPath, destinationFileName))
                {
                    Console.WriteLine($"Invalid image ID {imageId}: thumbnail not saved.");
                    continue;
                }

                try
                {
                    // Move the file to the resized folder
                    byte[] imageBytes = File.ReadAllBytes(tempFileName);
                    File.WriteAllBytes(destinationFileName, imageBytes);

                    // Delete the temporary thumbnail file
                    File.Delete(tempFileName);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error saving thumbnail for image ID {imageId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Returns true only for a path that resolves strictly below the folder, comparing paths
        /// without regard to case. The folder gets a trailing separator first: with folder
        /// "X\Resized", "X\Resized\5.png" matches, but "X\ResizedOld\5.png" does not, and neither
        /// does "X\Resized" itself.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same setup as the initialization callback above, for a browser core that already exists.
        /// </summary>
        private async Task InitializeScriptAndHandlers()
        {
            string scriptPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mouse.js");
            if (File.Exists(scriptPath))
            {
                string scriptContent = File.ReadAllText(scriptPath);
                await webBrowser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(scriptContent);
            }
            else
            {
                CustomMessageBox.Show("Script file not found: " + scriptPath, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            webBrowser.CoreWebView2.WebMessageReceived += OnWebMessageReceived;
        }

        /// <summary>
        /// Shows a downloaded full-size image in the shared ShowImages window. A window the user
        /// has closed is disposed and gets replaced by a new one.
        /// </summary>
        private void ShowImageInPictureBox(string imagePath)
        {
            try
            {
                if (File.Exists(imagePath))
                {
                    // Make sure the ShowImages form is still active and has not been disposed.
                    if (showImagesForm == null || showImagesForm.IsDisposed)
                    {
                        showImagesForm = new ShowImages();
                    }

                    // Call SetImage to set the image, making sure the ShowImages form is ready to receive the image.
                    showImagesForm.SetImage(imagePath);  // Pfad anstelle des komprimierten Images übergeben

                    // Sicherstellen, dass das Formular angezeigt wird
                    showImagesForm.Show();
                }
                else
                {
                    Console.WriteLine("Bild nicht gefunden: " + imagePath);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Fehler beim Anzeigen des Bildes. Bitte überprüfen Sie die Konfiguration. \n" + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// For each message id, downloads its thumbnails one after another and then hands the ones
        /// that arrived to SaveThumbnailsToDisk. A failed download is logged and leaves that image
        /// out; if none of a message's thumbnails arrived, nothing is saved for it.
        /// </summary>
        private async Task DownloadThumbnails(Dictionary<string, List<string>> thumbnailsToDownload, string groupName, string categoryName)
        {
            foreach (var entry in thumbnailsToDownload)
            {
                string messageId = entry.Key;
                List<string> imageIdsToDownload = entry.Value;

                if (imageIdsToDownload.Count > 0)
                {
                    // Track downloaded thumbnails
                    var downloadedThumbnails = new Dictionary<string, string>();

                    foreach (string imageId in imageIdsToDownload)
                    {
                        // Download each thumbnail and store it temporarily
                        string? tempFileName = await DownloadImageById(imageId, isThumbnail: true);
                        if (tempFileName != null)
                        {
                            downloadedThumbnails[imageId] = tempFileName; // Track temp file path for later move
                        }
                        else
                        {
                            Console.WriteLine("Failed to download thumbnail ID " + imageId);
                        }
                    }

                    // Save downloaded thumbnails after all are downloaded
                    if (downloadedThumbnails.Count > 0)
                    {
                        await SaveThumbnailsToDisk(groupName, categoryName, messageId, downloadedThumbnails, isTemp: true);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the bytes under a new GUID name in MyAppTempImages, so copies never collide and
        /// do not live in tempDirectory. HandleSendButtonClick relies on this for the upload
        /// copies, which it deletes itself.
        /// </summary>
        private string SaveTempImage(byte[] imageData)
        {
            string tempFolder = Path.Combine(Path.GetTempPath(), "MyAppTempImages");
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            string tempFilePath = Path.Combine(tempFolder, $"{Guid.NewGuid()}.png");
            File.WriteAllBytes(tempFilePath, imageData);

            return tempFilePath;
        }

        /// <summary>
        /// Replaces the first picture in the RTF with the marker text. From the first "\pict" it
        /// walks forward until it has passed eight closing braces, then cuts from "\pict" up to
        /// that point and puts the marker plus one "}" in its place. If there is no "\pict" or
        /// fewer than eight braces follow it, the content is left unchanged. Since only the first
        /// remaining picture is replaced, repeated calls replace the pictures front to back.
        /// </summary>
        private void ReplaceImageInRtf(ref string rtfContent, string imageIdText)
        {
            try
            {
                int pictStart = rtfContent.IndexOf(@"\pict");
                if (pictStart == -1)
                {
                    Console.WriteLine("DEBUG: No \\pict tag found in RTF content.");
                    return;
                }

                int braceCount = 0;
                int endOfImage = pictStart;
                while (endOfImage < rtfContent.Length && braceCount < 8)
                {
                    if (rtfContent[endOfImage] == '}') braceCount++;
                    endOfImage++;
                }
                if (braceCount < 8)
                {
                    Console.WriteLine("DEBUG: Could not locate end of image in RTF content.");
                    return;
                }

                rtfContent = rtfContent.Substring(0, pictStart) + imageIdText + "}" + rtfContent.Substring(endOfImage);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"ERROR: Exception in ReplaceImageInRtf: {ex.Message}");
            }
        }

        /// <summary>
        /// Takes the next image id, saves the full-size copy and thumbnail, and pastes the
        /// thumbnail at the caret of the compose box. It does this by putting the thumbnail on the
        /// clipboard, so whatever the user had copied is replaced. When the file cannot be read,
        /// the id is used up but nothing is inserted.
        /// </summary>
        private async Task ProcessAndInsertThumbnailImage(string imagePath, bool isPaste)
        {
            int imageId = GenerateUniqueImageId();
            string thumbnailPath;
            try
            {
                thumbnailPath = await SaveOriginalAndThumbnailImages(imagePath, imageId);
            }
            catch (Exception ex)
            {
                // A file named like a picture whose content is none is left out.
                CustomMessageBox.Show($"The picture could not be read: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            if (!string.IsNullOrEmpty(thumbnailPath))
            {
                // Image.FromFile keeps the thumbnail file open until the using block disposes the
                // image, which happens after the paste.
                using (Image thumbnail = Image.FromFile(thumbnailPath))
                {
                    // Clipboard access and Paste must run on the control's thread, so when called
                    // from elsewhere the same steps are marshalled through Invoke.
                    if (sendRichTextBox.InvokeRequired)
                    {
                        sendRichTextBox.Invoke(new Action(() =>
                        {
                            System.Windows.Forms.Clipboard.SetImage(thumbnail);
                            isProgrammaticPaste = true;
                            sendRichTextBox.Paste();
                            isProgrammaticPaste = false;
                        }));
                    }
                    else
                    {
                        System.Windows.Forms.Clipboard.SetImage(thumbnail);
                        isProgrammaticPaste = true;
                        sendRichTextBox.Paste();
                        isProgrammaticPaste = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It saves "{id}.png" and "Thumbnail_{id}.png" into
        /// tempDirectory and registers the full-size path in GlobalState.ImagePaths under the id.
        /// HandleSendButtonClick later rebuilds the path from tempDirectory and the id, so these
        /// file names must stay in step with it. Any failure is logged and rethrown to
        /// ProcessAndInsertThumbnailImage.
        /// </summary>
        private async Task<string> SaveOriginalAndThumbnailImages(string filePath, int imageId)
        {
            return await Task.Run(() =>
            {
                try
                {
                    using (Image originalImage = Image.FromFile(filePath))
                    {
                        // Save the full-size image to disk and store in GlobalState
                        string originalImagePath = Path.Combine(tempDirectory, $"{imageId}.png");
                        string thumbnailImagePath = Path.Combine(tempDirectory, $"Thumbnail_{imageId}.png");

                        // Save original image
                        originalImage.Save(originalImagePath, ImageFormat.Png);
                        // The id is registered before the file check below, so it stays in
                        // GlobalState.ImagePaths even if the check then throws.
                        GlobalState.ImagePaths[imageId] = originalImagePath;  // Store path in GlobalState.ImagePaths

                        // Confirm saving
                        if (!File.Exists(originalImagePath))
                        {
                            Console.WriteLine($"ERROR: Original image was not saved correctly at {originalImagePath}");
                            throw new Exception("Original image not saved: " + originalImagePath);
                        }

                        // Generate and save thumbnail
                        using (Image thumbnail = CreateThumbnail(originalImage, 100))
                        {
                            thumbnail.Save(thumbnailImagePath, ImageFormat.Png);

                            // Confirm thumbnail saving
                            if (!File.Exists(thumbnailImagePath))
                            {
                                Console.WriteLine($"ERROR: Thumbnail was not saved correctly at {thumbnailImagePath}");
                                throw new Exception("Thumbnail not saved: " + thumbnailImagePath);
                            }
                        }

                        return thumbnailImagePath; // Return path to the thumbnail for Rich Text Box
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"ERROR: Exception in SaveOriginalAndThumbnailImages: {ex.Message}");
                    throw;
                }
            });
        }

        /// <summary>
        /// Decides by extension only, ignoring case: "photo.JPG" passes and "photo.webp" does not,
        /// whatever the content. Files with unreadable content are caught later, when they are
        /// loaded.
        /// </summary>
        private bool IsImageFile(string filename)
        {
            string ext = Path.GetExtension(filename).ToLower();
            return ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp";
        }

        /// <summary>
        /// Writes an in-memory image (from the clipboard or an emoji) to a GUID-named PNG in
        /// MyAppTempImages, so it can go through the same file-based path as dropped files.
        /// </summary>
        private string SaveImageToTempFile(Image image)
        {
            // Create a temporary folder if it doesn't exist
            string tempFolder = Path.Combine(Path.GetTempPath(), "MyAppTempImages");
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            // Save the original image
            string originalImagePath = Path.Combine(tempFolder, $"{Guid.NewGuid()}.png");
            image.Save(originalImagePath, ImageFormat.Png);

            return originalImagePath;  // Return path to the original image
        }

        /// <summary>
        /// Ctrl+V is taken over completely. With SuppressKeyPress set, the box's own paste does not
        /// run as well, so a copied picture goes in as a small thumbnail rather than at full size.
        /// </summary>
        private void SendRichTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                HandlePaste();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Post-increment: the first call returns 0, the next 1, and so on. Ids restart at 0 after
        /// each successful send, when the files and GlobalState.ImagePaths entries they named are
        /// cleared too.
        /// </summary>
        private int GenerateUniqueImageId()
        {
            return imageCount++;
        }
        /// <summary>
        /// Accepts only file drops, shown as a copy; text or picture data dragged from elsewhere is
        /// refused.
        /// </summary>
        private void sendRichTextBox_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Inserts a thumbnail for each dropped file with an image extension, one at a time in drop
        /// order, and silently skips other files. GlobalState.IsContentBeingAdded stays true for
        /// the whole batch.
        /// </summary>
        public async void sendRichTextBox_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                GlobalState.IsContentBeingAdded = true;
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                foreach (string file in files)
                {
                    if (IsImageFile(file))
                    {
                        await ProcessAndInsertThumbnailImage(file, false);
                    }
                }

                GlobalState.IsContentBeingAdded = false;
            }
        }

        /// <summary>
        /// Checks the clipboard in a fixed order, and only the first kind present is used: a file
        /// list (image files only), then a picture, then text. A copied picture is first written to
        /// a temp file so it can share the file path used for dropped files.
        /// </summary>
        public async void HandlePaste()
        {
            if (isProgrammaticPaste) return;

            IDataObject? data = System.Windows.Forms.Clipboard.GetDataObject();
            GlobalState.IsContentBeingAdded = true;

            if (System.Windows.Forms.Clipboard.ContainsFileDropList())
            {
                var fileDropList = System.Windows.Forms.Clipboard.GetFileDropList();
                foreach (var filePath in fileDropList)
                {
                    if (IsImageFile(filePath))
                    {
                        await ProcessAndInsertThumbnailImage(filePath, true);
                    }
                }
            }
            else if (System.Windows.Forms.Clipboard.ContainsImage())
            {
                var image = System.Windows.Forms.Clipboard.GetImage();
                if (image != null)
                {
                    string imagePath = SaveImageToTempFile(image);
                    await ProcessAndInsertThumbnailImage(imagePath, true);
                }
            }
            else if (System.Windows.Forms.Clipboard.ContainsText())
            {
                string text = System.Windows.Forms.Clipboard.GetText();
                int insertionStart = sendRichTextBox.TextLength;
                sendRichTextBox.AppendText(text + " ");

                sendRichTextBox.Select(insertionStart, text.Length + 1);
                sendRichTextBox.SelectionLength = 0;
            }

            GlobalState.IsContentBeingAdded = false;
        }


        /// <summary>
        /// Adds an emoji picture the same way as a pasted one: it is copied to MyAppTempImages,
        /// given an id and a full-size file in tempDirectory, and its thumbnail is pasted via the
        /// clipboard. The caret is then moved to the end. Failures are only logged.
        /// </summary>
        public async Task AddEmojiToMessage(Image emojiImage)
        {
            try
            {
                // Generate unique ID and save the image
                int imageId = GenerateUniqueImageId();
                string emojiPath = SaveImageToTempFile(emojiImage);

                // Process image and generate thumbnail
                byte[] thumbnailData = await ProcessImageForThumbnails(emojiPath, imageId);

                // Insert thumbnail into Rich Text Box
                if (thumbnailData != null)
                {
                    using (var ms = new MemoryStream(thumbnailData))
                    {
                        using (Image thumbnail = Image.FromStream(ms))
                        {
                            System.Windows.Forms.Clipboard.SetImage(thumbnail);
                        }

                        isProgrammaticPaste = true;
                        sendRichTextBox.Paste();  // Insert thumbnail
                        isProgrammaticPaste = false;
                    }
                }

                // Move cursor to end after insertion
                sendRichTextBox.SelectionStart = sendRichTextBox.TextLength;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error adding emoji to message: {ex.Message}");
            }
        }

        /// <summary>
        /// Does the same saving and registering as SaveOriginalAndThumbnailImages, but returns the
        /// thumbnail as PNG bytes instead of its path, and lets exceptions reach the caller without
        /// logging.
        /// </summary>
        private async Task<byte[]> ProcessImageForThumbnails(string filePath, int imageId)
        {
            return await Task.Run(() =>
            {
                using (Image originalImage = Image.FromFile(filePath))
                {
                    // Save the full-size image to disk and store in GlobalState
                    string originalImagePath = Path.Combine(tempDirectory, $"{imageId}.png");
                    originalImage.Save(originalImagePath, ImageFormat.Png);

                    GlobalState.ImagePaths[imageId] = originalImagePath;  // Store path in GlobalState.ImagePaths

                    // Generate and save thumbnail
                    using (Image thumbnail = CreateThumbnail(originalImage, 100))
                    {
                        string thumbnailImagePath = Path.Combine(tempDirectory, $"Thumbnail_{imageId}.png");
                        thumbnail.Save(thumbnailImagePath, ImageFormat.Png);

                        using (MemoryStream ms = new MemoryStream())
                        {
                            thumbnail.Save(ms, ImageFormat.Png);
                            return ms.ToArray();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Scales an image so that its longer side becomes maxDimension, keeping its proportions.
        /// An image that already fits, for example 80x60 at 100, is copied unchanged. A 400x200
        /// image has ratio 2.0 and becomes 100x50; a 200x400 one has ratio 0.5 and becomes 50x100.
        /// A 1000x5 strip would give 100/200 = 0.5, which truncates to 0, so Math.Max keeps the
        /// height at 1 pixel.
        /// </summary>
        private Image CreateThumbnail(Image originalImage, int maxDimension)
        {
            int originalWidth = originalImage.Width;
            int originalHeight = originalImage.Height;

            // Check if the image is smaller in width and height than the target size
            if (originalWidth <= maxDimension && originalHeight <= maxDimension)
            {
                // If the image is smaller, return a copy of the original image without adjusting its size
                return new Bitmap(originalImage);
            }

            // Calculate the aspect ratio
            double aspectRatio = (double)originalWidth / originalHeight;

            // Determine the width and height of the thumbnail
            int thumbnailWidth, thumbnailHeight;
            if (aspectRatio > 1) // Landscape orientation
            {
                thumbnailWidth = maxDimension;
                thumbnailHeight = Math.Max(1, (int)(maxDimension / aspectRatio));
            }
            else // Portrait orientation or square
            {
                thumbnailWidth = Math.Max(1, (int)(maxDimension * aspectRatio));
                thumbnailHeight = maxDimension;
            }

            // Create the resized thumbnail
            Bitmap thumbnail = new Bitmap(thumbnailWidth, thumbnailHeight, PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(thumbnail))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(originalImage, 0, 0, thumbnailWidth, thumbnailHeight);
            }
            return thumbnail;
        }

        /// <summary>
        /// Polls for newer messages every tick, but only while the Groups instance holds both a
        /// category and a group name. Errors are caught here because an exception leaving an async
        /// void handler would not reach any caller.
        /// </summary>
        private async void MessageTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Check if the category and group are set
                if (!string.IsNullOrEmpty(groupsInstance.categoryName) && !string.IsNullOrEmpty(groupsInstance.groupName))
                {
                    // Load only new messages at regular intervals with the correct parameter count
                    await LoadNewMessages("https://www.groupchat.example/DownloadGroupChannelNewMessage.php", groupsInstance.categoryName, groupsInstance.groupName);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in MessageTimer_Tick: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends the composed message and resets the compose state. A failed send leaves the
        /// message in the box for another try. A successful one clears the box, raises
        /// SendButtonClicked, wipes tempDirectory, the id counter, GlobalState.ImagePaths and the
        /// clipboard, and then reloads messages. When there is neither text nor any image, nothing
        /// is posted, but the box is still cleared and messages are reloaded.
        /// </summary>
        public async Task HandleSendButtonClick()
        {
            string messageText = sendRichTextBox.Text;

            // Check if there is a message text or images to send
            if (string.IsNullOrWhiteSpace(messageText) && !GlobalState.ImagePaths.Any())
            {
                Console.WriteLine("DEBUG: No message or images to send.");
            }

            // Group and category are read from the Groups instance at send time, so a channel
            // switch made after construction is honoured.
            string groupName = groupsInstance.groupName;
            string categoryName = groupsInstance.categoryName;
            var imageIdToFilePathMap = new Dictionary<string, string>();
            var imageProcessingTasks = new List<Task>();
            groupsInstance.ShowProgressBar();
            // Saved before any marker replaces a picture, so the original pictures can be put back
            // if the send fails.
            string initialRtfContent = sendRichTextBox.Rtf;
            // The async lambda contains no await, so each one runs to completion while ToList
            // enumerates the keys, and Task.WhenAll receives tasks that have already finished. For
            // each key, ReplaceImageInRtf replaces whichever picture is first in the box at that
            // moment. Markers are therefore given out in the order the keys are visited, and
            // messageText is re-read after each replacement so it carries the markers.
            imageProcessingTasks = GlobalState.ImagePaths.Keys.Select(async imageId =>
            {
                // Use the placeholder format [IMAGE_ID_X] consistently in both RTF content and searching
                string originalImagePath = Path.Combine(tempDirectory, $"{imageId}.png");
                string imageIdText = $"[IMAGE_ID_{imageId}]";

                if (File.Exists(originalImagePath))
                {
                    Console.WriteLine($"DEBUG: Original image found for ImageID {imageId}.");

                    // Replace the thumbnail with the placeholder text in RTF (for recognition later)
                    string sendRtfContent = sendRichTextBox.Rtf;
                    ReplaceImageInRtf(ref sendRtfContent, imageIdText);
                    sendRichTextBox.Rtf = sendRtfContent;
                    messageText = sendRichTextBox.Text;

                    // Save the original image to a temporary file for transmission
                    string tempImagePath = SaveTempImage(File.ReadAllBytes(originalImagePath));
                    // Same id as in the placeholder; SendMessageToServer posts this file under
                    // images[id]. The copy lives in MyAppTempImages, so it survives the deletion
                    // of tempDirectory below, and is deleted once sent.
                    imageIdToFilePathMap.Add(imageId.ToString(), tempImagePath);
                }
                else
                {
                    Console.WriteLine($"ERROR: Original image for ImageID {imageId} not found. Path: {originalImagePath}");
                }
            }).ToList();

            await Task.WhenAll(imageProcessingTasks);

            // Only proceed if there is valid message text or images
            if (!string.IsNullOrWhiteSpace(messageText) || imageIdToFilePathMap.Any())
            {
                // The temp upload copies are deleted right after the attempt, whether it succeeded
                // or not; a retry makes fresh copies from tempDirectory.
                bool sent = await SendMessageToServer(this.userName, groupName, categoryName, messageText, imageIdToFilePathMap);
                foreach (string tempImagePath in imageIdToFilePathMap.Values)
                {
                    File.Delete(tempImagePath);
                }
                // A message that was not sent stays in the box, with its pictures, for another try.
                if (!sent)
                {
                    // A text-only message needs no restoring, because its text was never changed.
                    if (imageIdToFilePathMap.Count > 0)
                    {
                        // The pictures were replaced by their markers above; they are put back.
                        sendRichTextBox.Rtf = initialRtfContent;
                    }
                    groupsInstance.HideProgressBar();
                    return;
                }
            }
            else
            {
                Console.WriteLine("DEBUG: No message or images to send.");
            }

            sendRichTextBox.Clear();
            OnSendButtonClicked(EventArgs.Empty);

            // Deleting and recreating the folder removes the full-size images and thumbnails of
            // the message just sent. This has to happen together with the counter and ImagePaths
            // reset below, so that the reused ids start against an empty folder.
            Directory.Delete(tempDirectory, true);
            Directory.CreateDirectory(tempDirectory);
            imageCount = 0;
            GlobalState.ImagePaths.Clear();
            // Removes the last thumbnail this class put on the clipboard.
            System.Windows.Forms.Clipboard.Clear();
            // A full reload fetches everything after the highest cached id, which includes the
            // message just posted.
            await LoadMessages("https://www.groupchat.example/DownloadGroupChannelMessage.php", categoryName, groupName);
            // Waits until the browser core is ready before the progress bar is hidden.
            await webBrowser.EnsureCoreWebView2Async();
              groupsInstance.HideProgressBar();
        }
        /// <summary>
        /// Posts one multipart form: SenderName, GroupName, CategoryName, MessageText, a UTC
        /// Timestamp and one PNG part per image. Each image part is named images[id] with file name
        /// id.png, matching [IMAGE_ID_id] in the text. Nothing is sent when groupName is empty, and
        /// every error ends in a message box without being rethrown; the result tells whether the
        /// server took the message.
        /// </summary>
        public async Task<bool> SendMessageToServer(string senderName, string groupName, string categoryName, string messageText, Dictionary<string, string> imageIdToFilePathMap)
        {
            try
            {
                if (!string.IsNullOrEmpty(groupName))
                {
                    using (var content = new MultipartFormDataContent())
                    {
                        // Add form data fields
                        content.Add(new StringContent(senderName), "SenderName");
                        content.Add(new StringContent(groupName), "GroupName");
                        content.Add(new StringContent(categoryName), "CategoryName");
                        content.Add(new StringContent(messageText), "MessageText");

                        // Add timestamp
                        content.Add(new StringContent(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss")), "Timestamp");

                        // Add images (if they exist)
                        if (imageIdToFilePathMap != null && imageIdToFilePathMap.Count > 0)
                        {
                            foreach (var entry in imageIdToFilePathMap)
                            {
                                string imageId = entry.Key;
                                string filePath = entry.Value;

                                // A missing file is logged and left out, while the rest of the
                                // message is still posted.
                                if (File.Exists(filePath))
                                {
                                    byte[] imageData = File.ReadAllBytes(filePath);
                                    var imageContent = new ByteArrayContent(imageData);
                                    imageContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");

                                    // Attach image with the shorter ID
                                    content.Add(imageContent, $"images[{imageId}]", $"{imageId}.png");  // Shortened naming
                                }
                                else
                                {
                                    Console.WriteLine("ERROR: Image file not found for ImageID " + imageId + ", path: " + filePath);
                                }
                            }
                        }

                        // Send the message to the server
                        var response = await httpClient.PostAsync("https://www.groupchat.example/UploadGroupChannelMessage.php", content);
                        var responseContent = await response.Content.ReadAsStringAsync();

                        try
                        {
                            // Attempt to parse the response as JSON
                            Dictionary<string, string> responseData = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseContent);
                            // Only a "status" of exactly "success" counts as sent. A missing
                            // "inserted_id" brings up a notice, but the result is still true.
                            if (responseData.ContainsKey("status") && responseData["status"] == "success")
                            {
                                if (!responseData.ContainsKey("inserted_id"))
                                {
                                    CustomMessageBox.Show("Message sent, but no ID returned.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                                }
                                return true;
                            }
                            else
                            {
                                string errorMessage = responseData.ContainsKey("message") ? responseData["message"] : "Unknown error occurred.";
                                CustomMessageBox.Show($"Server reported error: {errorMessage}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                            }
                        }
                        catch (JsonReaderException jsonEx)
                        {
                            CustomMessageBox.Show($"Failed to parse server response: {jsonEx.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                        }
                        catch (Exception ex)
                        {
                            CustomMessageBox.Show($"An error occurred while processing the server response: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                        }
                    }
                }
            }
            catch (HttpRequestException httpEx)
            {
                CustomMessageBox.Show($"An error occurred with the HTTP request: {httpEx.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred while sending the message: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            return false;
        }



        /// <summary>
        /// Handles messages posted by the page. WebMessageAsJson is the JSON form of what was
        /// posted, so posting {action:"showImage", id:"42"} arrives as an object and passes the
        /// brace check. A posted plain string arrives as a quoted JSON string and is rejected as
        /// invalid. Errors are only logged, since an exception leaving an async void handler would
        /// reach no caller.
        /// </summary>
        private async void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            string jsonString = e.WebMessageAsJson;

            try
            {
                // Validate the JSON format
                if (!string.IsNullOrEmpty(jsonString) && jsonString.StartsWith("{") && jsonString.EndsWith("}"))
                {
                    var jsonObject = JObject.Parse(jsonString);
                    string action = jsonObject["action"]?.ToString();

                    if (action == "showImage")
                    {
                        string imageId = jsonObject["id"]?.ToString();

                        if (!string.IsNullOrEmpty(imageId))
                        {
                            // Always download only the original image from the server
                            string? downloadedImagePath = await DownloadImageById(imageId);

                            if (downloadedImagePath != null)
                            {
                                ShowImageInPictureBox(downloadedImagePath);
                            }
                            else
                            {
                                Console.WriteLine("Failed to download the original image: " + imageId);
                            }
                        }
                        else
                        {
                            Console.WriteLine("Error: Missing imageId.");
                        }
                    }
                    else if (action == "loadOlderMessages")
                    {
                        // Calling up the old messages function when clicking “Load old messages”
                        if (!string.IsNullOrEmpty(groupsInstance.categoryName) && !string.IsNullOrEmpty(groupsInstance.groupName))
                        {
                            string phpUrl = "https://www.groupchat.example/DownloadGroupChannelOlderMessage.php";
                            await LoadOlderMessages(phpUrl, groupsInstance.categoryName, groupsInstance.groupName);
                        }
                        else
                        {
                            Console.WriteLine("Error: categoryName or groupName is missing.");
                        }
                    }
                    else
                    {
                        Console.WriteLine("Error: Unrecognized action.");
                    }
                }
                else
                {
                    Console.WriteLine("Error: Invalid JSON format received.");
                }
            }
            catch (JsonReaderException ex)
            {
                Console.WriteLine("Error parsing JSON: " + ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unknown error: " + ex.Message);
            }
        }

        /// <summary>
        /// Asks for messages older than the lowest cached id. The id file is written in ascending
        /// numeric order, so its first line holds the smallest id; an empty file sends -1. Nothing
        /// is requested until LoadMessages has created the file. Messages whose ids are already
        /// cached are skipped, and the rest get their thumbnails downloaded, are rendered and are
        /// merged into the id file.
        /// </summary>
        private async Task LoadOlderMessages(string phpUrl, string categoryName, string groupName)
        {
            string messageIdFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", groupName, categoryName, "messageIds.txt");

            EnsureDirectoryExists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", groupName, categoryName));

            if (!File.Exists(messageIdFilePath))
            {
                return;
            }

            try
            {
                if (webBrowser != null)
                {
                    HashSet<string> savedMessageIds = new(File.ReadAllLines(messageIdFilePath));
                    // int.Parse throws on a non-numeric line, which the general catch below turns
                    // into a message box.
                    int firstMessageId = savedMessageIds.Count > 0 ? int.Parse(savedMessageIds.First()) : -1;

                    var postData = new Dictionary<string, string>
            {
                { "MemberName", userName },
                { "CategoryName", categoryName },
                { "GroupName", groupName },
                { "FirstMessageID", firstMessageId.ToString() }
            };

                    FormUrlEncodedContent content = new(postData);
                    HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
                    string jsonResponse = await response.Content.ReadAsStringAsync();

                    JObject responseObject = JObject.Parse(jsonResponse);
                    // A response without "success" leaves the indexer returning null, and the
                    // ToObject call then throws into the general catch.
                    bool success = responseObject["success"].ToObject<bool>();

                    if (success)
                    {
                        JArray messages = (JArray)responseObject["messages"];

                        if (messages.Count > 0)
                        {
                            List<JObject> oldMessages = new();
                            Dictionary<string, List<string>> thumbnailsToDownload = new();

                            // Collect and download thumbnails for each message
                            foreach (var message in messages)
                            {
                                var messageObj = (JObject)message;
                                string messageId = messageObj["MessageID"]?.ToString();

                                if (!savedMessageIds.Contains(messageId))
                                {
                                    savedMessageIds.Add(messageId);
                                    oldMessages.Add(messageObj);

                                    List<string> thumbnailIds = messageObj["ImageIDs"]?.ToObject<List<string>>();
                                    if (thumbnailIds != null && thumbnailIds.Count > 0)
                                    {
                                        thumbnailsToDownload[messageId] = thumbnailIds;
                                    }
                                }
                                else
                                {
                                    Console.WriteLine($"Skipping message ID {messageId}: already exists.");
                                }
                            }

                            // Download and save thumbnails
                            await DownloadThumbnails(thumbnailsToDownload, groupName, categoryName);

                            // Render messages in the WebView using the unified helper
                            await messageRenderer.RenderMessages(oldMessages, groupName, categoryName);

                            // After rendering messages, update savedMessageIds to include new message IDs
                            foreach (JObject message in oldMessages)
                            {
                                string messageId = message["MessageID"]?.ToString();
                                if (messageId != null)
                                {
                                    savedMessageIds.Add(messageId);
                                }
                            }

                            // Save the updated message IDs to the file, sorted by ID
                            List<string> sortedMessageIds = savedMessageIds.OrderBy(id => int.Parse(id)).ToList();
                            File.WriteAllLines(messageIdFilePath, sortedMessageIds);
                        }
                    }
                }
            }
            catch (JsonReaderException jsonEx)
            {
                Console.WriteLine("JSON Parse Error: " + jsonEx.Message);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }



        /// <summary>
        /// Loads messages after the highest cached id, or everything when there is no cache, and
        /// makes sure the browser core exists first. With no new messages it still renders an empty
        /// batch and scrolls down. Otherwise it shows a marquee loading window, renders only ids
        /// that are new and not repeated within the batch, downloads their thumbnails inline,
        /// scrolls, and rewrites the id file.
        /// </summary>
        private async Task LoadMessages(string phpUrl, string categoryName, string groupName, bool append = false)
        {
            string messageIdFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", groupName, categoryName, "messageIds.txt");

            EnsureDirectoryExists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", groupName, categoryName));

            CustomMessageBoxLoading loadingForm = new();
            loadingForm.progressBar1.Style = ProgressBarStyle.Marquee;
            loadingForm.progressBar1.MarqueeAnimationSpeed = 30;

            try
            {
                if (webBrowser != null)
                {
                    // This call also starts browser initialization if it has not run yet, which
                    // fires the callback registered in InitializeWebView2.
                    await webBrowser.EnsureCoreWebView2Async();

                    HashSet<string> savedMessageIds = new();
                    string? lastMessageId = null;

                    // Retrieve the cached message IDs and the last message ID from the file
                    if (File.Exists(messageIdFilePath) && new FileInfo(messageIdFilePath).Length > 0)
                    {
                        var existingIds = File.ReadAllLines(messageIdFilePath);
                        foreach (var id in existingIds)
                        {
                            savedMessageIds.Add(id);
                        }
                        // Because the file is written sorted, its last line is the highest cached
                        // id.
                        lastMessageId = savedMessageIds.LastOrDefault();
                    }

                    // Prepare POST data
                    var postData = new Dictionary<string, string>
            {
                { "MemberName", userName },
                { "CategoryName", categoryName },
                { "GroupName", groupName },
                { "LastMessageID", lastMessageId }
            };

                    // On a first load the LastMessageID field is left out of the form altogether,
                    // rather than sent with a null value.
                    if (lastMessageId == null)
                    {
                        postData.Remove("LastMessageID");
                    }

                    FormUrlEncodedContent content = new(postData);
                    HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
                    string jsonResponse = await response.Content.ReadAsStringAsync();

                    JObject responseObject = JObject.Parse(jsonResponse);
                    bool success = responseObject["success"].ToObject<bool>();

                    if (!success)
                    {
                        Console.WriteLine("Failed to retrieve messages from server.");
                        return;
                    }

                    JArray messages = (JArray)responseObject["messages"];

                    if (messages.Count == 0)
                    {
                        Console.WriteLine("No new messages to load, rendering saved messages.");
                        await messageRenderer.RenderMessages(new List<JObject>(), groupName, categoryName); // Empty new messages list
                        await ScrollToBottom();
                        return;
                    }

                    loadingForm.Show();
                    List<JObject> newMessages = new();
                    Dictionary<string, List<string>> thumbnailsToDownload = new();
                    // Together with savedMessageIds, this drops an id that appears twice in one
                    // response, so it is rendered only once.
                    HashSet<string> loadedMessageIds = new(); // Track loaded message IDs

                    // Collect message IDs and image IDs for new messages
                    foreach (var message in messages)
                    {
                        var messageObj = (JObject)message;
                        string messageId = messageObj["MessageID"]?.ToString();

                        // Skip if the message ID is already saved or has been loaded in this batch
                        if (!savedMessageIds.Contains(messageId) && !loadedMessageIds.Contains(messageId))
                        {
                            loadedMessageIds.Add(messageId);
                            newMessages.Add(messageObj);

                            List<string> thumbnailIds = messageObj["ImageIDs"]?.ToObject<List<string>>();
                            if (thumbnailIds != null && thumbnailIds.Count > 0)
                            {
                                thumbnailsToDownload[messageId] = thumbnailIds; // Collect image IDs
                            }
                        }
                        else
                        {
                            Console.WriteLine($"Skipping message ID {messageId}: already exists.");
                        }
                    }

                    // Download thumbnails for new messages
                    foreach (var entry in thumbnailsToDownload)
                    {
                        string messageId = entry.Key;
                        List<string> imageIdsToDownload = entry.Value;

                        if (imageIdsToDownload.Count > 0)
                        {
                            // Track downloaded thumbnails in a dictionary
                            var downloadedThumbnails = new Dictionary<string, string>();

                            foreach (string imageId in imageIdsToDownload)
                            {
                                // Download each thumbnail and store it temporarily
                                string tempFileName = await DownloadImageById(imageId, isThumbnail: true);
                                if (tempFileName != null)
                                {
                                    downloadedThumbnails[imageId] = tempFileName; // Track temp file path for later move
                                }
                                else
                                {
                                    Console.WriteLine($"Failed to download thumbnail ID {imageId}");
                                }
                            }

                            // Save downloaded thumbnails after all are downloaded
                            if (downloadedThumbnails.Count > 0)
                            {
                                await SaveThumbnailsToDisk(groupName, categoryName, messageId, downloadedThumbnails, isTemp: true);
                            }
                        }
                    }

                    // Render messages in the WebView
                    await messageRenderer.RenderMessages(newMessages, groupName, categoryName);

                    await ScrollToBottom();
                    loadingForm.Close();

                    // Update savedMessageIds again to include new message IDs after rendering
                    foreach (JObject message in newMessages)
                    {
                        string messageId = message["MessageID"]?.ToString();
                        if (messageId != null)
                        {
                            savedMessageIds.Add(messageId);
                        }
                    }

                    // Sort message IDs and save them to the file
                    List<string> sortedMessageIds = savedMessageIds.OrderBy(id => int.Parse(id)).ToList();
                    File.WriteAllLines(messageIdFilePath, sortedMessageIds);
                }
            }
            catch (JsonReaderException jsonEx)
            {
                // The loading window is closed on both error paths, since it may have been shown
                // before the failure.
                loadingForm.Close();
                Console.WriteLine("JSON Parse Error: " + jsonEx.Message);
            }
            catch (Exception ex)
            {
                loadingForm.Close();
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Downloads one image, the thumbnail or the full size, and writes it to the system temp
        /// folder as "{imageId}.png". An id resolving outside that folder is refused. Thumbnails
        /// and full-size images share the same temp name, and a thumbnail file is moved away by
        /// SaveThumbnailsToDisk. Returns null on a failed status, an empty body, a file that ends
        /// up missing or empty, or any exception.
        /// </summary>
        private async Task<string?> DownloadImageById(string imageId, bool isThumbnail = false)
        {
            try
            {
                // Determine the URL based on whether it's a thumbnail or the original image
                string phpUrl = isThumbnail
                    ? $"https://www.groupchat.example/GetImageforGroups.php?id={imageId}&thumbnail=true" // Thumbnail URL
                    : $"https://www.groupchat.example/GetImageforGroups.php?id={imageId}";// Original image URL

                var response = await httpClient.GetAsync(phpUrl);

                if (response.IsSuccessStatusCode)
                {
                    byte[] imageData = await response.Content.ReadAsByteArrayAsync();

                    // Check if the retrieved image data is valid
                    if (imageData == null || imageData.Length == 0)
                    {
                        return null;
                    }

                    // Save the image in a temporary folder
                    string tempFolder = Path.GetTempPath();
                    string tempFileName = Path.Combine(tempFolder, $"{imageId}.png");
                    // An id such as "..\x" would resolve outside the temp folder and is refused
                    // before anything is written.
                    if (!IsPathInsideFolder(tempFolder, tempFileName))
                    {
                        Console.WriteLine($"Invalid image ID {imageId}");
                        return null;
                    }
                    File.WriteAllBytes(tempFileName, imageData);

                    // Check if the temporary image file was successfully created
                    var fileInfo = new FileInfo(tempFileName);
                    if (fileInfo.Exists && fileInfo.Length > 0)
                    {
                        return tempFileName; // Return the path to the downloaded image
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    Console.WriteLine($"Failed to download image with ID {imageId}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error downloading image with ID {imageId}: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Polls for messages after the highest cached id; an empty id file sends -1. As with older
        /// messages, nothing is requested until LoadMessages has created the id file. New ids are
        /// added to the set as they are met, so a repeat within one response is skipped. Their
        /// thumbnails are then downloaded, the messages rendered and the sorted id file rewritten.
        /// </summary>
        private async Task LoadNewMessages(string phpUrl, string categoryName, string groupName)
        {
            string messageIdFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", groupName, categoryName, "messageIds.txt");

            EnsureDirectoryExists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", groupName, categoryName));

            if (!File.Exists(messageIdFilePath))
            {
                return;
            }

            try
            {
                if (webBrowser != null)
                {
                    HashSet<string> savedMessageIds = new(File.ReadAllLines(messageIdFilePath));
                    // Because the file is written sorted ascending, the last line read is the
                    // highest cached id.
                    int lastMessageId = savedMessageIds.Count > 0 ? int.Parse(savedMessageIds.Last()) : -1;

                    var postData = new Dictionary<string, string>
            {
                { "MemberName", userName },
                { "CategoryName", categoryName },
                { "GroupName", groupName },
                { "LastMessageID", lastMessageId.ToString() }
            };

                    FormUrlEncodedContent content = new(postData);
                    HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
                    string jsonResponse = await response.Content.ReadAsStringAsync();

                    JObject responseObject = JObject.Parse(jsonResponse);
                    bool success = responseObject["success"].ToObject<bool>();

                    if (!success)
                    {
                        Console.WriteLine("Failed to retrieve messages from server.");
                        return;
                    }

                    JArray messages = (JArray)responseObject["messages"];

                    // An empty reply renders nothing and leaves the id file untouched, so the next
                    // tick asks from the same id.
                    if (messages.Count > 0)
                    {
                        List<JObject> newMessages = new();
                        Dictionary<string, List<string>> thumbnailsToDownload = new();

                        // Collect and download thumbnails for each new message
                        foreach (var message in messages)
                        {
                            var messageObj = (JObject)message;
                            string messageId = messageObj["MessageID"]?.ToString();

                            if (!savedMessageIds.Contains(messageId))
                            {
                                savedMessageIds.Add(messageId);
                                newMessages.Add(messageObj);

                                List<string> thumbnailIds = messageObj["ImageIDs"]?.ToObject<List<string>>();
                                if (thumbnailIds != null && thumbnailIds.Count > 0)
                                {
                                    thumbnailsToDownload[messageId] = thumbnailIds;
                                }
                            }
                            else
                            {
                                Console.WriteLine($"Skipping message ID {messageId}: already exists.");
                            }
                        }

                        // Download and save thumbnails
                        await DownloadThumbnails(thumbnailsToDownload, groupName, categoryName);

                        // Render messages in the WebView
                        await messageRenderer.RenderMessages(newMessages, groupName, categoryName);

                        // After rendering messages, update savedMessageIds to include new message IDs
                        foreach (JObject message in newMessages)
                        {
                            string messageId = message["MessageID"]?.ToString();
                            if (messageId != null)
                            {
                                savedMessageIds.Add(messageId);
                            }
                        }

                        // Save the updated message IDs to the file, sorted by ID
                        List<string> sortedMessageIds = savedMessageIds.OrderBy(id => int.Parse(id)).ToList();
                        File.WriteAllLines(messageIdFilePath, sortedMessageIds);
                    }
                }
            }
            catch (JsonReaderException jsonEx)
            {
                Console.WriteLine("JSON Parse Error: " + jsonEx.Message);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }



    }



}
