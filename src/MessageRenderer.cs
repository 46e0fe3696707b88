/*
 * Renders a conversation with one receiver as an HTML page in a WebView2 control and keeps that
 * page as an encrypted cache per receiver. RenderMessages decrypts the previous page, parses its
 * message blocks back into JSON objects, adds new messages whose IDs it has not seen, sorts
 * everything by timestamp and rebuilds the page with inline thumbnails and YouTube embeds. The
 * finished HTML is both shown and encrypted over the cache, so the markup written here is the
 * format read back on the next call. The password is static, shared by every instance, and has to
 * be set through SetEncryptionPassword before rendering.
 */
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using System.IO;
using Microsoft.Web.WebView2.WinForms;
using System.Net;
using System.Net.Http;
using System.Web;
using System;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Dorrorel
{
    public class MessageRenderer
    {
        /// <summary>
        /// Shared by all instances; used both to decrypt the old cache and to encrypt the new one,
        /// so changing it between calls makes the existing Message.enc unreadable.
        /// </summary>
        private static string encryptionPassword;

        private WebView2 webBrowser;

        public MessageRenderer(WebView2 webBrowser)
        {
            this.webBrowser = webBrowser;
        }

        public static void SetEncryptionPassword(string password)
        {
            encryptionPassword = password;
        }

        /// <summary>
        /// Merges the cached history with the given messages and renders the result; messages are
        /// JObjects with MessageID, Timestamp, SenderName, MessageText and ImageIDs.
        /// </summary>
        public async Task RenderMessages(List<JObject> messages, string receiverName)
        {
            // Each receiver gets its own folder under the application directory, holding a single
            // Message.enc.
            string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", receiverName);
            string messageEncFilePath = Path.Combine(cacheFolder, "Message.enc");

            List<JObject> allMessages = new List<JObject>();
            HashSet<string> existingMessageIds = new HashSet<string>();

            // Flag, um zu prüfen, ob Message.enc existiert
            bool isMessageEncrypted = false;

            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }

            if (File.Exists(messageEncFilePath))
            {
                try
                {
                    string encryptedMessage = File.ReadAllText(messageEncFilePath);
                    string decryptedMessage = EncryptionHelper.DecryptString(encryptedMessage, encryptionPassword);
                    // Set only after decryption succeeds, so a failed decrypt leaves it false and
                    // later triggers the temp image cleanup.
                    isMessageEncrypted = true;

                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(decryptedMessage);
                    // The class comparison is exact, so the load-more block written with class
                    // "message load-more" is not read back as a message.
                    HtmlNodeCollection messageNodes = doc.DocumentNode.SelectNodes("//div[@class='message']");
                    if (messageNodes != null)
                    {
                        foreach (var messageNode in messageNodes)
                        {
                            // Values were HtmlEncoded when written, so they are de-entitized to
                            // get the plain ID, timestamp and name back.
                            string messageId = HtmlEntity.DeEntitize(messageNode.GetAttributeValue("data-message-id", string.Empty));
                            string cachedTimestamp = messageNode.SelectSingleNode(".//div[@class='timestamp']")?.InnerText;
                            string cachedSenderName = messageNode.SelectSingleNode(".//div[@class='username']")?.InnerText;
                            // MessageText keeps the inner HTML as markup, with earlier encoding
                            // and img tags intact, and is not encoded again below; an empty
                            // data-image-ids value splits into a list holding one empty string.
                            JObject messageObj = new JObject
                            {
                                ["MessageID"] = messageId,
                                ["Timestamp"] = cachedTimestamp != null ? HtmlEntity.DeEntitize(cachedTimestamp) : null,
                                ["SenderName"] = cachedSenderName != null ? HtmlEntity.DeEntitize(cachedSenderName) : null,
                                ["MessageText"] = messageNode.SelectSingleNode(".//div[@class='text']")?.InnerHtml,
                                ["ImageIDs"] = JArray.FromObject(messageNode.GetAttributeValue("data-image-ids", string.Empty).Split(',').ToList())
                            };
                            allMessages.Add(messageObj);
                            existingMessageIds.Add(messageId);
                        }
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

            // The incoming list is walked in reverse; the ID set drops messages already in the
            // cache and, within the list, keeps only the first copy met in reverse order.
            foreach (var message in messages.AsEnumerable().Reverse())
            {
                string messageId = message["MessageID"]?.ToString();
                if (!existingMessageIds.Contains(messageId))
                {
                    existingMessageIds.Add(messageId);

                    string utcTimestamp = message["Timestamp"]?.ToString() ?? "Unknown";
                    // A parsed value is taken as UTC and shifted to local time; for example, with
                    // a local offset of +2 hours, 10:00 becomes 12:00 in the yyyy-MM-dd HH:mm:ss
                    // form the cache stores.
                    if (DateTime.TryParse(utcTimestamp, out DateTime utcTime))
                    {
                        DateTime localTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, TimeZoneInfo.Local);
                        message["Timestamp"] = localTime.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        // This text does not parse during the sort, so such messages sort as
                        // DateTime.MinValue and appear first.
                        message["Timestamp"] = "[Invalid Timestamp]";
                    }
                    string receivedText = message["MessageText"]?.ToString();
                    if (receivedText != null)
                    {
                        // New text is encoded exactly once here; cached text already went through
                        // this step in an earlier call.
                        message["MessageText"] = WebUtility.HtmlEncode(receivedText);
                    }
                    allMessages.Add(message);
                }
            }

            // OrderBy is stable, so messages with equal or unparsable timestamps keep their merge
            // order; the parse uses the current culture on the local format written above.
            allMessages = allMessages.OrderBy(m => DateTime.TryParse(m["Timestamp"]?.ToString(), out DateTime parsedTime) ? parsedTime : DateTime.MinValue).ToList();

            var htmlBuilder = new StringBuilder();
            // The page script sends showImage and loadOlderMessages requests to the host through
            // the WebView2 postMessage bridge.
            htmlBuilder.AppendLine("<html>")
                      .AppendLine("<head>")
                      .AppendLine("<style>")
                      .AppendLine("body { font-family: Arial, sans-serif; margin: 0; padding: 10px; background-color: #f9f9f9; }")
                      .AppendLine(".timestamp { font-size: 11px; color: #888; }")
                      .AppendLine(".username { font-size: 14px; font-weight: bold; }")
                      .AppendLine(".message { padding: 10px; background-color: #fff; border-radius: 5px; margin-bottom: 10px; box-shadow: 0 0 5px rgba(0,0,0,0.1); }")
                      .AppendLine(".load-more { cursor: pointer; color: blue; text-decoration: underline; }")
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

            // This file sits in the shared CachedMessages folder rather than the receiver's
            // folder, and its content is inserted without encoding.
            string messageNo1Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "MessageNo1.php");
            if (File.Exists(messageNo1Path))
            {
                try
                {
                    string messageNo1Content = File.ReadAllText(messageNo1Path);
                    // Clicking this block posts loadOlderMessages to the host.
                    htmlBuilder.AppendLine("<div class=\"message load-more\" onclick=\"loadOlderMessages()\">");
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
                string messageId = message["MessageID"]?.ToString() ?? "Unknown";
                string timestamp = message["Timestamp"]?.ToString() ?? "Unknown";
                string senderName = message["SenderName"]?.ToString() ?? "[Unknown User]";
                string messageText = message["MessageText"]?.ToString() ?? "[Message missing]";
                string youtubeUrlPattern = @"https:\/\/(www\.)?youtube\.com\/watch\?v=([a-zA-Z0-9_-]+)";
                messageText = Regex.Replace(messageText, youtubeUrlPattern, match =>
                {
                    string videoId = match.Groups[2].Value;
                    return $"<iframe width=\"560\" height=\"315\" src=\"https://www.youtube.com/embed/{videoId}\" frameborder=\"0\" allowfullscreen></iframe>";
                });
                // For cached messages this list comes from the parsed data-image-ids attribute,
                // which the markup written below does not include.
                var imageIds = message["ImageIDs"]?.ToObject<List<string>>();
                if (imageIds != null && imageIds.Count > 0)
                {
                    foreach (var imageId in imageIds)
                    {
                        // Thumbnails are looked up under the temp folder per receiver, message ID
                        // and image ID.
                        var tempThumbnailPath = Path.Combine(Path.GetTempPath(), "Images", "Messages", receiverName, messageId, "Resized", $"{imageId}.png");

                        Console.WriteLine($"Thumbnail path for image ID {imageId}: {tempThumbnailPath}");

                        if (File.Exists(tempThumbnailPath))
                        {
                            try
                            {
                                // Befülle das Bild als Base64
                                byte[] imageBytes = File.ReadAllBytes(tempThumbnailPath);
                                string base64Image = Convert.ToBase64String(imageBytes);
                                string imageSrc = $"data:image/png;base64,{base64Image}";

                                // Ersetze den Platzhalter mit dem Bild
                                string imageIdAttribute = WebUtility.HtmlEncode(imageId);
                                // The ID sits in a double-quoted JavaScript string inside a
                                // single-quoted attribute, so it is JavaScript-escaped first and
                                // then HTML-encoded; the browser undoes the HTML layer before
                                // running the handler.
                                string imageIdScript = WebUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(imageId));
                                // Only the literal placeholder [IMAGE_ID_id] in the text is
                                // replaced; the image is embedded as a base64 data URI, so the
                                // page and the saved cache do not depend on the file afterward.
                                messageText = messageText.Replace($"[IMAGE_ID_{imageId}]", $"<img src=\"{imageSrc}\" class=\"image\" data-image-id=\"{imageIdAttribute}\" ondblclick='showOriginalImage(\"{imageIdScript}\")' alt=\"thumbnail\" />");
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"Error loading image ID {imageId}: {ex.Message}");
                            }
                        }
                        else
                        {
                            // The placeholder is left in the text as plain brackets.
                            Console.WriteLine($"Missing image for ID {imageId} at path: {tempThumbnailPath}");
                        }
                    }
                }
                // These class names and the data-message-id attribute must match the XPath queries
                // used when the cache is read back.
                htmlBuilder.AppendLine($"<div class=\"message\" data-message-id=\"{WebUtility.HtmlEncode(messageId)}\">");
                htmlBuilder.AppendLine($"<div class=\"timestamp\">{WebUtility.HtmlEncode(timestamp)}</div>");
                htmlBuilder.AppendLine($"<div class=\"username\">{WebUtility.HtmlEncode(senderName)}</div>");
                // Text is inserted without encoding because it is already HTML at this point.
                htmlBuilder.AppendLine($"<div class=\"text\">{messageText}</div>");
                htmlBuilder.AppendLine("</div>");
            }

            htmlBuilder.AppendLine("</body>")
                      .AppendLine("</html>");

            // The page is handed over as a string, with images already inlined as data URIs.
            webBrowser.NavigateToString(htmlBuilder.ToString());

            // Prüfe, ob Message.enc nicht existiert hat, und lösche den temporären Ordner
            if (!isMessageEncrypted)
            {
                // This removes the whole Images temp tree for every receiver, not just this one;
                // thumbnails used above are already inlined into the page.
                string tempImagePath = Path.Combine(Path.GetTempPath(), "Images");
                if (Directory.Exists(tempImagePath))
                {
                    try
                    {
                        Directory.Delete(tempImagePath, true);
                        Console.WriteLine($"Temporärer Ordner '{tempImagePath}' wurde gelöscht.");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Fehler beim Löschen des temporären Ordners '{tempImagePath}': {ex.Message}");
                    }
                }
            }

            // Speichere den aktualisierten HTML-Inhalt verschlüsselt in die Datei
            try
            {
                // The complete page, including head and load-more block, overwrites the cache; on
                // the next call only the message blocks are parsed out of it.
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
