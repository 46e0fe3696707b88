/*
 * Shows and edits one user's profile, keyed by the name in the read-only name box, which must be
 * filled before Load fires. On load it fills the fields from a server reply, then shows the
 * picture and banner from an encrypted local cache or, failing that, from a Base64 download that
 * it then caches. Picking an image resizes, JPEG-encodes, uploads, shows and re-caches it. Save
 * posts every field as a form, and delete, after a confirmation form, removes the account and the
 * name in the config file, then opens the login form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dorrorel;
using Dorrorel.Properties;
using System.Net.Http.Headers;
using Newtonsoft.Json.Serialization;
namespace Dorrorel
{
    public partial class UserInfos2 : Form
    {
        /// <summary>
        /// Static, so one call to SetEncryptionPassword covers every instance; EncryptImage,
        /// DecryptImage and Back_Click all read it, so it must be set before the form loads or any
        /// image is cached.
        /// </summary>
        private static string encryptionPassword;
        /// <summary>
        /// A relative path, so it resolves against the process's current working directory, not the
        /// executable's folder the image caches use.
        /// </summary>
        private string configFilePath = "Config.txt";
        /// <summary>
        /// One client shared by every instance and every handler below; each request is a POST that
        /// carries the user name.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        public UserInfos2(string name, HttpClient httpClient)
        {
            
            // The name argument goes to the form's Name property, not to UserNameTEXT; the loaders
            // read the text box, so callers must set Username or call UpdateUserInfos2 before the
            // form is shown.
            InitializeComponent();
            this.Name = name;
            this.Load += UserInfos2_Load;
            FormHelper.RegisterFormClosedEvent(this);
        }
        public static void SetEncryptionPassword(string password)
        {
            encryptionPassword = password;
        }
        private async void UserInfos2_Load(object sender, EventArgs e)
        {
            // The order matters: LoadUserData can replace the name box with the server's Name
            // value, and the two image loaders then build their requests and cache paths from that
            // value.
            await LoadUserData();
            await LoadProfilImage();
            await BannerLoad();

        }
        private async Task LoadUserData()
        {
            // Read before the request; if the box is still empty, an empty name is posted.
            string name = UserNameTEXT.Text;

            try
            {
                var postData = new Dictionary<string, string>()
                {
                    {"Name", name }
                };

                HttpContent content = new FormUrlEncodedContent(postData);
                HttpResponseMessage response = await httpClient.PostAsync("https://www.profile-hub.example/GetUserData.php", content);

                string responseString = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // The reply is expected to be a JSON array of user rows; only the first row is
                    // used, and text that is not an array lands in the JsonReaderException
                    // handler.
                    JArray jsonArray = JArray.Parse(responseString);

                    if (jsonArray.Count > 0)
                    {

                        JObject userData = (JObject)jsonArray[0];

                        // A missing key gives null, and the null-coalescing operator turns it into
                        // an empty box rather than leaving the old text.
                        RealNameTextBox.Text = (string)userData["RealName"] ?? "";
                        CountryTextBox.Text = (string)userData["Country"] ?? "";
                        CityTextBox.Text = (string)userData["City"] ?? "";
                        Job.Text = (string)userData["Job"] ?? "";
                        Hobbys.Text = (string)userData["Hobby"] ?? "";
                        Band1.Text = (string)userData["Band1"] ?? "";
                        Band2.Text = (string)userData["Band2"] ?? "";
                        Band3.Text = (string)userData["Band3"] ?? "";
                        // One field encodes both boxes: "Both" checks both, "Cats" or "Dogs"
                        // checks one, and any other value, missing included, clears both;
                        // SaveThemAll_Click writes the same four values back.
                        CatsCheckBox.Checked = ((string)userData["CatsAndDogs"] == "Cats" || (string)userData["CatsAndDogs"] == "Both");
                        DogsCheckBox.Checked = ((string)userData["CatsAndDogs"] == "Dogs" || (string)userData["CatsAndDogs"] == "Both");
                        AboutYourselfRichTextBox.Text = (string)userData["About"] ?? "";

                        UserNameTEXT.Text = (string)userData["Name"] ?? "";

                        string birthdayString = (string)userData["Birthday"] ?? "";
                        // If the text does not parse, the picker keeps the value it already has,
                        // so saving would then send that value instead.
                        if (!string.IsNullOrEmpty(birthdayString) && DateTime.TryParse(birthdayString, out DateTime birthday))
                        {
                            dateTimePicker1.Value = birthday;
                        }
                    }
                    else
                    {
                        CustomMessageBox.Show("No user data found.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    CustomMessageBox.Show("Error fetching user data: " + responseString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (JsonReaderException jsonEx)
            {
                CustomMessageBox.Show("JSON parsing error: " + jsonEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error fetching user data: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same effect as the Username setter: it only changes the name box, and nothing reloads
        /// until the form's Load event runs.
        /// </summary>
        public void UpdateUserInfos2(string username)
        {
            UserNameTEXT.Text = username;
        }
        public string Username
        {
            get { return UserNameTEXT.Text; }
            set { UserNameTEXT.Text = value; }
        }
        private async void UserPicBox_Click(object sender, EventArgs e)
        {

            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // The filter only guides the dialog; Image.FromFile still throws for an unreadable
                // file, and that lands in the catch below.
                openFileDialog.Filter = "Image Files (*.jpg, *.jpeg, *.png)|*.jpg; *.jpeg; *.png";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string imagePath = openFileDialog.FileName;

                    Image originalImage = Image.FromFile(imagePath);
                    // Stretched to exactly 100 by 100 with no aspect kept, to match the 100 by 100
                    // picture box.
                    Image resizedImage = ResizeImage(originalImage, 100, 100);
                    originalImage.Dispose();

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The limit is checked on these JPEG bytes, not on the chosen file, so a
                        // large photo can pass once it is shrunk.
                        resizedImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        resizedImage.Dispose();
                        byte[] imageData = ms.ToArray();

                        // 65536 bytes is 64 KB; returning here sends nothing and leaves both the
                        // picture box and the cache as they were.
                        if (imageData.Length > 65536)
                        {
                            CustomMessageBox.Show("Image size exceeds 64KB. Please select a smaller image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        var formData = new MultipartFormDataContent();

                        formData.Add(new StringContent(UserNameTEXT.Text), "Name");
                        // The upload is multipart: a Name text part and the JPEG under the field
                        // "image" with file name image.jpg.
                        formData.Add(new ByteArrayContent(imageData), "image", "image.jpg");

                        HttpResponseMessage response = await httpClient.PostAsync("https://www.profile-hub.example/SaveImage.php", formData);

                        string responseString = await response.Content.ReadAsStringAsync();

                        if (response.IsSuccessStatusCode)
                        {
                            CustomMessageBox.Show("Image saved to database successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            using (MemoryStream msDisplay = new MemoryStream(imageData))
                            using (Image image = Image.FromStream(msDisplay))
                            {
                                // A Bitmap copy is shown because an Image read from a stream needs
                                // that stream to stay open, and msDisplay is disposed at the end
                                // of this block. This picture is shown without the overlay the
                                // load path draws on top.
                                UserPicBox.Image = new Bitmap(image);
                            }
                            // Every loader reads the encrypted cache first, so it gets the new picture.
                            System.IO.File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "ProfilImage", UserNameTEXT.Text, UserNameTEXT.Text + ".enc"), EncryptImage(imageData));
                        }
                        else
                        {
                            CustomMessageBox.Show("Error saving image to database: " + responseString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error saving image to database: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The result is exactly width by height, so an image of a different shape is distorted;
        /// the caller owns and must dispose the returned bitmap.
        /// </summary>
        private Image ResizeImage(Image image, int width, int height)
        {
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes pixels as they are instead of blending them with the empty
                // destination.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // Mirrored tiling gives edge pixels real neighbours during bicubic sampling,
                    // so the border does not fade into a light or dark rim.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
        private async void Banner_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Image Files (*.jpg, *.jpeg, *.png)|*.jpg; *.jpeg; *.png";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string imagePath = openFileDialog.FileName;

                    Image originalImage = Image.FromFile(imagePath);
                    // Same steps as UserPicBox_Click at 700 by 300, the banner box's size, posted
                    // to a different endpoint and cached under Banners.
                    Image resizedImage = ResizeImage(originalImage, 700, 300);
                    originalImage.Dispose();

                    using (MemoryStream ms = new MemoryStream())
                    {
                        resizedImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        resizedImage.Dispose();
                        byte[] imageData = ms.ToArray();

                        if (imageData.Length > 65536)
                        {
                            CustomMessageBox.Show("Image size exceeds 64KB. Please select a smaller image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        var formData = new MultipartFormDataContent();

                        formData.Add(new StringContent(UserNameTEXT.Text), "Name");
                        formData.Add(new ByteArrayContent(imageData), "image", "image.jpg");

                        HttpResponseMessage response = await httpClient.PostAsync("https://www.profile-hub.example/BannerUpload.php", formData);

                        string responseString = await response.Content.ReadAsStringAsync();

                        if (response.IsSuccessStatusCode)
                        {
                            CustomMessageBox.Show("Image saved to database successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            using (MemoryStream msDisplay = new MemoryStream(imageData))
                            using (Image image = Image.FromStream(msDisplay))
                            {
                                Banner.Image = new Bitmap(image);
                            }
                            // WriteAllText does not create folders; the Banners folder for this
                            // name exists only once BannerLoad has run for the same name.
                            System.IO.File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "Banners", UserNameTEXT.Text, UserNameTEXT.Text + ".enc"), EncryptImage(imageData));
                        }
                        else
                        {
                            CustomMessageBox.Show("Error saving image to database: " + responseString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error saving image to database: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private async void SaveThemAll_Click(object sender, EventArgs e)
        {
            try
            {
                string name = UserNameTEXT.Text;
                string realName = RealNameTextBox.Text;
                string country = CountryTextBox.Text;
                string city = CityTextBox.Text;
                // Only the date part is sent, as year-month-day, for example 1990-04-07.
                string birthday = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                string about = AboutYourselfRichTextBox.Text;
                string hobby = Hobbys.Text;
                string band1 = Band1.Text;
                string band2 = Band2.Text;
                string band3 = Band3.Text;
                string job = Job.Text;
                // Stays empty when neither box is checked, which LoadUserData reads back as both
                // cleared.
                string catsAndDogs = "";
                if (CatsCheckBox.Checked && DogsCheckBox.Checked)
                {
                    catsAndDogs = "Both";
                }
                else if (CatsCheckBox.Checked)
                {
                    catsAndDogs = "Cats";
                }
                else if (DogsCheckBox.Checked)
                {
                    catsAndDogs = "Dogs";
                }

                // These keys differ in spelling and case from the fields LoadUserData reads
                // (country here, Country there), so both ends have to be changed together.
                var postData = new List<KeyValuePair<string, string>>
                        {
                            new KeyValuePair<string, string>("Name", name),
                            new KeyValuePair<string, string>("RealName", realName),
                            new KeyValuePair<string, string>("country", country),
                            new KeyValuePair<string, string>("city", city),
                            new KeyValuePair<string, string>("birthday", birthday),
                            new KeyValuePair<string, string>("about", about),
                            new KeyValuePair<string, string>("hobby", hobby),
                            new KeyValuePair<string, string>("band1", band1),
                            new KeyValuePair<string, string>("band2", band2),
                            new KeyValuePair<string, string>("band3", band3),
                            new KeyValuePair<string, string>("job", job),
                            new KeyValuePair<string, string>("catsAndDogs", catsAndDogs)
                        };

                var content = new FormUrlEncodedContent(postData);

                HttpResponseMessage response = await httpClient.PostAsync("https://www.profile-hub.example/UserData.php", content);

                string responseString = await response.Content.ReadAsStringAsync();

                // Only the status code decides success; the reply text is shown only on failure.
                if (response.IsSuccessStatusCode)
                {
                    CustomMessageBox.Show("Information saved to database successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    CustomMessageBox.Show("Error saving information to database: " + responseString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error saving information to database: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public async Task BannerLoad()
        {
            string name = UserNameTEXT.Text;
            string phpUrl = "https://www.profile-hub.example/BannerLoad.php";
            // One folder per user name under the executable's directory, holding a single file
            // named after the user with an .enc extension.
            string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "Banners", name);

            EnsureDirectoryExists(cacheFolder);

            string imageFilePath = Path.Combine(cacheFolder, $"{name}.enc");

            // The cache always wins when it can be read, so a banner changed on the server
            // elsewhere is not seen until this file is deleted or fails to decrypt.
            if (File.Exists(imageFilePath))
            {
                try
                {
                    LoadEncryptedBanner(imageFilePath);
                }
                catch (Exception)
                {
                    // A cache that cannot be read (corrupt, or written under another password) is fetched again.
                    await DownloadAndSaveBanner(phpUrl, name, imageFilePath);
                }
            }
            else
            {
                // Nothing is shown and nothing cached if the server has no banner; the designer's
                // background image stays.
                await DownloadAndSaveBanner(phpUrl, name, imageFilePath);
            }
        }
        private void LoadEncryptedBanner(string imageFilePath)
        {
            string encryptedImage = System.IO.File.ReadAllText(imageFilePath);
            // An empty file gives null here, and the MemoryStream constructor then throws, which
            // sends BannerLoad to a new download.
            byte[] decryptedBytes = DecryptImage(encryptedImage);

            using (MemoryStream ms = new MemoryStream(decryptedBytes))
            using (Image image = Image.FromStream(ms))
            {
                Banner.Image = new Bitmap(image);
            }
        }
        private async Task DownloadAndSaveBanner(string phpUrl, string name, string imageFilePath)
        {
            try
            {
                var postData = new Dictionary<string, string> { { "Name", name } };
                HttpContent content = new FormUrlEncodedContent(postData);

                HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
                // A non-success status throws here and ends in the message box below instead of
                // being read as Base64.
                response.EnsureSuccessStatusCode();

                string base64String = await response.Content.ReadAsStringAsync();
                // The body is raw Base64 text; the two fixed strings are the replies that mean
                // there is no image, and any other text that is not Base64 makes FromBase64String
                // throw.
                if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
                {
                    byte[] decodedBytes = Convert.FromBase64String(base64String);
                    string encryptedBanner = EncryptImage(decodedBytes);

                    // The cache is written before the bytes are decoded as an image, so an
                    // undecodable image is still cached, and the next load fails, catches and
                    // downloads again.
                    System.IO.File.WriteAllText(imageFilePath, encryptedBanner);

                    using (MemoryStream ms = new MemoryStream(decodedBytes))
                    using (Image image = Image.FromStream(ms))
                    {
                        Banner.Image = new Bitmap(image);
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }
        /// <summary>
        /// Same flow as DownloadAndSaveBanner for the profile picture, except that the decoded
        /// bytes are drawn with the overlay by LoadDecodedProfileImage.
        /// </summary>
        private async Task DownloadAndSaveProfileImage(string phpUrl, string name, string imageFilePath)
        {
            try
            {
                var postData = new Dictionary<string, string> { { "Name", name } };
                HttpContent content = new FormUrlEncodedContent(postData);

                HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
                response.EnsureSuccessStatusCode();

                string base64String = await response.Content.ReadAsStringAsync();
                if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
                {
                    byte[] decodedBytes = Convert.FromBase64String(base64String);
                    string encryptedImage = EncryptImage(decodedBytes);

                    System.IO.File.WriteAllText(imageFilePath, encryptedImage);

                    LoadDecodedProfileImage(decodedBytes);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }
        private async Task DeleteUserData()
        {
            try
            {
                // Serialized as {"usernames":["<name>"]}: a JSON array holding just this one name.
                var jsonData = new { usernames = new[] { UserNameTEXT.Text } };
                string jsonString = JsonConvert.SerializeObject(jsonData);

                var content = new StringContent(jsonString, Encoding.UTF8, "application/json");

                HttpResponseMessage response = await httpClient.PostAsync("https://www.profile-hub.example/DeleteUserData.php", content);

                string responseString = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // Runs only after the server accepts the deletion; if the config file cannot
                    // be rewritten, an error box appears and the success message and login form
                    // still follow.
                    DeleteUsernameFromConfig(UserNameTEXT.Text);

                    CustomMessageBox.Show("User data deleted successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // The new Login form gets the shared static client, and this form is only
                    // hidden, not closed.
                    var loginForm = new Login(httpClient);
                    loginForm.Show();

                    this.Hide();
                }
                else
                {
                    CustomMessageBox.Show("Error deleting user data: " + responseString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error deleting user data: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Mirrors BannerLoad with the ProfilImage cache folder and endpoint; an unreadable cache
        /// falls back to a download in the same way.
        /// </summary>
        public async Task LoadProfilImage()
        {
            string name = UserNameTEXT.Text;
            string phpUrl = "https://www.profile-hub.example/ImageLoad.php";
            string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "ProfilImage", name);

            EnsureDirectoryExists(cacheFolder);

            string imageFilePath = Path.Combine(cacheFolder, $"{name}.enc");

            if (System.IO.File.Exists(imageFilePath))
            {
                try
                {
                    LoadEncryptedProfileImage(imageFilePath);
                }
                catch (Exception)
                {
                    // Reached when the cache is empty, cannot be decrypted or is not an image, for
                    // example after the encryption password changes.
                    await DownloadAndSaveProfileImage(phpUrl, name, imageFilePath);
                }
            }
            else
            {
                await DownloadAndSaveProfileImage(phpUrl, name, imageFilePath);
            }
        }
        /// <summary>
        /// The bytes go to Base64 first, so the helper gets and returns a string, and the cache
        /// file is plain text; empty or null input returns null.
        /// </summary>
        private string EncryptImage(byte[] imageBytes)
        {
            if (imageBytes == null || imageBytes.Length == 0)
            {
                return null;
            }

            return EncryptionHelper.EncryptString(Convert.ToBase64String(imageBytes), encryptionPassword);
        }
        /// <summary>
        /// The reverse of EncryptImage: decrypt to Base64 text, then decode to bytes; null or empty
        /// input gives null.
        /// </summary>
        private byte[] DecryptImage(string encryptedImage)
        {
            if (string.IsNullOrEmpty(encryptedImage))
            {
                return null;
            }

            string decryptedBase64 = EncryptionHelper.DecryptString(encryptedImage, encryptionPassword);
            return Convert.FromBase64String(decryptedBase64);
        }
        /// <summary>
        /// CreateDirectory also builds any missing parent folders, so the whole cache path appears
        /// on first use.
        /// </summary>
        private void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
        private void LoadEncryptedProfileImage(string imageFilePath)
        {
            string encryptedImage = System.IO.File.ReadAllText(imageFilePath);
            byte[] decryptedBytes = DecryptImage(encryptedImage);

            using (MemoryStream ms = new MemoryStream(decryptedBytes))
            {
                // The stream is only disposed after the decoded image has been drawn into the new
                // bitmap, which keeps no link to the stream.
                Image backgroundImage = Image.FromStream(ms);
                Image overlayImage = Properties.Resources.ProfilBildOverlay;

                Bitmap combinedImage = new Bitmap(backgroundImage.Width, backgroundImage.Height);

                using (Graphics g = Graphics.FromImage(combinedImage))
                {
                    g.DrawImage(backgroundImage, 0, 0, backgroundImage.Width, backgroundImage.Height);
                    // The overlay is stretched to the picture's size, so a 100 by 100 upload gets
                    // a 100 by 100 overlay.
                    g.DrawImage(overlayImage, 0, 0, backgroundImage.Width, backgroundImage.Height);
                }
                backgroundImage.Dispose();
                UserPicBox.Image = combinedImage;
            }
        }
        /// <summary>
        /// Same compositing as LoadEncryptedProfileImage, but from bytes already decoded from the
        /// download.
        /// </summary>
        private void LoadDecodedProfileImage(byte[] decodedBytes)
        {
            using (MemoryStream ms = new MemoryStream(decodedBytes))
            {
                Image backgroundImage = Image.FromStream(ms);
                Image overlayImage = Properties.Resources.ProfilBildOverlay;

                Bitmap combinedImage = new Bitmap(backgroundImage.Width, backgroundImage.Height);

                using (Graphics g = Graphics.FromImage(combinedImage))
                {
                    g.DrawImage(backgroundImage, 0, 0, backgroundImage.Width, backgroundImage.Height);
                    g.DrawImage(overlayImage, 0, 0, backgroundImage.Width, backgroundImage.Height);
                }
                backgroundImage.Dispose();

                UserPicBox.Image = combinedImage;
            }
        }
        private void Back_Click(object sender, EventArgs e)
        {
            this.Hide();
            // The username and the static password go to the new World form, which loads its own
            // images for that name before it is shown; this form stays hidden, not closed.
            World world = new World(this.Username, encryptionPassword);
            world.LoadProfilImage(this.Username);
            world.BannerLoad(this.Username);
            world.Show();
        }
        private void DeleteUsernameFromConfig(string username)
        {
            try
            {
                string[] lines = System.IO.File.ReadAllLines(configFilePath);

                // Matches whole lines exactly and case-sensitively, and removes every matching
                // line, duplicates included; a missing file ends in the error box.
                var updatedLines = lines.Where(line => !line.Equals(username)).ToList();

                System.IO.File.WriteAllLines(configFilePath, updatedLines);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error deleting username from config: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private async void DeleteAllData_Click(object sender, EventArgs e)
        {
            DoubleConfirmation doubleConfirmationForm = new DoubleConfirmation();
            doubleConfirmationForm.ExpectedUserName = UserNameTEXT.Text;
            // Deletion runs only when the confirmation form raises DeleteConfirmed; closing it any
            // other way deletes nothing.
            doubleConfirmationForm.DeleteConfirmed += async (s, args) =>
            {
                await DeleteUserData();
            };
            // Modal with this form as owner, so this form takes no input until the confirmation
            // form closes.
            doubleConfirmationForm.ShowDialog(this);
        }
    }
}
