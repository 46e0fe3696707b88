/*
 * Renders a group category's messages as one HTML page in a WebView2 control and keeps an
 * encrypted copy of that page as the cache for the next call. Each call decrypts the previous
 * page, rebuilds message objects from its markup, merges in the new messages by ID, sorts
 * everything by timestamp and writes fresh HTML. The page is then shown and encrypted back to
 * disk. Image thumbnails are inlined from a temp folder. That folder is deleted when no readable
 * cache existed. The static password must be set before rendering so that decryption and
 * encryption use the same key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using Newtonsoft.Json.Linq;
using Microsoft.Web.WebView2.WinForms;
using HtmlAgilityPack;
using System.Linq;

namespace Dorrorel
{
    /// <summary>
    /// Turns message JSON into a self-contained HTML page and round-trips that page through an
    /// encrypted file per group and category.
    /// </summary>
    public class GroupMessageRenderer
    {
        /// <summary>
        /// Static, so one password is shared by every renderer instance and used both to read and
        /// to rewrite Message.enc.
        /// </summary>
        private static string encryptionPassword;

        /// <summary>
        /// Target control; the whole page is handed to it as a string, so no file or URL is
        /// involved in display.
        /// </summary>
        private WebView2 webBrowser;

        public GroupMessageRenderer(WebView2 webBrowser)
        {
            this.webBrowser = webBrowser;
        }

        public static void SetEncryptionPassword(string password)
        {
            encryptionPassword = password;
        }

        /// <summary>
        /// The incoming list is read newest-first, so it is walked in reverse; entries whose
        /// MessageID is already cached or already seen earlier in that walk are skipped.
        /// </summary>
        public async Task RenderMessages(List<JObject> messages, string currentGroup, string currentCategory)
        {
            // Each group and category pair gets its own folder and Message.enc under the
            // application's base directory.
            string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", currentGroup, currentCategory);
            string messageEncFilePath = Path.Combine(cacheFolder, "Message.enc");

            List<JObject> allMessages = new();
            HashSet<string> existingMessageIds = new();

            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }

            // Set only after decryption succeeds, so a missing or unreadable cache leaves it false
            // and triggers the temp image cleanup further down.
            bool isMessageEncrypted = false;

            // Step 1: Load existing messages from Message.enc if it exists
            if (File.Exists(messageEncFilePath))
            {
                try
                {
                    string encryptedMessage = File.ReadAllText(messageEncFilePath);
                    // The cache is the full HTML page from the previous render, not JSON, so
                    // messages are recovered by parsing markup.
                    string decryptedMessage = EncryptionHelper.DecryptString(encryptedMessage, encryptionPassword);
                    isMessageEncrypted = true;

                    var doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(decryptedMessage);

                    // Matches only divs whose class is exactly 'message'; the load-more div has
                    // class 'message load-more' and is therefore not read back as a message.
                    var messageNodes = doc.DocumentNode.SelectNodes("//div[@class='message']");
                    if (messageNodes != null)
                    {
                        foreach (var messageNode in messageNodes)
                        {
                            string messageId = HtmlEntity.DeEntitize(messageNode.GetAttributeValue("data-message-id", string.Empty));
                            string cachedTimestamp = messageNode.SelectSingleNode(".//div[@class='timestamp']")?.InnerText;
                            string cachedMemberName = messageNode.SelectSingleNode(".//div[@class='username']")?.InnerText;
                            // Text is taken as InnerHtml, so iframes and inlined images from
                            // earlier renders stay in place. No data-image-ids attribute is
                            // written by this renderer, so Split on the empty default yields a
                            // single empty ID. Restored messages also carry no GroupName or
                            // CategoryName.
                            JObject messageObj = new JObject
                            {
                                ["MessageID"] = messageId,
                                ["Timestamp"] = cachedTimestamp != null ? HtmlEntity.DeEntitize(cachedTimestamp) : null,
                                ["MemberName"] = cachedMemberName != null ? HtmlEntity.DeEntitize(cachedMemberName) : null,
                                ["MessageText"] = messageNode.SelectSingleNode(".//div[@class='text']")?.InnerHtml,
                                ["ImageIDs"] = JArray.FromObject(messageNode.GetAttributeValue("data-image-ids", string.Empty).Split(',').ToList())
                            };
                            allMessages.Add(messageObj);
                            // Registering cached IDs here is what stops a message already on the
                            // page from being added a second time.
                            existingMessageIds.Add(messageId);
                        }
                        Console.WriteLine($"Decrypted {allMessages.Count} messages from Message.enc.");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error decrypting Message.enc: " + ex.Message);
                    // The cache is rewritten below with the messages at hand, so the history it held
                    // (e.g. under another password) is kept aside instead of being lost.
                    File.Copy(messageEncFilePath, $"{messageEncFilePath}.{DateTime.Now:yyyyMMddHHmmssfff}.unreadable");
                }
            }

            // Step 2: Add new messages from the provided list
            foreach (var message in messages.AsEnumerable().Reverse())
            {
                // A null ID is allowed by the HashSet, so only the first message without an ID
                // gets through.
                string messageId = message["MessageID"]?.ToString();
                if (!existingMessageIds.Contains(messageId))
                {
                    existingMessageIds.Add(messageId);

                    // Handle timestamp conversion
                    string utcTimestamp = message["Timestamp"]?.ToString() ?? "Unknown";
                    // Only new messages are converted; cached ones already hold local text. For
                    // example, 10:00 UTC on a machine at UTC+2 is stored as 12:00 in the
                    // yyyy-MM-dd HH:mm:ss format.
                    if (DateTime.TryParse(utcTimestamp, out DateTime utcTime))
                    {
                        DateTime localTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, TimeZoneInfo.Local);
                        message["Timestamp"] = localTime.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        message["Timestamp"] = "[Invalid Timestamp]";
                    }

                    string plainMessageText = message["MessageText"]?.ToString();
                    if (plainMessageText != null)
                    {
                        // Encoding on intake means raw text can't inject markup. It also matches
                        // the encoded form read back from the cache as InnerHtml.
                        message["MessageText"] = WebUtility.HtmlEncode(plainMessageText);
                    }

                    // In the sort below, any timestamp that fails to parse, such as '[Invalid
                    // Timestamp]', maps to DateTime.MinValue, so those messages come first.
                    allMessages.Add(message);
                }
            }

            // Step 3: Sort messages by timestamp
            allMessages = allMessages.OrderBy(m => DateTime.TryParse(m["Timestamp"]?.ToString(), out DateTime sortTime) ? sortTime : DateTime.MinValue).ToList();

            StringBuilder htmlBuilder = new();
            // The script functions talk to the host through WebView2's postMessage.
            // Double-clicking an image sends its ID with action 'showImage', and clicking the
            // load-more block sends 'loadOlderMessages'.
            htmlBuilder.AppendLine("<html>")
                      .AppendLine("<head>")
                      .AppendLine("<style>")
                      .AppendLine("body { font-family: Arial, sans-serif; margin: 0; padding: 10px; background-color: #f9f9f9; }")
                      .AppendLine(".timestamp { font-size: 11px; color: #888; }")
                      .AppendLine(".username { font-size: 14px; font-weight: bold; }")
                      .AppendLine(".message { padding: 10px; background-color: #fff; border-radius: 5px; margin-bottom: 10px; box-shadow: 0 0 5px rgba(0,0,0,0.1); }")
                      .AppendLine(".load-more { cursor: pointer; color: blue; text-decoration: underline; }") // Add CSS for clickable text
                      .AppendLine(".image-container { display: inline; }")
                      .AppendLine(".image { max-width: 250px; max-height: 250px; width: auto; height: auto; cursor: pointer; }")
                      .AppendLine("</style>")
                      .AppendLine("<script>")
                      .AppendLine("function showOriginalImage(imageId) {")
                      .AppendLine("    console.log('showOriginalImage called with:', { imageId });")
                      .AppendLine("    window.chrome.webview.postMessage({ action: 'showImage', id: imageId });")
                      .AppendLine("}")
                      .AppendLine("function loadOlderMessages() {")
                      .AppendLine("    window.chrome.webview.postMessage({ action: 'loadOlderMessages' });")
                      .AppendLine("}")
                      .AppendLine("</script>")
                      .AppendLine("</head>")
                      .AppendLine("<body>");

            // Append load more messages button if messageNo1 exists
            string messageNo1Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "MessageNo1.php");


            // This file is shared by all groups, because the path has no group or category
            // segment.
            if (File.Exists(messageNo1Path))
            {
                try
                {
                    string messageNo1Content = File.ReadAllText(messageNo1Path);
                    // The file content is inserted unencoded, so it is rendered as markup inside
                    // the clickable block.
                    htmlBuilder.AppendLine($"<div class=\"message load-more\" onclick=\"loadOlderMessages()\">");
                    htmlBuilder.AppendLine(messageNo1Content);
                    htmlBuilder.AppendLine("</div>");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error loading MessageNo1.php: " + ex.Message);
                }
            }

            foreach (var message in allMessages)
            {
                // For restored messages these fall back to an empty string and 'Unknown', which
                // changes the thumbnail path built below.
                string groupName = message["GroupName"]?.ToString() ?? string.Empty;
                string categoryNameFromMessage = message["CategoryName"]?.ToString() ?? "Unknown";
                string timestamp = message["Timestamp"]?.ToString() ?? "Unknown";
                string username = message["MemberName"]?.ToString() ?? "[Unknown User]";
                string messageId = message["MessageID"]?.ToString() ?? "Unknown";
                string messageText = message["MessageText"]?.ToString() ?? "[Message missing]";

                // Detect YouTube links and replace them with an iframe player
                string youtubeUrlPattern = @"https:\/\/(www\.)?youtube\.com\/watch\?v=([a-zA-Z0-9_-]+)";
                messageText = Regex.Replace(messageText, youtubeUrlPattern, match =>
                {
                    string videoId = match.Groups[2].Value;
                    return $"<iframe width=\"560\" height=\"315\" src=\"https://www.youtube.com/embed/{videoId}\" frameborder=\"0\" allowfullscreen></iframe>";
                });

                // Fetch associated images from the temporary cache folder
                List<string> imageIds = message["ImageIDs"]?.ToObject<List<string>>();

                // Each ID replaces the placeholder [IMAGE_ID_id] in the text with an inline PNG
                // data URI. A missing thumbnail leaves the placeholder text visible.
                if (imageIds != null && imageIds.Count > 0)
                {
                   
                    foreach (var imageId in imageIds)
                    {
                        // Ermitteln des temporären Ordners und des Thumbnail-Pfads
                        var tempThumbnailPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Images", "GroupMessages", groupName, categoryNameFromMessage, messageId, "Resized", imageId + ".png");

                        // Debug: Thumbnail-Pfad anzeigen
                        Console.WriteLine("Thumbnail path for image ID " + imageId + ": " + tempThumbnailPath);

                        // Prüfen, ob die Datei existiert
                        if (System.IO.File.Exists(tempThumbnailPath))
                        {
                            // Embedding the bytes makes the page independent of the temp file,
                            // which may be deleted later in this method.
                            try
                            {
                                // Bild als Base64-codierten String übergeben
                                byte[] imageBytes = System.IO.File.ReadAllBytes(tempThumbnailPath);
                                string base64Image = Convert.ToBase64String(imageBytes);

                                // Anpassung im src-Wert für das <img>-Tag
                                string imageSrc = $"data:image/png;base64,{base64Image}";

                                // HTML aktualisieren, um das Bild ersetzen
                                messageText = messageText.Replace($"[IMAGE_ID_{imageId}]", $"<img src=\"{imageSrc}\" class=\"image\" data-image-id=\"{WebUtility.HtmlEncode(imageId)}\" ondblclick='showOriginalImage(this.dataset.imageId)' alt=\"thumbnail\" />");
                            }
                            catch (Exception ex)
                            {
                                // Fehlerausgabe, wenn das Bild nicht geladen werden kann
                                Console.WriteLine("Error loading image ID " + imageId + ": " + ex.Message);
                            }
                        }
                        else
                        {
                            // Debug-Ausgabe bei fehlender Datei
                            Console.WriteLine("Missing image for ID " + imageId + " at path: " + tempThumbnailPath);
                        }
                    }
                }




                // Values from message fields are encoded before going into attributes and text.
                // The data-message-id written here is what the next call reads back to
                // deduplicate.
                htmlBuilder.AppendLine($"<div class=\"message\" data-message-id=\"{WebUtility.HtmlEncode(messageId)}\">");
                htmlBuilder.AppendLine($"<div class=\"timestamp\">{WebUtility.HtmlEncode(timestamp)}</div>");
                htmlBuilder.AppendLine($"<div class=\"username\">{WebUtility.HtmlEncode(username)}</div>");
                // Not encoded here, because the text is already HTML: encoded on intake or
                // restored as InnerHtml.
                htmlBuilder.AppendLine($"<div class=\"text\">{messageText}</div>");
                htmlBuilder.AppendLine("</div>");
            }

            htmlBuilder.AppendLine("</body>")
                      .AppendLine("</html>");

            // The same string is what gets encrypted below, so the cache always matches the last
            // displayed page.
            webBrowser.NavigateToString(htmlBuilder.ToString());

            // This runs after every thumbnail has been read into the page, so deleting the folder
            // doesn't affect what is shown.
            if (isMessageEncrypted == false)
            {
                // Temporären Ordner löschen
                string tempImagePath = Path.Combine(Path.GetTempPath(), "Images");
                if (Directory.Exists(tempImagePath))
                {
                    try
                    {
                        Directory.Delete(tempImagePath, true); // Rekursives Löschen
                        Console.WriteLine($"Temporärer Ordner '{tempImagePath}' wurde gelöscht.");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Fehler beim Löschen des temporären Ordners '{tempImagePath}': {ex.Message}");
                    }
                }
            }

            try
            {
                // Write failures are only logged, so the page still displays and the previous
                // Message.enc is left as it was.
                string encryptedHtml = EncryptionHelper.EncryptString(htmlBuilder.ToString(), encryptionPassword);
                File.WriteAllText(messageEncFilePath, encryptedHtml);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error updating Message.enc: " + ex.Message);
            }
        }



    }
}
