/*
 * Shows and edits one group's profile in a Windows Forms window, exchanging it with a web backend
 * through form-encoded, JSON and multipart POSTs. When the form loads it fills the fields from the
 * group record, then fetches the banner, then the group picture, one after another. Banner and
 * profile images are kept on disk as encrypted text under the application folder, keyed by group
 * or user name. EncryptImage and DecryptImage both use the static password from
 * SetEncryptionPassword, so a cache only reads back under the password it was written with. Picked
 * images are resized, JPEG-encoded and held in imageData and bannerData until Save posts the
 * fields and then uploads them.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using static Dorrorel.CustomMessageBox;
using System.Drawing.Imaging;
using Dorrorel.Properties;
using static Dorrorel.EncryptionHelper;

namespace Dorrorel
{
	public class GroupInfos2 : Form
	{
		private string userName;
		private string founder;
		private string groupName;
		/// <summary>
		/// JPEG bytes of the group picture picked in GroupPicBox_Click, at most 65536 bytes; null
		/// means there is nothing to upload on save.
		/// </summary>
		private byte[] imageData;
		/// <summary>
		/// JPEG bytes of the picked banner, with the same 65536-byte cap and the same null meaning
		/// as imageData.
		/// </summary>
		private byte[] bannerData;
		/// <summary>
		/// Created in the constructor and used only by ReloadAllImages; Save, delete and Back each
		/// build their own Groups instance to show.
		/// </summary>
		private Groups groupsForm;
		/// <summary>
		/// Static, so one password is shared by every instance of this form and must match the one
		/// used when a cache file was written.
		/// </summary>
		private static string encryptionPassword;

		private PictureBox GroupBannerPicBox;
		private PictureBox GroupPicBox;
		private TextBox GroupNameTextBox;
		private TextBox ProvenanceTextBox;
		private CheckBox MultiCultiCheckBox;
		private TextBox FoundingIdeaTextBox;
		private CheckBox PublicCheckBox;
		private CheckBox PrivateCheckBox;
		private TextBox GroupSloganTextBox;
		private TextBox SpokenLanguageTextBox;
		private DateTimePicker GroupDateTimePicker;
		private TextBox AboutTheGroupTextBox;
		private Button BackButton;
		private Button SaveButton;
		private Button DeleteGroupButton;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private PictureBox pictureBox4;
		private PictureBox pictureBox5;
		private PictureBox pictureBox6;
		private PictureBox pictureBox3;
		private PictureBox pictureBox8;
		private PictureBox pictureBox7;
		private PictureBox pictureBox9;
		private PictureBox pictureBox10;
		private PictureBox pictureBox11;
		private PictureBox pictureBox12;
		private PictureBox pictureBox13;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The name text box is filled at once so it shows before the server data arrives; the
		/// network loads wait for the Load event.
		/// </summary>
		public GroupInfos2(string userName, string groupName)
		{
			InitializeComponent();


			GroupNameTextBox.Text = groupName;

			this.userName = userName;
			this.founder = userName;
			this.groupName = groupName;

			groupsForm = new Groups(userName, groupName);



			this.Load += GroupInfos2_Load;

		}
		/// <summary>
		/// Sets the password that EncryptImage and DecryptImage pass to EncryptionHelper for every
		/// instance of this form.
		/// </summary>
		public static void SetEncryptionPassword(string password)
		{
			encryptionPassword = password;
		}

		/// <summary>
		/// Runs the three loads in sequence; each network step catches and shows its own errors, so
		/// a failed record fetch still lets the banner and picture be tried.
		/// </summary>
		private async void GroupInfos2_Load(object sender, EventArgs e)
		{
			await LoadGroupInfos(groupName);
			await BannerLoad(groupName);
			await LoadGroupImage(groupName);
		}

		/// <summary>
		/// One static client reused by every request in this form except Save, which makes its own.
		/// </summary>
		private static readonly HttpClient httpClient = new HttpClient();


		/// <summary>
		/// Fetches the group picture as a base64 string on each call, with no disk cache, and shows
		/// it in GroupPicBox.
		/// </summary>
		public async Task LoadGroupImage(string groupName)
		{
			string phpUrl = "https://www.groupportal.example/GetGroupImage.php";

			try
			{
				var postData = new Dictionary<string, string>
				{
					{ "GroupName", groupName }
				};

				var content = new FormUrlEncodedContent(postData);
				HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
				response.EnsureSuccessStatusCode();

				string base64String = await response.Content.ReadAsStringAsync();

				// The server replies in plain text; an empty body, "0 results" or "Invalid input."
				// means no picture, and the default background image stays visible.
				if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
				{
					byte[] decodedBytes = Convert.FromBase64String(base64String);

					// Image.FromStream needs its stream for as long as the image lives, so the
					// image is copied into a new Bitmap before both are disposed.
					using (MemoryStream ms = new MemoryStream(decodedBytes))
					using (Image image = Image.FromStream(ms))
					{
						GroupPicBox.Image = new Bitmap(image);
					}
				}
			}
			catch (Exception ex)
			{
				CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
			}
		}

		/// <summary>
		/// Cache path example: group "Foxes" gives
		/// BaseDirectory\CachedMessages\Foxes\Banners\Foxes.enc; the group name is used directly as
		/// folder and file name.
		/// </summary>
		public async Task BannerLoad(string groupName)
		{
			string phpUrl = "https://www.groupportal.example/GroupBannerLoad.php";
			string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", groupName, "Banners");
			EnsureDirectoryExists(cacheFolder);
			string imageFilePath = Path.Combine(cacheFolder, $"{groupName}.enc");

			// A cached banner is preferred; the server is asked only when there is no file or it
			// fails to decrypt or decode.
			if (File.Exists(imageFilePath))
			{
				try
				{
					LoadEncryptedBanner(imageFilePath);
				}
				catch (Exception)
				{
					// A cache that cannot be read (corrupt, or written under another password) is fetched again.
					await DownloadAndSaveBanner(phpUrl, groupName, imageFilePath);
				}
			}
			else
			{

				await DownloadAndSaveBanner(phpUrl, groupName, imageFilePath);
			}
		}

		/// <summary>
		/// Downloads the banner, writes its encrypted form to the cache before showing it, and
		/// reports any failure in a message box instead of throwing.
		/// </summary>
		private async Task DownloadAndSaveBanner(string phpUrl, string groupName, string imageFilePath)
		{
			try
			{
				var postData = new Dictionary<string, string>
				{
					{ "GroupName", groupName }
				};

				var content = new FormUrlEncodedContent(postData);
				HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
				response.EnsureSuccessStatusCode();

				string base64String = await response.Content.ReadAsStringAsync();

				if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
				{
					byte[] decodedBytes = Convert.FromBase64String(base64String);

					// The cache holds the password-encrypted base64 of the decoded bytes, which is
					// what LoadEncryptedBanner reverses.
					string encryptedBanner = EncryptImage(decodedBytes);
					File.WriteAllText(imageFilePath, encryptedBanner);
					using (MemoryStream ms = new MemoryStream(decodedBytes))
					using (Image image = Image.FromStream(ms))
					{
						GroupBannerPicBox.Image = new Bitmap(image);
					}
				}
				else
				{
					Console.WriteLine("No valid image data received.");
				}
			}
			catch (Exception ex)
			{
				CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
			}
		}


		/// <summary>
		/// Same cache-then-download scheme as BannerLoad, but keyed by a user name under
		/// CachedMessages\ProfilImage\&lt;name&gt;\&lt;name&gt;.enc, and the result goes into
		/// GroupPicBox with the overlay drawn on top.
		/// </summary>
		public async Task LoadProfileImage(string name)
		{
			string phpUrl = "https://www.groupportal.example/ImageLoad.php";
			string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "ProfilImage", name);
			EnsureDirectoryExists(cacheFolder);
			string imageFilePath = Path.Combine(cacheFolder, $"{name}.enc");

			if (File.Exists(imageFilePath))
			{
				try
				{
					LoadEncryptedProfileImage(imageFilePath);
				}
				catch (Exception)
				{
					// An empty cache file also lands here: DecryptImage returns null, the
					// MemoryStream constructor throws, and the image is fetched again.
					await DownloadAndSaveProfileImage(phpUrl, name, imageFilePath);
				}
			}
			else
			{

				await DownloadAndSaveProfileImage(phpUrl, name, imageFilePath);
			}
		}

		/// <summary>
		/// Posts the name as "Name", caches the encrypted image, then shows it through
		/// LoadDecodedProfileImage so the overlay is applied.
		/// </summary>
		private async Task DownloadAndSaveProfileImage(string phpUrl, string name, string imageFilePath)
		{
			try
			{
				var postData = new Dictionary<string, string>
				{
					{ "Name", name }
				};

				var content = new FormUrlEncodedContent(postData);
				HttpResponseMessage response = await httpClient.PostAsync(phpUrl, content);
				response.EnsureSuccessStatusCode();

				string base64String = await response.Content.ReadAsStringAsync();

				if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
				{
					byte[] decodedBytes = Convert.FromBase64String(base64String);

					string encryptedImage = EncryptImage(decodedBytes);
					File.WriteAllText(imageFilePath, encryptedImage);

					LoadDecodedProfileImage(decodedBytes);
				}
				else
				{
					Console.WriteLine("No valid image data received.");
				}
			}
			catch (Exception ex)
			{
				CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
			}
		}
		/// <summary>
		/// Fills the form from the first element of a JSON array; an empty array leaves every field
		/// as it was.
		/// </summary>
		private async Task LoadGroupInfos(string groupName)
		{
			try
			{
				var postData = new Dictionary<string, string>
				{
					{ "GroupName", groupName }
				};
				HttpContent content = new FormUrlEncodedContent(postData);
				HttpResponseMessage response = await httpClient.PostAsync("https://www.groupportal.example/GetGroupData.php", content);
				// The body is read before the status check so the server's text can be shown when
				// the status is not a success.
				string responseString = await response.Content.ReadAsStringAsync();

				if (response.IsSuccessStatusCode)
				{
					JArray jsonArray = JArray.Parse(responseString);
					if (jsonArray.Count > 0)
					{
						JObject userData = (JObject)jsonArray[0];

						// The string cast gives null for a missing key, and ?? turns that into an
						// empty box.
						GroupNameTextBox.Text = (string)userData["GroupName"] ?? "";

						ProvenanceTextBox.Text = (string)userData["Provenance"] ?? "";

						// Only the exact strings "MultiCulti" and "Privat" tick these boxes; any
						// other value, including a missing key, leaves them unticked.
						MultiCultiCheckBox.Checked = (string)userData["MultiCulti"] == "MultiCulti";
						SpokenLanguageTextBox.Text = (string)userData["Language"] ?? "";
						FoundingIdeaTextBox.Text = (string)userData["FoundingIdea"] ?? "";
						GroupSloganTextBox.Text = (string)userData["GroupSlogan"] ?? "";
						PrivateCheckBox.Checked = (string)userData["Privat"] == "Privat";
						// Public is set as the inverse of Private, so after a load exactly one is
						// ticked, which is what Save requires.
						PublicCheckBox.Checked = !PrivateCheckBox.Checked;

						AboutTheGroupTextBox.Text = (string)userData["AboutTheGroup"] ?? "";

						// If the date is missing or does not parse under the current culture, the
						// picker keeps its previous value.
						if (DateTime.TryParse((string)userData["DateOfFoundation"], out DateTime userDate))
						{
							GroupDateTimePicker.Value = userDate;
						}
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
		/// Checks run in order and the first failure returns: empty name, comma in the name, both
		/// visibility boxes ticked, neither ticked.
		/// </summary>
		private async void SaveButton_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(GroupNameTextBox.Text))
			{
				CustomMessageBox.Show("Please enter a Group Name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (GroupNameTextBox.Text.Contains(","))
			{
				CustomMessageBox.Show("Group name cannot contain commas (,).", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (PrivateCheckBox.Checked && PublicCheckBox.Checked)
			{
				CustomMessageBox.Show("Please select either Private or Public option, not both.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
				return;
			}

			if (!PrivateCheckBox.Checked && !PublicCheckBox.Checked)
			{
				CustomMessageBox.Show("Please select either Private or Public option.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
				return;
			}

			// Visibility is sent as a number: Private ticked gives "1", Public ticked gives "2".
			int privatValue = PrivateCheckBox.Checked ? 1 : 2;

			string currentGroupName = GroupNameTextBox.Text;

			try
			{
				// Verwende currentGroupName anstelle von groupName
				using (var client = new HttpClient())
				{
					// Unlike the loads, these values go out as a JSON object; MultiCulti is sent
					// as "1" or "0", and the date as yyyy-MM-dd, so 5 March 2021 becomes
					// "2021-03-05".
					var values = new Dictionary<string, string>
			{
				{ "GroupName", currentGroupName },
				{ "Provenance", ProvenanceTextBox.Text },
				{ "MultiCulti", MultiCultiCheckBox.Checked ? "1" : "0" },
				{ "SpokenLanguage", SpokenLanguageTextBox.Text },
				{ "FoundingIdea", FoundingIdeaTextBox.Text },
				{ "GroupSlogan", GroupSloganTextBox.Text },
				{ "DateOfFoundation", GroupDateTimePicker.Value.ToString("yyyy-MM-dd") },
				{ "AboutTheGroup", AboutTheGroupTextBox.Text },
				{ "Privat", privatValue.ToString() },
				{ "Founder", userName }
			};

					var content = new StringContent(JsonConvert.SerializeObject(values), Encoding.UTF8, "application/json");
					string url = "https://www.groupportal.example/GroupList.php";
					var response = await client.PostAsync(url, content);

					string responseString = await response.Content.ReadAsStringAsync();
					// Success is judged only by a case-sensitive "success" anywhere in the body;
					// the HTTP status is not checked here.
					if (responseString.Contains("success"))
					{
						CustomMessageBox.Show("Group successfully added to the database. Congratulations on your new group.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
						// Images are uploaded only after the record is accepted, picture first and
						// then banner; an exception in either upload reaches the catch below.
						if (imageData != null)
						{
							await UploadImage("https://www.groupportal.example/GroupSaveImage.php", imageData, "image");
						}

						if (bannerData != null)
						{
							await UploadImage("https://www.groupportal.example/GroupBannerUpload.php", bannerData, "banner");
							// BannerLoad reads the encrypted cache first, so it gets the new banner.
							string bannerFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", currentGroupName, "Banners");
							EnsureDirectoryExists(bannerFolder);
							File.WriteAllText(Path.Combine(bannerFolder, currentGroupName + ".enc"), EncryptImage(bannerData));
						}
						this.Close();
						// The new form gets the groupName given to the constructor, not the
						// current text box value.
						Groups groupsForm = new Groups(userName, groupName);
						groupsForm.Show();
					}
					else
					{
						CustomMessageBox.Show("Failed to add group to the database. Please try again later.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
					}
				}
			}
			catch (Exception ex)
			{
				CustomMessageBox.Show("Failed to add group to the database: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Sends a multipart form with the group name from the text box and the bytes under a field
		/// named by imageType with file name image.jpg; an HTTP error shows a message, but
		/// exceptions go to the caller.
		/// </summary>
		private async Task UploadImage(string url, byte[] imageData, string imageType)
		{
			var formData = new MultipartFormDataContent();
			formData.Add(new StringContent(GroupNameTextBox.Text), "GroupName");
			formData.Add(new ByteArrayContent(imageData), imageType, "image.jpg");

			HttpResponseMessage response = await httpClient.PostAsync(url, formData);
			string responseString = await response.Content.ReadAsStringAsync();

			if (!response.IsSuccessStatusCode)
			{
				CustomMessageBox.Show($"Error saving {imageType} to database: " + responseString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}



		/// <summary>
		/// Asks the server to delete the group named in the text box for this founder; the JSON
		/// reply must hold "status" and, when it is not "Success", "message".
		/// </summary>
		private async Task DeleteGroupData()
		{
			try
			{
				var jsonData = new
				{
					GroupName = GroupNameTextBox.Text,
					Founder = userName
				};

				HttpResponseMessage response = await httpClient.PostAsync("https://www.groupportal.example/DeleteGroup.php", new StringContent(JsonConvert.SerializeObject(jsonData), Encoding.UTF8, "application/json"));

				string responseString = await response.Content.ReadAsStringAsync();

				if (response.IsSuccessStatusCode)
				{
					var responseData = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseString);
					// A reply without these keys makes the indexer throw KeyNotFoundException,
					// which the general catch below reports.
					string message = responseData["status"] == "Success" ? "Group deleted successfully." : $"Error deleting group: {responseData["message"]}";
					CustomMessageBox.Show(message, "Result", MessageBoxButtons.OK, MessageBoxIcon.Information);

					if (responseData["status"] == "Success")
					{
						this.Close();
						Groups groupsForm = new Groups(userName, groupName);
						groupsForm.Show();
					}
				}
				else
				{
					CustomMessageBox.Show("HTTP error: " + response.StatusCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (TaskCanceledException ex) when (ex.InnerException is TimeoutException)
			{
				CustomMessageBox.Show("HTTP request timed out. Please try again later.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (HttpRequestException httpEx)
			{
				CustomMessageBox.Show("HTTP Request failed: " + httpEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				CustomMessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Stretches the overlay resource over the whole decoded picture and shows the result; the
		/// Bitmap copy keeps the image usable after the stream is disposed.
		/// </summary>
		private void LoadDecodedProfileImage(byte[] decodedBytes)
		{
			using (MemoryStream ms = new MemoryStream(decodedBytes))
			{
				Image overlay = Resources.ProfilBildOverlay;
				Bitmap profileImageBitmap = new Bitmap(Image.FromStream(ms));

				using (Graphics graphics = Graphics.FromImage(profileImageBitmap))
				{
					graphics.DrawImage(overlay, 0, 0, profileImageBitmap.Width, profileImageBitmap.Height);
				}

				GroupPicBox.Image = profileImageBitmap;
			}
		}

		/// <summary>
		/// Decrypts the cache file and shows it with the overlay; any failure is left to
		/// LoadProfileImage, which then downloads again.
		/// </summary>
		private void LoadEncryptedProfileImage(string imageFilePath)
		{
			string encryptedImage = File.ReadAllText(imageFilePath);
			byte[] decodedBytes = DecryptImage(encryptedImage);

			using (MemoryStream ms = new MemoryStream(decodedBytes))
			{
				Image overlay = Resources.ProfilBildOverlay;
				Bitmap profileImageBitmap = new Bitmap(Image.FromStream(ms));

				using (Graphics graphics = Graphics.FromImage(profileImageBitmap))
				{
					graphics.DrawImage(overlay, 0, 0, profileImageBitmap.Width, profileImageBitmap.Height);
				}

				GroupPicBox.Image = profileImageBitmap;
			}
		}
		/// <summary>
		/// Turns bytes into base64 and encrypts that text with the static password; null or empty
		/// input gives null.
		/// </summary>
		private string EncryptImage(byte[] imageBytes)
		{
			if (imageBytes == null || imageBytes.Length == 0)
			{
				return null;
			}
			string base64Image = Convert.ToBase64String(imageBytes);
			return EncryptionHelper.EncryptString(base64Image, encryptionPassword);
		}

		/// <summary>
		/// Reverses EncryptImage: decrypts to base64 text and decodes it; null or empty input gives
		/// null.
		/// </summary>
		private byte[] DecryptImage(string encryptedImage)
		{
			if (string.IsNullOrEmpty(encryptedImage))
			{
				return null;
			}
			string base64Image = EncryptionHelper.DecryptString(encryptedImage, encryptionPassword);
			return Convert.FromBase64String(base64Image);
		}


		/// <summary>
		/// The picked file is stretched to 100 by 100 without keeping its aspect ratio and stored
		/// as JPEG; nothing is sent until Save.
		/// </summary>
		private void GroupPicBox_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "Image Files (*.jpg, *.jpeg, *.png)|*.jpg; *.jpeg; *.png";

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string imagePath = openFileDialog.FileName;

				Image originalImage = Image.FromFile(imagePath);

				// The original is resized before it is disposed, because ResizeImage reads from
				// it.
				Image resizedImage = ResizeImage(originalImage, 100, 100);
				originalImage.Dispose();

				using (var ms = new MemoryStream())
				{
					resizedImage.Save(ms, ImageFormat.Jpeg);
					resizedImage.Dispose();
					imageData = ms.ToArray();

					// 65536 bytes is 64 × 1024, the limit the message calls 64KB; an oversized
					// result clears imageData, so Save uploads no picture.
					if (imageData.Length > 65536)
					{
						CustomMessageBox.Show("Image size exceeds 64KB. Please select a smaller image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						imageData = null;
					}
					else
					{
						using (MemoryStream imageMemoryStream = new MemoryStream(imageData))
						using (Image image = Image.FromStream(imageMemoryStream))
						{
							GroupPicBox.Image = new Bitmap(image);
						}
					}
				}
			}
		}

		private void GroupBanner_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "Image Files (*.jpg, *.jpeg, *.png)|*.jpg; *.jpeg; *.png";

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string imagePath = openFileDialog.FileName;

				Image originalImage = Image.FromFile(imagePath);

				// 700 by 300 matches the size of GroupBannerPicBox.
				Image resizedImage = ResizeImage(originalImage, 700, 300);
				originalImage.Dispose();

				using (var ms = new MemoryStream())
				{
					resizedImage.Save(ms, ImageFormat.Jpeg);
					resizedImage.Dispose();
					bannerData = ms.ToArray();

					if (bannerData.Length > 65536)
					{
						CustomMessageBox.Show("Image size exceeds 64KB. Please select a smaller image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						bannerData = null;
					}
					else
					{
						using (MemoryStream imageMemoryStream = new MemoryStream(bannerData))
						using (Image image = Image.FromStream(imageMemoryStream))
						{
							GroupBannerPicBox.Image = new Bitmap(image);
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the whole source into a new width-by-height bitmap, stretching as needed, and
		/// returns it for the caller to dispose.
		/// </summary>
		private Image ResizeImage(Image image, int width, int height)
		{
			var destRect = new Rectangle(0, 0, width, height);
			var destImage = new Bitmap(width, height);

			using (var graphics = Graphics.FromImage(destImage))
			{
				graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
				graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

				using (var wrapMode = new ImageAttributes())
				{
					// TileFlipXY mirrors the source at its edges when sampled, which avoids a
					// faint border from interpolating against empty pixels.
					wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
					graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
				}
			}

			return destImage;
		}

		/// <summary>
		/// Passes the current group name and user to the confirmation dialog and deletes only if
		/// its DeleteConfirmed event reports IsConfirmed.
		/// </summary>
		private void DeleteGroupButton_Click(object sender, EventArgs e)
		{
			var doubleConfirmationGroups = new DoubleConfirmationGroups
			{
				ExpectedGroupName = GroupNameTextBox.Text,
				Founder = this.userName
			};

			// The handler is attached before ShowDialog so it is in place while the modal dialog
			// runs.
			doubleConfirmationGroups.DeleteConfirmed += async (s, args) =>
			{
				if (args.IsConfirmed)
				{
					await DeleteGroupData();
				}
				else
				{
					CustomMessageBox.Show("Wrong founder Name!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			};

			doubleConfirmationGroups.ShowDialog(this);
		}
		/// <summary>
		/// Calls LoadProfileImage for the current user on the Groups instance created in the
		/// constructor.
		/// </summary>
		private async Task ReloadAllImages()
		{

			await groupsForm.LoadProfileImage(this.userName);

		}

		/// <summary>
		/// CreateDirectory also creates any missing parent folders, so the whole CachedMessages
		/// path appears in one call.
		/// </summary>
		private void EnsureDirectoryExists(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}
		/// <summary>
		/// Decrypts the cached banner and shows it; exceptions are not caught here so BannerLoad
		/// can fall back to a download.
		/// </summary>
		private void LoadEncryptedBanner(string imageFilePath)
		{
			string encryptedImage = File.ReadAllText(imageFilePath);
			byte[] decodedBytes = DecryptImage(encryptedImage);

			using (MemoryStream ms = new MemoryStream(decodedBytes))
			using (Image image = Image.FromStream(ms))
			{
				GroupBannerPicBox.Image = new Bitmap(image);
			}
		}

		/// <summary>
		/// The window is hidden before the awaited reload so it disappears at once; the new Groups
		/// form is owned by this hidden form.
		/// </summary>
		private async void BackButton_Click(object sender, EventArgs e)
		{
			this.Hide();
			await ReloadAllImages();
			Groups groupsForm = new Groups(userName, groupName);
			groupsForm.Owner = this;


			groupsForm.Show();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the form; GroupNameTextBox is read-only, and pictureBox1 to pictureBox13 only
		/// display caption images beside the fields.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupInfos2));
			this.GroupBannerPicBox = new PictureBox();
			this.GroupPicBox = new PictureBox();
			this.GroupNameTextBox = new TextBox();
			this.ProvenanceTextBox = new TextBox();
			this.MultiCultiCheckBox = new CheckBox();
			this.FoundingIdeaTextBox = new TextBox();
			this.PublicCheckBox = new CheckBox();
			this.PrivateCheckBox = new CheckBox();
			this.GroupSloganTextBox = new TextBox();
			this.SpokenLanguageTextBox = new TextBox();
			this.GroupDateTimePicker = new DateTimePicker();
			this.AboutTheGroupTextBox = new TextBox();
			this.BackButton = new Button();
			this.SaveButton = new Button();
			this.DeleteGroupButton = new Button();
			this.pictureBox1 = new PictureBox();
			this.pictureBox2 = new PictureBox();
			this.pictureBox4 = new PictureBox();
			this.pictureBox5 = new PictureBox();
			this.pictureBox6 = new PictureBox();
			this.pictureBox3 = new PictureBox();
			this.pictureBox8 = new PictureBox();
			this.pictureBox7 = new PictureBox();
			this.pictureBox9 = new PictureBox();
			this.pictureBox10 = new PictureBox();
			this.pictureBox11 = new PictureBox();
			this.pictureBox12 = new PictureBox();
			this.pictureBox13 = new PictureBox();
			((System.ComponentModel.ISupportInitialize)this.GroupBannerPicBox).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.GroupPicBox).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox4).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox5).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox6).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox3).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox8).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox7).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox9).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox10).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox11).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox12).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox13).BeginInit();
			this.SuspendLayout();
			// 
			// GroupBannerPicBox
			// 
			this.GroupBannerPicBox.BackgroundImage = Resources.Banner_Click;
			this.GroupBannerPicBox.BorderStyle = BorderStyle.Fixed3D;
			this.GroupBannerPicBox.Location = new Point(72, 14);
			this.GroupBannerPicBox.Margin = new Padding(4, 3, 4, 3);
			this.GroupBannerPicBox.Name = "GroupBannerPicBox";
			this.GroupBannerPicBox.Size = new Size(700, 300);
			this.GroupBannerPicBox.TabIndex = 15;
			this.GroupBannerPicBox.TabStop = false;
			this.GroupBannerPicBox.Click += new EventHandler(this.GroupBanner_Click);
			// 
			// GroupPicBox
			// 
			this.GroupPicBox.BackgroundImage = Resources.FoxExample2;
			this.GroupPicBox.Cursor = Cursors.Cross;
			this.GroupPicBox.Location = new Point(714, 367);
			this.GroupPicBox.Margin = new Padding(4, 3, 4, 3);
			this.GroupPicBox.Name = "GroupPicBox";
			this.GroupPicBox.Size = new Size(100, 100);
			this.GroupPicBox.TabIndex = 16;
			this.GroupPicBox.TabStop = false;
			this.GroupPicBox.Click += new EventHandler(this.GroupPicBox_Click);
			// 
			// GroupNameTextBox
			// 
			this.GroupNameTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.GroupNameTextBox.Location = new Point(14, 399);
			this.GroupNameTextBox.Margin = new Padding(4, 3, 4, 3);
			this.GroupNameTextBox.Name = "GroupNameTextBox";
			this.GroupNameTextBox.ReadOnly = true;
			this.GroupNameTextBox.Size = new Size(409, 25);
			this.GroupNameTextBox.TabIndex = 0;
			// 
			// ProvenanceTextBox
			// 
			this.ProvenanceTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.ProvenanceTextBox.Location = new Point(14, 467);
			this.ProvenanceTextBox.Margin = new Padding(4, 3, 4, 3);
			this.ProvenanceTextBox.Name = "ProvenanceTextBox";
			this.ProvenanceTextBox.Size = new Size(409, 25);
			this.ProvenanceTextBox.TabIndex = 1;
			// 
			// MultiCultiCheckBox
			// 
			this.MultiCultiCheckBox.AutoSize = true;
			this.MultiCultiCheckBox.BackColor = Color.Transparent;
			this.MultiCultiCheckBox.Location = new Point(87, 507);
			this.MultiCultiCheckBox.Margin = new Padding(4, 3, 4, 3);
			this.MultiCultiCheckBox.Name = "MultiCultiCheckBox";
			this.MultiCultiCheckBox.Size = new Size(15, 14);
			this.MultiCultiCheckBox.TabIndex = 2;
			this.MultiCultiCheckBox.UseVisualStyleBackColor = false;
			// 
			// FoundingIdeaTextBox
			// 
			this.FoundingIdeaTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.FoundingIdeaTextBox.Location = new Point(14, 631);
			this.FoundingIdeaTextBox.Margin = new Padding(4, 3, 4, 3);
			this.FoundingIdeaTextBox.Multiline = true;
			this.FoundingIdeaTextBox.Name = "FoundingIdeaTextBox";
			this.FoundingIdeaTextBox.Size = new Size(409, 39);
			this.FoundingIdeaTextBox.TabIndex = 4;
			// 
			// PublicCheckBox
			// 
			this.PublicCheckBox.AutoSize = true;
			this.PublicCheckBox.BackColor = Color.Transparent;
			this.PublicCheckBox.Location = new Point(70, 734);
			this.PublicCheckBox.Margin = new Padding(4, 3, 4, 3);
			this.PublicCheckBox.Name = "PublicCheckBox";
			this.PublicCheckBox.Size = new Size(15, 14);
			this.PublicCheckBox.TabIndex = 6;
			this.PublicCheckBox.UseVisualStyleBackColor = false;
			// 
			// PrivateCheckBox
			// 
			this.PrivateCheckBox.AutoSize = true;
			this.PrivateCheckBox.BackColor = Color.Transparent;
			this.PrivateCheckBox.Location = new Point(156, 734);
			this.PrivateCheckBox.Margin = new Padding(4, 3, 4, 3);
			this.PrivateCheckBox.Name = "PrivateCheckBox";
			this.PrivateCheckBox.Size = new Size(15, 14);
			this.PrivateCheckBox.TabIndex = 7;
			this.PrivateCheckBox.UseVisualStyleBackColor = false;
			// 
			// GroupSloganTextBox
			// 
			this.GroupSloganTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.GroupSloganTextBox.Location = new Point(430, 721);
			this.GroupSloganTextBox.Margin = new Padding(4, 3, 4, 3);
			this.GroupSloganTextBox.Multiline = true;
			this.GroupSloganTextBox.Name = "GroupSloganTextBox";
			this.GroupSloganTextBox.Size = new Size(400, 39);
			this.GroupSloganTextBox.TabIndex = 5;
			// 
			// SpokenLanguageTextBox
			// 
			this.SpokenLanguageTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.SpokenLanguageTextBox.Location = new Point(14, 563);
			this.SpokenLanguageTextBox.Margin = new Padding(4, 3, 4, 3);
			this.SpokenLanguageTextBox.Name = "SpokenLanguageTextBox";
			this.SpokenLanguageTextBox.Size = new Size(409, 25);
			this.SpokenLanguageTextBox.TabIndex = 3;
			// 
			// GroupDateTimePicker
			// 
			this.GroupDateTimePicker.Location = new Point(430, 405);
			this.GroupDateTimePicker.Margin = new Padding(4, 3, 4, 3);
			this.GroupDateTimePicker.Name = "GroupDateTimePicker";
			this.GroupDateTimePicker.Size = new Size(233, 23);
			this.GroupDateTimePicker.TabIndex = 8;
			// 
			// AboutTheGroupTextBox
			// 
			this.AboutTheGroupTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.AboutTheGroupTextBox.Location = new Point(430, 501);
			this.AboutTheGroupTextBox.Margin = new Padding(4, 3, 4, 3);
			this.AboutTheGroupTextBox.Multiline = true;
			this.AboutTheGroupTextBox.Name = "AboutTheGroupTextBox";
			this.AboutTheGroupTextBox.Size = new Size(400, 169);
			this.AboutTheGroupTextBox.TabIndex = 9;
			// 
			// BackButton
			// 
			this.BackButton.BackColor = Color.Transparent;
			this.BackButton.BackgroundImage = Resources.Button_Back;
			this.BackButton.Cursor = Cursors.Hand;
			this.BackButton.FlatAppearance.BorderSize = 0;
			this.BackButton.FlatAppearance.CheckedBackColor = Color.Transparent;
			this.BackButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.BackButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.BackButton.FlatStyle = FlatStyle.Flat;
			this.BackButton.Location = new Point(714, 805);
			this.BackButton.Margin = new Padding(4, 3, 4, 3);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new Size(100, 29);
			this.BackButton.TabIndex = 79;
			this.BackButton.UseVisualStyleBackColor = false;
			this.BackButton.Click += new EventHandler(this.BackButton_Click);
			// 
			// SaveButton
			// 
			this.SaveButton.BackColor = Color.Transparent;
			this.SaveButton.BackgroundImage = Resources.Button_Save1;
			this.SaveButton.Cursor = Cursors.Hand;
			this.SaveButton.FlatAppearance.BorderSize = 0;
			this.SaveButton.FlatAppearance.CheckedBackColor = Color.Transparent;
			this.SaveButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.SaveButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.SaveButton.FlatStyle = FlatStyle.Flat;
			this.SaveButton.Location = new Point(590, 805);
			this.SaveButton.Margin = new Padding(4, 3, 4, 3);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new Size(100, 29);
			this.SaveButton.TabIndex = 10;
			this.SaveButton.UseVisualStyleBackColor = false;
			this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
			// 
			// DeleteGroupButton
			// 
			this.DeleteGroupButton.BackColor = Color.Transparent;
			this.DeleteGroupButton.BackgroundImage = Resources.ButtonConfirm;
			this.DeleteGroupButton.FlatAppearance.BorderSize = 0;
			this.DeleteGroupButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.DeleteGroupButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.DeleteGroupButton.FlatStyle = FlatStyle.Flat;
			this.DeleteGroupButton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.DeleteGroupButton.Location = new Point(13, 804);
			this.DeleteGroupButton.Margin = new Padding(4, 3, 4, 3);
			this.DeleteGroupButton.Name = "DeleteGroupButton";
			this.DeleteGroupButton.Size = new Size(100, 29);
			this.DeleteGroupButton.TabIndex = 81;
			this.DeleteGroupButton.UseVisualStyleBackColor = false;
			this.DeleteGroupButton.Click += new EventHandler(this.DeleteGroupButton_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = Color.Transparent;
			this.pictureBox1.BackgroundImage = Resources.deleteAllDataFromOurSystem;
			this.pictureBox1.Location = new Point(14, 774);
			this.pictureBox1.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(200, 20);
			this.pictureBox1.TabIndex = 82;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = Color.Transparent;
			this.pictureBox2.BackgroundImage = Resources.Text_GroupName;
			this.pictureBox2.Location = new Point(14, 369);
			this.pictureBox2.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new Size(97, 20);
			this.pictureBox2.TabIndex = 83;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = Color.Transparent;
			this.pictureBox4.BackgroundImage = Resources.Provenance;
			this.pictureBox4.Location = new Point(14, 437);
			this.pictureBox4.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new Size(94, 20);
			this.pictureBox4.TabIndex = 84;
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = Color.Transparent;
			this.pictureBox5.BackgroundImage = Resources.spokenLanguages;
			this.pictureBox5.Location = new Point(14, 533);
			this.pictureBox5.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new Size(156, 20);
			this.pictureBox5.TabIndex = 85;
			this.pictureBox5.TabStop = false;
			// 
			// pictureBox6
			// 
			this.pictureBox6.BackColor = Color.Transparent;
			this.pictureBox6.BackgroundImage = Resources.foundingIdea;
			this.pictureBox6.Location = new Point(14, 601);
			this.pictureBox6.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.Size = new Size(116, 20);
			this.pictureBox6.TabIndex = 86;
			this.pictureBox6.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = Color.Transparent;
			this.pictureBox3.BackgroundImage = Resources.doYouWantToBeFound;
			this.pictureBox3.Location = new Point(14, 689);
			this.pictureBox3.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new Size(200, 20);
			this.pictureBox3.TabIndex = 87;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox8
			// 
			this.pictureBox8.BackColor = Color.Transparent;
			this.pictureBox8.BackgroundImage = Resources.dateOfFoundation;
			this.pictureBox8.Location = new Point(430, 369);
			this.pictureBox8.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox8.Name = "pictureBox8";
			this.pictureBox8.Size = new Size(152, 20);
			this.pictureBox8.TabIndex = 88;
			this.pictureBox8.TabStop = false;
			// 
			// pictureBox7
			// 
			this.pictureBox7.BackColor = Color.Transparent;
			this.pictureBox7.BackgroundImage = Resources.tellUsAboutTheGroup;
			this.pictureBox7.Location = new Point(430, 471);
			this.pictureBox7.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox7.Name = "pictureBox7";
			this.pictureBox7.Size = new Size(200, 20);
			this.pictureBox7.TabIndex = 89;
			this.pictureBox7.TabStop = false;
			// 
			// pictureBox9
			// 
			this.pictureBox9.BackColor = Color.Transparent;
			this.pictureBox9.BackgroundImage = Resources.groupSlogan;
			this.pictureBox9.Location = new Point(430, 689);
			this.pictureBox9.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox9.Name = "pictureBox9";
			this.pictureBox9.Size = new Size(109, 20);
			this.pictureBox9.TabIndex = 90;
			this.pictureBox9.TabStop = false;
			// 
			// pictureBox10
			// 
			this.pictureBox10.BackColor = Color.Transparent;
			this.pictureBox10.BackgroundImage = Resources.multikulti;
			this.pictureBox10.Location = new Point(15, 503);
			this.pictureBox10.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox10.Name = "pictureBox10";
			this.pictureBox10.Size = new Size(63, 20);
			this.pictureBox10.TabIndex = 91;
			this.pictureBox10.TabStop = false;
			// 
			// pictureBox11
			// 
			this.pictureBox11.BackColor = Color.Transparent;
			this.pictureBox11.BackgroundImage = Resources._public;
			this.pictureBox11.Location = new Point(15, 727);
			this.pictureBox11.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox11.Name = "pictureBox11";
			this.pictureBox11.Size = new Size(41, 20);
			this.pictureBox11.TabIndex = 92;
			this.pictureBox11.TabStop = false;
			// 
			// pictureBox12
			// 
			this.pictureBox12.BackColor = Color.Transparent;
			this.pictureBox12.BackgroundImage = Resources._private;
			this.pictureBox12.Location = new Point(96, 727);
			this.pictureBox12.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox12.Name = "pictureBox12";
			this.pictureBox12.Size = new Size(46, 20);
			this.pictureBox12.TabIndex = 93;
			this.pictureBox12.TabStop = false;
			// 
			// pictureBox13
			// 
			this.pictureBox13.BackColor = Color.Transparent;
			this.pictureBox13.BackgroundImage = Resources.youHaveToSendInvites;
			this.pictureBox13.Location = new Point(181, 727);
			this.pictureBox13.Margin = new Padding(4, 3, 4, 3);
			this.pictureBox13.Name = "pictureBox13";
			this.pictureBox13.Size = new Size(153, 20);
			this.pictureBox13.TabIndex = 94;
			this.pictureBox13.TabStop = false;
			// 
			// GroupInfos2
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.BackColor = Color.FromArgb(64, 64, 64);
			this.BackgroundImage = Resources.Background;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.ClientSize = new Size(845, 853);
			this.Controls.Add(this.pictureBox13);
			this.Controls.Add(this.pictureBox12);
			this.Controls.Add(this.pictureBox11);
			this.Controls.Add(this.pictureBox10);
			this.Controls.Add(this.pictureBox9);
			this.Controls.Add(this.pictureBox7);
			this.Controls.Add(this.pictureBox8);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox6);
			this.Controls.Add(this.pictureBox5);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.DeleteGroupButton);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.AboutTheGroupTextBox);
			this.Controls.Add(this.GroupDateTimePicker);
			this.Controls.Add(this.SpokenLanguageTextBox);
			this.Controls.Add(this.GroupSloganTextBox);
			this.Controls.Add(this.PrivateCheckBox);
			this.Controls.Add(this.PublicCheckBox);
			this.Controls.Add(this.FoundingIdeaTextBox);
			this.Controls.Add(this.MultiCultiCheckBox);
			this.Controls.Add(this.ProvenanceTextBox);
			this.Controls.Add(this.GroupNameTextBox);
			this.Controls.Add(this.GroupPicBox);
			this.Controls.Add(this.GroupBannerPicBox);
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.Margin = new Padding(4, 3, 4, 3);
			this.Name = "GroupInfos2";
			this.Opacity = 0.97D;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "DorroRel";
			((System.ComponentModel.ISupportInitialize)this.GroupBannerPicBox).EndInit();
			((System.ComponentModel.ISupportInitialize)this.GroupPicBox).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox4).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox5).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox6).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox3).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox8).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox7).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox9).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox10).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox11).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox12).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox13).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
