/*
 * Runs a chat view: a rich text box for writing messages with pictures, sending them to a web
 * server, and fetching, caching and rendering the conversation in a WebView2. Pictures that are
 * pasted, dropped or added as emoji are saved as numbered PNG originals and thumbnails in a Temp
 * folder under the app directory and registered in GlobalState.ImagePaths. Their thumbnails are
 * then pasted into the box through the clipboard. On send, each picture in the RTF is swapped for
 * an [IMAGE_ID_n] marker, and the originals are uploaded as multipart parts keyed by the same
 * number. Incoming messages are first loaded by LoadMessages, then polled every five seconds and
 * extended backwards on request from page script. Known message ids are kept per contact in a
 * numerically sorted messageIds.txt file, so each loader renders only ids not yet cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Windows.Input;
using System.Drawing;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using HtmlAgilityPack;
using System.Drawing.Imaging;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using File = System.IO.File;
using System.Data;

namespace Dorrorel
{
    /// <summary>
    /// Derives from RichTextBox, yet every edit goes to the sendRichTextBox passed to the
    /// constructor; the base control's own text is not touched here. One instance owns the polling
    /// timer, the Temp folder of the message being written and the image-id counter, so the paste,
    /// drop, emoji and send paths all share them.
    /// </summary>
    public class MessageHelper : RichTextBox
    {
        /// <summary>
        /// Next picture number, handed out by GenerateUniqueImageId. It names the files
        /// &lt;n&gt;.png and Thumbnail_&lt;n&gt;.png in the Temp folder and the
        /// [IMAGE_ID_&lt;n&gt;] marker. It goes back to 0 only after a successful send, when the
        /// Temp folder and GlobalState.ImagePaths are emptied too.
        /// </summary>
        private int imageCount = 0;
        /// <summary>
        /// Viewer window for full-size images. It is reused across clicks, and
        /// ShowImageInPictureBox rebuilds it once it has been disposed.
        /// </summary>
        private ShowImages? showImagesForm = new ShowImages();
        /// <summary>
        /// One static HttpClient serves every request of all instances.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// &lt;app directory&gt;/Temp, created in the constructor. It holds the originals and
        /// thumbnails of the message being written and is deleted and recreated after each
        /// successful send.
        /// </summary>
        private string tempDirectory;
        private static string? encryptionPassword;
        private WebView2? webBrowser;
        /// <summary>
        /// The signed-in user: posted as ReceiverName when fetching the conversation and as
        /// SenderName when sending.
        /// </summary>
        private string? userName;
        private DateTime savedTimestamp;
        /// <summary>
        /// Source of selectedRecipient, read afresh on each tick, load and send, and owner of the
        /// progress bar shown while sending.
        /// </summary>
        private World worldInstance;
        /// <summary>
        /// Polls for new messages; see InitializeTimer.
        /// </summary>
        private System.Windows.Forms.Timer messageTimer;
        private List<JObject> allMessages = new List<JObject>();
        /// <summary>
        /// The compose box; its RTF holds the pasted thumbnails until send turns them into markers.
        /// </summary>
        public RichTextBox sendRichTextBox;
        private CustomMessageBoxLoading loadingForm;
        /// <summary>
        /// Draws message lists into the same WebView2; each loader hands it only messages whose ids
        /// were not cached.
        /// </summary>
        private MessageRenderer messageRenderer;
        private bool isContentBeingAdded = false;
        private bool isDoubleClickHandled = false;
        public bool DragDropOccurred { get; private set; }



        /// <summary>
        /// Wires drag, drop and Ctrl+V handling on the compose box and turns off URL detection so
        /// pasted links stay plain text. It also creates the renderer, starts polling and makes
        /// sure the Temp folder exists. InitializeWebView2 is async void and is not awaited, so the
        /// constructor can return before the page script is registered.
        /// </summary>
        public MessageHelper(WebView2 webBrowser, string userName, RichTextBox sendRichTextBox, World worldInstance)
        {
            this.worldInstance = worldInstance;
            this.webBrowser = webBrowser;
            this.userName = userName;
            this.sendRichTextBox = sendRichTextBox;
            // Any text already in the box when the helper is attached is discarded.
            this.sendRichTextBox.Clear();

            this.sendRichTextBox.AllowDrop = true;
            this.sendRichTextBox.DragEnter += new DragEventHandler(this.sendRichTextBox_DragEnter);
            this.sendRichTextBox.DragDrop += new DragEventHandler(this.sendRichTextBox_DragDrop);
            this.sendRichTextBox.KeyDown += new KeyEventHandler(this.SendRichTextBox_KeyDown);
            this.sendRichTextBox.AllowDrop = true;
            this.sendRichTextBox.DetectUrls = false;
            this.sendRichTextBox.AutoWordSelection = false;  // Optional: Enable if you want to select whole URLs or words.
            this.sendRichTextBox.EnableAutoDragDrop = false; // Optional: Enable if you need drag and drop support for URLs.

            messageRenderer = new MessageRenderer(webBrowser);
            // The timer starts here, so polling begins as soon as the helper exists and a
            // recipient is selected.
            InitializeTimer();

            tempDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
            if (!Directory.Exists(tempDirectory))
            {
                Directory.CreateDirectory(tempDirectory);
            }

            InitializeWebView2();

        }


        /// <summary>
        /// Creates the five-second timer at most once per instance and starts it; a second call
        /// leaves the running timer as it is.
        /// </summary>
        private void InitializeTimer()
        {
            // Ensure the timer is only created once
            if (messageTimer == null)
            {
                messageTimer = new System.Windows.Forms.Timer();
                messageTimer.Interval = 5000; // 5 seconds
                messageTimer.Tick += MessageTimer_Tick;
                messageTimer.Start();
            }
        }

        // Method to start the timer
        public async void StartTimer()
        {
            messageTimer.Start();
        }

        // Method to stop the timer
        public void StopTimer()
        {
            messageTimer.Stop();
        }


        /// <summary>
        /// Each tick asks the server for messages newer than the cached ones of the selected
        /// contact, and without a selected contact it does nothing. Errors that escape
        /// LoadNewMessages are only written to the console, so none leaves this async void handler.
        /// </summary>
        private async void MessageTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (worldInstance.selectedRecipient != null && !string.IsNullOrEmpty(worldInstance.selectedRecipient))
                {
                    // LoadNewMessages renders the messages itself.
                    await LoadNewMessages("https://www.chat-server.example/GetNewMessages.php", worldInstance.selectedRecipient);
                }
                else
                {

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Exception in MessageTimer_Tick: {ex.Message}");
            }
        }


        /// <summary>
        /// Raised only after a send the server accepted, once the compose box has been cleared.
        /// </summary>
        public event EventHandler? SendButtonClicked;
        public virtual void OnSendButtonClicked(EventArgs e)
        {
            SendButtonClicked?.Invoke(this, e);
        }


        /// <summary>
        /// Registers the Mouse.js page script and the web-message handler. If the control is not
        /// initialized yet, the work waits for CoreWebView2InitializationCompleted, which fires
        /// once initialization finishes, for example through the EnsureCoreWebView2Async call in
        /// LoadMessages. Otherwise it runs at once through InitializeScriptAndHandlers.
        /// </summary>
        private async void InitializeWebView2()
        {
           
              
                if (webBrowser.CoreWebView2 == null)
                {
                    webBrowser.CoreWebView2InitializationCompleted += async (sender, args) =>
                    {
                        // If initialization fails, the page gets neither the script nor the
                        // web-message handler.
                        if (args.IsSuccess)
                        {
                            string scriptPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mouse.js");
                            if (File.Exists(scriptPath))
                            {
                                string scriptContent = File.ReadAllText(scriptPath);
                                // Added scripts run in each document created after this call, not
                                // in a page that is already loaded.
                                await webBrowser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(scriptContent);
                            }
                            else
                            {
                                // Without the file, only this box is shown; the web-message
                                // handler below is attached all the same.
                                CustomMessageBox.Show($"Script file not found: {scriptPath}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                            }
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
        /// Decides by extension alone, ignoring case: 'Photo.JPG' passes, and a name without an
        /// extension gives an empty string and fails. The file's content is not looked at here;
        /// ProcessAndInsertThumbnailImage catches files that do not load.
        /// </summary>
        private bool IsImageFile(string filename)
        {
            string extension = Path.GetExtension(filename).ToLower();
            return extension == ".jpg" || extension == ".jpeg" || extension == ".png" || extension == ".gif" || extension == ".bmp";
        }


        /// <summary>
        /// Writes an in-memory image as a GUID-named PNG in &lt;user temp&gt;/MyAppTempImages and
        /// returns its path. This lets clipboard and emoji images go through the same file-based
        /// thumbnail code as dropped files.
        /// </summary>
        private string SaveImageToTempFile(Image image)
        {
            string tempPath = Path.Combine(Path.GetTempPath(), "MyAppTempImages");
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            string filePath = Path.Combine(tempPath, $"{Guid.NewGuid()}.png");
            image.Save(filePath, ImageFormat.Png);
            return filePath;
        }

        /// <summary>
        /// Takes over Ctrl+V so the default RichTextBox paste never runs; SuppressKeyPress also
        /// stops the key's character from reaching the box.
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
        /// Post-increment: the first call after construction or after a send returns 0, the next
        /// returns 1, and so on. Ids are unique only within one message being written, because the
        /// counter is reset after each successful send.
        /// </summary>
        private int GenerateUniqueImageId()
        {
            return imageCount++;
        }


        /// <summary>
        /// Accepts only file drops, shown as a copy; dragged text or other data is refused.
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
        /// Set around every Paste call this class makes. While it is true, HandlePaste returns at
        /// once, so such a paste is never handled as a user paste.
        /// </summary>
        bool isProgrammaticPaste = false;


        /// <summary>
        /// Inserts a thumbnail for each dropped file with an image extension, one after another,
        /// and ignores other files. GlobalState.IsContentBeingAdded stays true for the whole loop.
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
        /// Handles a user paste, trying three cases in order: a file list (each image file becomes
        /// a thumbnail), a bitmap (saved to a temp PNG first) and text (appended as plain text).
        /// Any other clipboard format only toggles GlobalState.IsContentBeingAdded.
        /// </summary>
        public async void HandlePaste()
        {
            // Prevent recursive calls
            if (isProgrammaticPaste) return;

            IDataObject data = Clipboard.GetDataObject();
            GlobalState.IsContentBeingAdded = true;


            if (Clipboard.ContainsFileDropList())
            {
                // The list is read before the loop because each thumbnail insert below replaces
                // the clipboard with an image; reading it later would lose the remaining files.
                StringCollection fileDropList = Clipboard.GetFileDropList();
                foreach (string filePath in fileDropList)
                {
                    if (IsImageFile(filePath))
                    {
                        await ProcessAndInsertThumbnailImage(filePath, true);
                    }
                }
            }
            else if (Clipboard.ContainsImage())
            {
                // The bitmap is written to a GUID PNG first, since the thumbnail code works from
                // files.
                Image image = Clipboard.GetImage();
                if (image != null)
                {
                    string imagePath = SaveImageToTempFile(image);
                    await ProcessAndInsertThumbnailImage(imagePath, true);
                }
            }
            else if (Clipboard.ContainsText())
            {
                // Treat pasted text as plain text, ensuring URLs are not converted to links
                string plainText = Clipboard.GetText();
                // Text is appended at the end of the box, not at the caret, followed by a space.
                // Example: the box holds 'Hi' (length 2) and 'abc' is pasted. The text becomes
                // 'Hiabc ', the four new characters from index 2 are selected, and setting the
                // length to 0 leaves the caret at index 2, the start of the pasted text.
                int insertionStart = sendRichTextBox.TextLength; // Mark start of insertion

                sendRichTextBox.AppendText(plainText + " ");

                // Ensure pasted text is not treated as a link
                sendRichTextBox.Select(insertionStart, plainText.Length + 1);
                sendRichTextBox.SelectionLength = 0;  // Deselect text after paste
            }

            GlobalState.IsContentBeingAdded = false;


        }

        /// <summary>
        /// Makes the original and thumbnail files for one picture, then inserts the thumbnail at
        /// the caret by putting it on the clipboard and calling Paste. The user's clipboard
        /// therefore ends up holding the thumbnail. The id is taken before the files are written,
        /// so a picture that fails to load still uses up a number.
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
                // Image.FromFile keeps the thumbnail file open until the image is disposed. The
                // using block releases it, which the recursive Temp delete after a send depends
                // on.
                using (Image thumbnail = Image.FromFile(thumbnailPath))
                {
                    // Clipboard and Paste have to run on the box's UI thread; Invoke is used when
                    // this continuation runs on another thread.
                    if (sendRichTextBox.InvokeRequired)
                    {
                        sendRichTextBox.Invoke((Action)(() =>
                        {
                            Clipboard.SetImage(thumbnail);
                            isProgrammaticPaste = true;
                            sendRichTextBox.Paste();
                            isProgrammaticPaste = false;
                        }));
                    }
                    else
                    {
                        Clipboard.SetImage(thumbnail);
                        isProgrammaticPaste = true;
                        sendRichTextBox.Paste();
                        isProgrammaticPaste = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. It loads the file, writes it as &lt;id&gt;.png in the Temp folder
        /// and records that path in GlobalState.ImagePaths under the id. It then writes a thumbnail
        /// of at most 100 pixels per side as Thumbnail_&lt;id&gt;.png and returns that path. Any
        /// failure, including a file that does not decode as an image, is rethrown to the awaiting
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
                        string originalImagePath = Path.Combine(tempDirectory, $"{imageId}.png");
                        string thumbnailPath = Path.Combine(tempDirectory, $"Thumbnail_{imageId}.png");

                        // Save the original image
                        originalImage.Save(originalImagePath, ImageFormat.Png);
                        // HandleSendButtonClick later walks this entry to replace pictures with
                        // markers and to attach the original.
                        GlobalState.ImagePaths[imageId] = originalImagePath;

                        if (!File.Exists(originalImagePath))
                        {
                            throw new Exception($"Original image was not saved correctly: {originalImagePath}");
                        }

                        // Create and save the thumbnail
                        using (Image thumbnailImage = CreateThumbnail(originalImage, 100))
                        {
                            thumbnailImage.Save(thumbnailPath, ImageFormat.Png);

                            if (!File.Exists(thumbnailPath))
                            {
                                throw new Exception($"Thumbnail was not saved correctly: {thumbnailPath}");
                            }
                        }

                        return thumbnailPath;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            });
        }


        /// <summary>
        /// Adds an emoji like a pasted picture. The image goes through a GUID temp file, gets its
        /// own id with an original and a thumbnail in the Temp folder, and its thumbnail is pasted
        /// at the caret. Afterwards the caret is moved to the end of the text. Failures go to the
        /// console only, so no message box appears.
        /// </summary>
        public async Task AddEmojiToMessage(Image emojiImage)
        {
            try
            {
                int imageId = GenerateUniqueImageId();
                string emojiPath = SaveImageToTempFile(emojiImage);
                byte[] thumbnailData = await ProcessImageForThumbnails(emojiPath, imageId);

                if (thumbnailData != null)
                {
                    using (MemoryStream ms = new MemoryStream(thumbnailData))
                    {
                        using (Image thumbnail = Image.FromStream(ms))
                        {
                            Clipboard.SetImage(thumbnail);
                        }
                        isProgrammaticPaste = true;
                        sendRichTextBox.Paste();
                        isProgrammaticPaste = false;
                    }
                }
                sendRichTextBox.SelectionStart = sendRichTextBox.TextLength;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error adding emoji to message: {ex.Message}");
            }
        }

        /// <summary>
        /// Uses the same Temp layout as SaveOriginalAndThumbnailImages (&lt;id&gt;.png,
        /// Thumbnail_&lt;id&gt;.png and the GlobalState.ImagePaths entry). It returns the thumbnail
        /// as PNG bytes instead of a path, and exceptions reach the caller unchanged.
        /// </summary>
        private async Task<byte[]> ProcessImageForThumbnails(string filePath, int imageId)
        {
            return await Task.Run(() =>
            {
                using (Image originalImage = Image.FromFile(filePath))
                {
                    string originalImagePath = Path.Combine(tempDirectory, $"{imageId}.png");
                    originalImage.Save(originalImagePath, ImageFormat.Png);
                    GlobalState.ImagePaths[imageId] = originalImagePath;
                    using (Image thumbnailImage = CreateThumbnail(originalImage, 100))
                    {
                        string thumbnailPath = Path.Combine(tempDirectory, $"Thumbnail_{imageId}.png");
                        thumbnailImage.Save(thumbnailPath, ImageFormat.Png);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            thumbnailImage.Save(ms, ImageFormat.Png);
                            return ms.ToArray();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Returns a new image that the caller must dispose. Images that fit within maxDimension on
        /// both sides are copied at their own size and never enlarged. Larger ones are scaled so
        /// the longer side equals maxDimension and the aspect ratio is kept.
        /// </summary>
        private Image CreateThumbnail(Image originalImage, int maxDimension)
        {
            int originalWidth = originalImage.Width;
            int originalHeight = originalImage.Height;

            if (originalWidth <= maxDimension && originalHeight <= maxDimension)
            {
                return new Bitmap(originalImage);
            }

            // Examples with maxDimension 100: 400x200 gives ratio 2.0 and 100x50. 300x200 gives
            // 1.5 and 100x66, because the cast truncates 66.67. 200x400 gives 0.5 and 50x100. A
            // side never falls below one pixel.
            double aspectRatio = (double)originalWidth / originalHeight;
            int newWidth, newHeight;

            // A square image has ratio 1.0 and takes the else branch, so 500x500 becomes 100x100.
            if (aspectRatio > 1)
            {
                newWidth = maxDimension;
                newHeight = Math.Max(1, (int)(maxDimension / aspectRatio));
            }
            else
            {
                newWidth = Math.Max(1, (int)(maxDimension * aspectRatio));
                newHeight = maxDimension;
            }

            // Drawn onto a 32-bit ARGB bitmap, so transparency in PNG and GIF sources is kept,
            // with high-quality bicubic scaling.
            Bitmap thumbnail = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(thumbnail))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(originalImage, 0, 0, newWidth, newHeight);
            }

            return thumbnail;
        }

        /// <summary>
        /// Replaces the first picture in the RTF with the marker text. From the first \pict it
        /// counts closing braces, cuts through the eighth one and writes the marker followed by one
        /// '}'. Example: \pict at index 50 and the eighth '}' at index 900 give endOfImageIndex
        /// 901, so characters 50 to 900 become '[IMAGE_ID_3]}'. With no \pict, or fewer than eight
        /// braces after it, the string is left unchanged. Each call touches only the first
        /// remaining picture, so repeated calls work through pictures in document order.
        /// </summary>
        private void ReplaceImageInRtf(ref string rtfContent, string imageIdText)
        {
            try
            {
                int pictIndex = rtfContent.IndexOf("\\pict");
                if (pictIndex == -1)
                {
                    Console.WriteLine("DEBUG: No \\pict tag found in RTF content.");
                    return;
                }

                int braceCount = 0;
                int endOfImageIndex = pictIndex;

                while (endOfImageIndex < rtfContent.Length && braceCount < 8)
                {
                    char currentChar = rtfContent[endOfImageIndex];
                    if (currentChar == '}') braceCount++;
                    endOfImageIndex++;
                }

                if (braceCount < 8)
                {
                    Console.WriteLine("DEBUG: Could not locate end of image in RTF content.");
                    return;
                }

                rtfContent = rtfContent.Substring(0, pictIndex) + imageIdText + "}" + rtfContent.Substring(endOfImageIndex);

            }
            catch (Exception ex)
            {
                Console.WriteLine($"ERROR: Exception in ReplaceImageInRtf: {ex.Message}");
            }
        }


        /// <summary>
        /// Loads the conversation for worldInstance.selectedRecipient. LoadMessages catches errors
        /// inside its own try. This catch also covers the directory setup that runs before that
        /// try, such as Path.Combine throwing on a null recipient.
        /// </summary>
        public async Task LoadMessagesFromWorld(string phpUrl, string selectedRecipient, bool checkForNewMessages = false)
        {
            try
            {
                await LoadMessages(phpUrl, worldInstance.selectedRecipient, checkForNewMessages);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred while loading messages: {ex.Message}");
            }
        }


        /// <summary>
        /// Runs window.scrollTo in the page after a 100 ms pause. If WebView2 is not initialized or
        /// the script fails, only a console line is written and nothing is thrown.
        /// </summary>
        private async Task ScrollToBottom()
        {
            string script = "window.scrollTo(0, document.body.scrollHeight);";

            try
            {
                if (webBrowser.CoreWebView2 != null)
                {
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


        /// <summary>
        /// Stores bytes as a GUID-named PNG in &lt;user temp&gt;/MyAppTempImages.
        /// HandleSendButtonClick uses it for per-send copies of originals and deletes those copies
        /// once the upload has run.
        /// </summary>
        private string SaveTempImage(byte[] imageData)
        {
            string tempPath = Path.Combine(Path.GetTempPath(), "MyAppTempImages");
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            string filePath = Path.Combine(tempPath, $"{Guid.NewGuid()}.png");
            File.WriteAllBytes(filePath, imageData);
            return filePath;
        }

        /// <summary>
        /// The field is static, so the value is shared by every instance.
        /// </summary>
        public static void SetEncryptionPassword(string password)
        {
            encryptionPassword = password;
        }

        public void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Does the same work as the initialization-completed handler in InitializeWebView2, for a
        /// control whose CoreWebView2 already exists. Each run attaches OnWebMessageReceived once
        /// more, so a second run on the same control would handle every page message twice.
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
                CustomMessageBox.Show($"Script file not found: {scriptPath}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            webBrowser.CoreWebView2.WebMessageReceived += OnWebMessageReceived;
        }

        /// <summary>
        /// Opens the viewer for a downloaded file, recreating the window if it was closed and
        /// disposed. A missing file is only logged; any error from the viewer is shown in a message
        /// box.
        /// </summary>
        private void ShowImageInPictureBox(string imagePath)
        {
            try
            {
                if (File.Exists(imagePath))
                {
                    if (showImagesForm == null || showImagesForm.IsDisposed)
                    {
                        showImagesForm = new ShowImages();
                    }
                    showImagesForm.SetImage(imagePath);
                    showImagesForm.Show();
                }
                else
                {
                    Console.WriteLine($"Bild nicht gefunden: {imagePath}");
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"Fehler beim Anzeigen des Bildes. Bitte überprüfen Sie die Konfiguration. \n{ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Sends the message being written. Each registered picture whose original still exists in
        /// Temp has its thumbnail in the box replaced by an [IMAGE_ID_n] marker, and a copy of the
        /// original is queued under the same n. If the server does not accept the message, the box
        /// is restored. If it does, the box, Temp folder, id counter, picture map and clipboard are
        /// reset and the conversation is reloaded from GetMessages.
        /// </summary>
        public async Task HandleSendButtonClick()
        {
            string messageText = sendRichTextBox.Text;
            // A message with pictures but no text still goes out; only when both are empty is
            // there nothing to send.
            if (string.IsNullOrWhiteSpace(messageText) && !GlobalState.ImagePaths.Any())
            {
                return;
            }

            string selectedRecipient = worldInstance.selectedRecipient;
            Dictionary<string, string> imageIdToFilePathMap = new Dictionary<string, string>();
            worldInstance.ShowProgressBar();
            // Captured before any marker is inserted, so a failed send can put the pictures back.
            string initialRtfContent = sendRichTextBox.Rtf;

            // ToList takes a snapshot of the keys. Each pass replaces whichever picture is first
            // in the RTF at that moment, so each key is paired with the picture that comes first
            // when its turn arrives.
            foreach (int imageId in GlobalState.ImagePaths.Keys.ToList())
            {
                string originalImagePath = Path.Combine(tempDirectory, $"{imageId}.png");
                string imageIdText = $"[IMAGE_ID_{imageId}]";

                if (File.Exists(originalImagePath))
                {
                    string sendRtfContent = sendRichTextBox.Rtf;
                    ReplaceImageInRtf(ref sendRtfContent, imageIdText);
                    // Writing the RTF back and then reading Text gives the plain text with markers
                    // in place of pictures; that text is what the server receives.
                    sendRichTextBox.Rtf = sendRtfContent;

                    messageText = sendRichTextBox.Text;

                    // The original is copied to a separate GUID-named file in the user temp folder
                    // and deleted after sending. The Temp folder itself is wiped after the send.
                    string tempImagePath = SaveTempImage(File.ReadAllBytes(originalImagePath));
                    imageIdToFilePathMap.Add(imageId.ToString(), tempImagePath);
                }
                else
                {
                    // An id whose original is gone gets no marker and no upload part.
                    Console.WriteLine($"Fehler: Originalbild für BildID {imageId} nicht gefunden. Pfad: {originalImagePath}");
                }
            }

            // SendMessageToServer catches all of its exceptions and reports them itself. When
            // sending failed or the server refused the message, the box and its pictures are kept
            // for another try.
            bool sent = await SendMessageToServer(userName, selectedRecipient, messageText, imageIdToFilePathMap);
            // The per-send copies are deleted whatever the outcome; the originals in Temp stay
            // until a send succeeds.
            foreach (string tempImagePath in imageIdToFilePathMap.Values)
            {
                File.Delete(tempImagePath);
            }
            if (!sent)
            {
                if (imageIdToFilePathMap.Count > 0)
                {
                    // The pictures were replaced by their markers above; they are put back.
                    sendRichTextBox.Rtf = initialRtfContent;
                }
                worldInstance.HideProgressBar();
                return;
            }
            sendRichTextBox.Clear();
            OnSendButtonClicked(EventArgs.Empty);
            // A recursive delete fails if any file in Temp is still open. This method has no
            // catch, so such an exception reaches the caller.
            Directory.Delete(tempDirectory, true);
            Directory.CreateDirectory(tempDirectory);
            // Numbering restarts along with the empty folder, so the next picture is saved as
            // 0.png again.
            imageCount = 0;
            GlobalState.ImagePaths.Clear();
            // Removes the last thumbnail this class placed on the clipboard.
            Clipboard.Clear();
            // Fetches the messages after the last cached id for this contact and renders only the
            // ones not seen before.
            await LoadMessages("https://www.chat-server.example/GetMessages.php", selectedRecipient, false);
            await webBrowser.EnsureCoreWebView2Async();
            worldInstance.HideProgressBar();

        }

        /// <summary>
        /// Posts the message as multipart form data with one PNG part per image and reports the
        /// outcome in message boxes. Every exception is caught here; the result tells whether the
        /// server took the message.
        /// </summary>
        public async Task<bool> SendMessageToServer(string senderName, string receiverName, string messageText, Dictionary<string, string> imageIdToFilePathMap)
        {
            try
            {
                // Checked first, so nothing is posted without a recipient.
                if (string.IsNullOrEmpty(receiverName))
                {
                    CustomMessageBox.Show("Receiver name is missing.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return false;
                }

                string phpUrl = "https://www.chat-server.example/SendMessage.php";
                using (MultipartFormDataContent content = new MultipartFormDataContent())
                {
                    content.Add(new StringContent(senderName), "SenderName");
                    content.Add(new StringContent(receiverName), "ReceiverName");
                    content.Add(new StringContent(messageText), "MessageText");
                    content.Add(new StringContent(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss")), "Timestamp");

                    if (imageIdToFilePathMap != null && imageIdToFilePathMap.Count > 0)
                    {
                        foreach (var entry in imageIdToFilePathMap)
                        {
                            string imageId = entry.Key;
                            string filePath = entry.Value;

                            if (File.Exists(filePath))
                            {
                                byte[] imageData = File.ReadAllBytes(filePath);
                                ByteArrayContent imageContent = new ByteArrayContent(imageData);
                                imageContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
                                // Each part is named images[<n>] with the file name <n>.png, using
                                // the same n that appears as [IMAGE_ID_n] in MessageText.
                                content.Add(imageContent, "images[" + imageId + "]", imageId + ".png");
                            }
                            else
                            {
                                Console.WriteLine($"Error: Image file not found: {filePath}");
                            }
                        }
                    }

                    // The HTTP status code is not checked; only the JSON body decides the outcome.
                    HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);

                    string responseContent = await response.Content.ReadAsStringAsync();

                    try
                    {
                        // A body of 'null', or an empty body, deserializes to null, and the
                        // ContainsKey call then throws. That case ends in the general catch below
                        // and returns false.
                        Dictionary<string, string> responseData = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseContent);

                        // Only status 'success' counts as sent; a reply without inserted_id still
                        // returns true after a notice.
                        if (responseData.ContainsKey("status") && responseData["status"] == "success")
                        {
                            if (responseData.ContainsKey("inserted_id"))
                            {
                                Console.WriteLine($"Message sent successfully. Inserted ID: {responseData["inserted_id"]}");
                            }
                            else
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
        /// Polling step: asks for messages after the highest cached id, keeps only unseen ids,
        /// downloads their thumbnails, renders them and writes the merged id list back. Until
        /// LoadMessages has created messageIds.txt for this contact, it returns an empty list
        /// without sending any request. Every return gives a list, empty on failure.
        /// </summary>
        private async Task<List<JObject>?> LoadNewMessages(string phpUrl, string selectedRecipient)
        {
            // Hardcode the CachedMessages directory inside AppDomain.CurrentDomain.BaseDirectory
            string messageIdFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", selectedRecipient, "messageIds.txt");
            EnsureDirectoryExists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", selectedRecipient));

            // If the file doesn't exist, return an empty list
            if (!File.Exists(messageIdFilePath))
            {
                return new List<JObject>();
            }

            try
            {
                if (webBrowser == null)
                {
                    Console.WriteLine("Web browser is not initialized. Aborting operation.");
                    return new List<JObject>();
                }

                // Read all message IDs and save them in memory
                HashSet<string> savedMessageIds = new HashSet<string>(File.ReadAllLines(messageIdFilePath));
                // The file is written in ascending numeric order, and the last id read is sent as
                // the newest; an empty file sends -1. A line that is not a number makes int.Parse
                // throw, which lands in the general catch.
                int lastMessageId = savedMessageIds.Count > 0 ? int.Parse(savedMessageIds.Last()) : -1;

                // Prepare the request to fetch new messages
                Dictionary<string, string> postData = new()
        {
            { "ReceiverName", userName },
            { "SenderName", selectedRecipient },
            { "LastMessageID", lastMessageId.ToString() }
        };

                FormUrlEncodedContent content = new FormUrlEncodedContent(postData);
                HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);

                // Parse the JSON response
                string jsonResponse = await response.Content.ReadAsStringAsync();
                // This reply is an object with success and messages, unlike the plain array
                // LoadMessages reads. A missing success key makes the next line throw into the
                // general catch.
                JObject responseObject = JObject.Parse(jsonResponse);

                // Check if the response indicates success and contains message data
                bool success = responseObject["success"].ToObject<bool>();
                if (!success)
                {
                    return new List<JObject>();
                }

                JArray messages = (JArray)responseObject["messages"];
                if (messages.Count == 0)
                {
                    return new List<JObject>(); // No new messages
                }

                List<JObject> newMessages = new List<JObject>();
                Dictionary<string, List<string>> thumbnailsToDownload = new Dictionary<string, List<string>>();

                // Process messages and check for duplicates
                foreach (JToken message in messages)
                {
                    JObject messageObj = (JObject)message;
                    string messageId = messageObj["MessageID"]?.ToString();

                    // Drops ids already cached, including repeats within this reply, because each
                    // new id goes into the set right away.
                    if (!savedMessageIds.Contains(messageId))
                    {
                        savedMessageIds.Add(messageId); // Add to the saved IDs set
                        newMessages.Add(messageObj);    // Add to new messages list

                        // ImageIDs lists the server ids of this message's images; only messages
                        // with at least one image get an entry.
                        var imageIds = messageObj["ImageIDs"]?.ToObject<List<string>>();
                        if (imageIds != null && imageIds.Count > 0)
                        {
                            thumbnailsToDownload[messageId] = imageIds;
                        }
                    }
                    else
                    {
                        Console.WriteLine($"Skipping message ID {messageId}: already exists.");
                    }
                }

                // Download thumbnails for new messages
                await DownloadThumbnails(thumbnailsToDownload, selectedRecipient);

                // Render the new messages
                await messageRenderer.RenderMessages(newMessages, selectedRecipient);

                // Update the message ID file with the newly added message IDs
                foreach (var message in newMessages)
                {
                    string messageId = message["MessageID"]?.ToString();
                    if (messageId != null)
                    {
                        savedMessageIds.Add(messageId);
                    }
                }

                // Write the updated message IDs back to the file
                List<string> sortedMessageIds = savedMessageIds.OrderBy(id => int.Parse(id)).ToList();
                // Ids are sorted as numbers before writing, e.g. 9, 10, 100 rather than the string
                // order 10, 100, 9. This keeps the last line the highest id for the next poll and
                // the first line the lowest for older loads.
                File.WriteAllLines(messageIdFilePath, sortedMessageIds);

                return newMessages;
            }
            catch (JsonReaderException)
            {
                return new List<JObject>(); // Return empty list on error
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return new List<JObject>(); // Return empty list on general error
            }
        }




        /// <summary>
        /// Initial load for a contact. It sends LastMessageID only when the cache file has one,
        /// renders unseen messages and writes messageIds.txt whenever the reply holds messages.
        /// Polling and older-message loading do nothing until that file exists. The loading window
        /// is shown only when the reply holds at least one message, and it is closed after
        /// rendering or on error.
        /// </summary>
        private async Task LoadMessages(string phpUrl, string selectedRecipient, bool append = false)
        {
            string messageIdFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", selectedRecipient, "messageIds.txt");
            EnsureDirectoryExists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", selectedRecipient));


            // A new window is made on each call; it is shown only once the reply holds messages.
            CustomMessageBoxLoading loadingForm = new CustomMessageBoxLoading();
            loadingForm.progressBar1.Style = ProgressBarStyle.Marquee;
            loadingForm.progressBar1.MarqueeAnimationSpeed = 30;


            try
            {
                if (webBrowser != null)
                {
                    // Makes sure the control is initialized before rendering. When the control was
                    // not ready, this is also what fires the initialization-completed handler set
                    // in InitializeWebView2.
                    await webBrowser.EnsureCoreWebView2Async();

                    // Load previously saved message IDs
                    var savedMessageIds = new HashSet<string>();
                    string lastMessageId = null;

                    if (File.Exists(messageIdFilePath) && new FileInfo(messageIdFilePath).Length > 0)
                    {
                        string[] existingIds = File.ReadAllLines(messageIdFilePath);
                        foreach (var id in existingIds)
                        {
                            savedMessageIds.Add(id);
                        }

                        // With the file in ascending numeric order, the last entry stands for the
                        // newest cached message. The value stays null when the file is missing or
                        // empty.
                        lastMessageId = savedMessageIds.LastOrDefault();
                    }

                    var postData = new Dictionary<string, string>
            {
                { "ReceiverName", userName },
                { "SenderName", selectedRecipient },
                { "LastMessageID", lastMessageId }
            };

                    // Without a cached id the key is left out entirely, so the request carries
                    // only the two names.
                    if (lastMessageId == null)
                    {
                        postData.Remove("LastMessageID");
                    }

                    var content = new FormUrlEncodedContent(postData);
                    var response = await httpClient.PostAsync(phpUrl, content);
                    var jsonResponse = await response.Content.ReadAsStringAsync();

                    // This endpoint replies with a bare JSON array; a reply that is not an array
                    // throws JsonReaderException, which is only logged.
                    JArray messages = JArray.Parse(jsonResponse);
                    // An empty reply still calls the renderer with an empty list and scrolls, but
                    // writes no ids, so a contact with no messages gets no cache file.
                    if (messages.Count == 0)
                    {
                        Console.WriteLine("No new messages to load, rendering saved messages.");
                        await messageRenderer.RenderMessages(new List<JObject>(), selectedRecipient);
                        await ScrollToBottom();
                        return;
                    }
                    loadingForm.Show();

                    List<JObject> newMessages = new List<JObject>();
                    Dictionary<string, List<string>> imagesToDownload = new Dictionary<string, List<string>>();
                    HashSet<string> loadedMessageIds = new HashSet<string>();

                    foreach (JToken message in messages)
                    {
                        JObject messageObj = (JObject)message;
                        string messageId = messageObj["MessageID"]?.ToString();

                        // Skip messages that already exist or have been loaded in this session
                        if (!savedMessageIds.Contains(messageId) && !loadedMessageIds.Contains(messageId))
                        {
                            // loadedMessageIds catches repeats inside this reply, while
                            // savedMessageIds catches ids cached earlier.
                            loadedMessageIds.Add(messageId);
                            newMessages.Add(messageObj);

                            var imageIds = messageObj["ImageIDs"]?.ToObject<List<string>>();
                            if (imageIds != null && imageIds.Count > 0)
                            {
                                imagesToDownload[messageId] = imageIds; // Collect images to download
                            }
                        }
                        else
                        {
                            Console.WriteLine($"Skipping message ID {messageId}: already exists.");
                        }
                    }

                    // Download images for all new messages
                    foreach (var entry in imagesToDownload)
                    {
                        string messageId = entry.Key;
                        var imageIdsToDownload = entry.Value;

                        if (imageIdsToDownload.Count > 0)
                        {
                            Dictionary<string, string> downloadedImages = new Dictionary<string, string>();
                            foreach (string imageId in imageIdsToDownload)
                            {
                                // Images here are requested without the thumbnail flag, unlike in
                                // DownloadThumbnails, yet SaveThumbnailsToDisk still stores them
                                // in the Resized folder.
                                string tempFileName = await DownloadImageById(imageId);
                                if (tempFileName != null)
                                {
                                    downloadedImages[imageId] = tempFileName;
                                }
                                else
                                {
                                    Console.WriteLine($"Failed to download image ID {imageId}");
                                }
                            }

                            if (downloadedImages.Count > 0)
                            {
                                // isTemp set to true puts them under the user temp folder rather
                                // than the app directory.
                                await SaveThumbnailsToDisk(selectedRecipient, messageId, downloadedImages, true);
                            }
                        }
                    }

                    // Render all new messages at once
                    await messageRenderer.RenderMessages(newMessages, selectedRecipient);
                    await ScrollToBottom();
                    // The ids are written only after rendering, so an exception while rendering
                    // leaves the file without these ids and they are fetched again on the next
                    // load.
                    loadingForm.Close();

                    // Save new message IDs to disk
                    foreach (var message in newMessages)
                    {
                        string messageId = message["MessageID"]?.ToString();
                        if (messageId != null)
                        {
                            savedMessageIds.Add(messageId);
                        }
                    }

                    // Ensure the saved message IDs are written sorted by ID
                    List<string> sortedMessageIds = savedMessageIds.OrderBy(id => int.Parse(id)).ToList();
                    File.WriteAllLines(messageIdFilePath, sortedMessageIds);
                }
            }
            catch (JsonReaderException jsonEx)
            {
                loadingForm.Close();
                Console.WriteLine("JSON Parse Error: " + jsonEx.Message);
            }
            catch (Exception ex)
            {
                loadingForm.Close();
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Fetches one image by server id, either full size or with thumbnail=true, and writes it
        /// to &lt;user temp&gt;/&lt;id&gt;.png, overwriting an earlier download with that id. It
        /// returns null on a non-success status, on an id that would place the file outside the
        /// temp folder, or on any exception, so callers only need a null check.
        /// </summary>
        private async Task<string?> DownloadImageById(string imageId, bool isThumbnail = false)
        {
            try
            {
                string phpUrl = isThumbnail
                    ? $"https://www.chat-server.example/GetImage.php?id={imageId}&thumbnail=true"
                    : $"https://www.chat-server.example/GetImage.php?id={imageId}";

                HttpResponseMessage response = await httpClient.GetAsync(phpUrl);

                if (response.IsSuccessStatusCode)
                {
                    byte[] imageData = await response.Content.ReadAsByteArrayAsync();
                    string tempFileName = Path.Combine(Path.GetTempPath(), imageId + ".png");
                    // Example: an id of '../x' resolves to a file beside the temp folder rather
                    // than inside it, and is refused before anything is written.
                    if (!IsPathWithinDirectory(Path.GetTempPath(), tempFileName))
                    {
                        Console.WriteLine($"Invalid image ID: {imageId}");
                        return null;
                    }
                    File.WriteAllBytes(tempFileName, imageData);
                    return tempFileName;
                }
                else
                {
                    Console.WriteLine($"Failed to download image. Status code: {response.StatusCode}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error downloading image: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// For each message id, downloads its images with the thumbnail flag and moves the ones
        /// that arrived into that message's Resized folder. Failed ids are only logged, and a
        /// message whose downloads all failed gets no folder.
        /// </summary>
        private async Task DownloadThumbnails(Dictionary<string, List<string>> imagesToSave, string selectedRecipient)
        {
            foreach (var entry in imagesToSave)
            {
                string messageId = entry.Key;
                var imageIds = entry.Value;

                if (imageIds.Count > 0)
                {
                    Dictionary<string, string> downloadedImages = new Dictionary<string, string>();
                    foreach (string imageId in imageIds)
                    {
                        string tempFileName = await DownloadImageById(imageId, true);
                        if (tempFileName != null)
                        {
                            downloadedImages[imageId] = tempFileName;
                        }
                        else
                        {
                            Console.WriteLine($"Failed to download image ID {imageId}");
                        }
                    }

                    if (downloadedImages.Count > 0)
                    {
                        Console.WriteLine($"Saving {downloadedImages.Count} thumbnails to disk for message ID: {messageId}");
                        await SaveThumbnailsToDisk(selectedRecipient, messageId, downloadedImages, true);
                    }
                }
            }
        }

        /// <summary>
        /// Moves downloaded files to
        /// &lt;base&gt;/Images/Messages/&lt;contact&gt;/&lt;message&gt;/Resized/&lt;image&gt;.png,
        /// where base is the user temp folder when isTemp is set and the app directory otherwise. A
        /// folder path that resolves outside base stops the method. A file path outside the folder
        /// is logged and skipped, and the remaining files still move.
        /// </summary>
        private async Task SaveThumbnailsToDisk(string recipientName, string messageId, Dictionary<string, string> thumbnails, bool isTemp = false)
        {
            string basePath = isTemp
                ? Path.GetTempPath()
                : AppDomain.CurrentDomain.BaseDirectory;

            string resizedPath = Path.Combine(basePath, "Images", "Messages", recipientName, messageId, "Resized");
            if (!IsPathWithinDirectory(basePath, resizedPath))
            {
                Console.WriteLine($"Invalid thumbnail folder for message ID {messageId}");
                return;
            }
            // CreateDirectory also creates missing parent folders and does nothing when the folder
            // already exists.
            Directory.CreateDirectory(resizedPath);

            foreach (var entry in thumbnails)
            {
                string imageId = entry.Key;
                string tempFileName = entry.Value;
                string destinationFileName = Path.Combine(resizedPath, imageId + ".png");

                if (!IsPathWithinDirectory(resizedPath, destinationFileName))
                {
                    Console.WriteLine($"Invalid image ID: {imageId}");
                    continue;
                }

                try
                {
                    byte[] imageBytes = File.ReadAllBytes(tempFileName);
                    File.WriteAllBytes(destinationFileName, imageBytes);
                    // The temp download is deleted only after its copy has been written; if either
                    // step throws, the file stays where it is and the error is logged.
                    File.Delete(tempFileName);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error saving thumbnail for image ID {imageId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// True when path, after '..' and relative parts are resolved, lies under baseDirectory. A
        /// separator is appended to the base first, so a sibling such as C:\TempX does not count as
        /// inside C:\Temp. Case is ignored in the comparison.
        /// </summary>
        private static bool IsPathWithinDirectory(string baseDirectory, string path)
        {
            string fullBase = Path.GetFullPath(baseDirectory);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fetches messages older than the lowest cached id when the page asks for them. The
        /// userName parameter hides the field; the user is sent as SenderName and the contact as
        /// ReceiverName, the reverse of LoadMessages. It does nothing until messageIds.txt exists,
        /// and it merges the returned ids into that file like the other loaders.
        /// </summary>
        private async Task LoadOlderMessages(string phpUrl, string receiverName, string userName)
        {
            // Hardcoded path to the CachedMessages folder inside AppDomain.CurrentDomain.BaseDirectory
            string messageIdFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", receiverName, "messageIds.txt");
            EnsureDirectoryExists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", receiverName));

            if (!File.Exists(messageIdFilePath))
            {
                return;
            }

            try
            {
                if (webBrowser != null)
                {
                    // Read all saved message IDs
                    HashSet<string> savedMessageIds = new HashSet<string>(File.ReadAllLines(messageIdFilePath));

                    // Get the first message ID (for loading older messages)
                    int firstMessageId = savedMessageIds.Count > 0 ? int.Parse(savedMessageIds.First()) : -1;

                    Dictionary<string, string> postData = new()
            {
                { "SenderName", userName },
                { "ReceiverName", receiverName },
                { "FirstMessageID", firstMessageId.ToString() }  // Pass the first message ID
            };

                    FormUrlEncodedContent content = new FormUrlEncodedContent(postData);
                    HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
                    string jsonResponse = await response.Content.ReadAsStringAsync();

                    JObject responseObject = JObject.Parse(jsonResponse);
                    // Same reply shape as the polling reply: a success flag and a messages array.
                    bool success = responseObject["success"].ToObject<bool>();

                    if (!success)
                    {
                        return;
                    }

                    JArray messages = (JArray)responseObject["messages"];
                    if (messages.Count == 0)
                    {
                        return;
                    }

                    List<JObject> oldMessages = new List<JObject>();
                    Dictionary<string, List<string>> thumbnailsToDownload = new Dictionary<string, List<string>>();

                    // Filter out duplicate messages
                    foreach (JToken message in messages)
                    {
                        JObject messageObj = (JObject)message;
                        string messageId = messageObj["MessageID"]?.ToString();

                        if (!savedMessageIds.Contains(messageId)) // Check for duplicates
                        {
                            savedMessageIds.Add(messageId); // Add to in-memory saved IDs
                            oldMessages.Add(messageObj);

                            var imageIds = messageObj["ImageIDs"]?.ToObject<List<string>>();
                            if (imageIds != null && imageIds.Count > 0)
                            {
                                thumbnailsToDownload[messageId] = imageIds;
                            }
                        }
                        else
                        {
                            Console.WriteLine($"Skipping message ID {messageId}: already exists.");
                        }
                    }

                    // Download thumbnails for new messages
                    await DownloadThumbnails(thumbnailsToDownload, receiverName);

                    // Render all old messages at once
                    await messageRenderer.RenderMessages(oldMessages, receiverName);

                    // Save new message IDs to disk
                    foreach (var message in oldMessages)
                    {
                        string messageId = message["MessageID"]?.ToString();
                        if (messageId != null)
                        {
                            savedMessageIds.Add(messageId);
                        }
                    }

                    // Ensure the saved message IDs are written sorted by ID
                    List<string> sortedMessageIds = savedMessageIds.OrderBy(id => int.Parse(id)).ToList();
                    File.WriteAllLines(messageIdFilePath, sortedMessageIds);
                }
            }
            catch (JsonReaderException jsonEx)
            {
                Console.WriteLine("JSON Parse Error: " + jsonEx.Message);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }


        /// <summary>
        /// Handles messages posted by page script. WebMessageAsJson is the JSON form of what the
        /// page posted, so only posted objects start with '{'; a posted string arrives quoted and
        /// is rejected. The showImage action downloads the full image for id and opens the viewer,
        /// and loadOlderMessages loads earlier messages for the selected contact.
        /// </summary>
        private async void OnWebMessageReceived(object? sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            string jsonString = e.WebMessageAsJson;

            try
            {
                if (!string.IsNullOrEmpty(jsonString) && jsonString.StartsWith("{") && jsonString.EndsWith("}"))
                {
                    JObject jsonObject = JObject.Parse(jsonString);
                    string action = jsonObject["action"]?.ToString();

                    if (action == "showImage")
                    {
                        string imageId = jsonObject["id"]?.ToString();

                        if (!string.IsNullOrEmpty(imageId))
                        {
                            // Download the original image using the image ID
                            string downloadedImagePath = await DownloadImageById(imageId); // Only pass the image ID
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
                        // Both the contact and the world's user name have to be set; the name
                        // passed on is worldInstance.userName, not this helper's field.
                        if (!string.IsNullOrEmpty(worldInstance.selectedRecipient) && !string.IsNullOrEmpty(worldInstance.userName))
                        {
                            string phpUrl = "https://www.chat-server.example/DownloadOlderMessage.php";
                            await LoadOlderMessages(phpUrl, worldInstance.selectedRecipient, worldInstance.userName);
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



    }
}
