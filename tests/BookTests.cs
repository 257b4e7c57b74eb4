/*
 * Drives a book item on the shelf grid through a tap. The tapped item is marked busy and the other
 * items are reset. The book's .dat and .xml files are saved into the DateSet folder, its version
 * is stored in PlayerPrefs, and then its bundle and scene are loaded, with an ImageTarget named
 * after the book. Each test changes files under ServerData to force one path: stored version,
 * loaded bundle, newer content, failed data, wrong bundle, a second tap, or hiding the shelf.
 */
using UnityEngine;
using Vuforia;
using Xunit;

namespace Tests
{
	public class BookTests : App
	{
		/// <summary>
		/// LoadBundle and the final test pass this address with the same second argument, so the
		/// lookup there finds the download made here.
		/// </summary>
		string BundleUrl { get { return Server + "/ARManagementSystem/file/EngineeringDrawing/EngineeringDrawing.unity3d"; } }
		/// <summary>
		/// The folder name is spelled DateSet. Its absence shows that no data file was fetched.
		/// </summary>
		string DataSet { get { return Path.Combine(AppData, "DateSet"); } }

		/// <summary>
		/// True only once an ImageTarget object exists and the UIRoot no longer does.
		/// </summary>
		static bool ArSceneLoaded { get { return Find("ImageTarget") != null && Find("UIRoot") == null; } }

		/// <summary>
		/// Starts the download on the shelf's coroutine runner, then settles the player so the
		/// following steps see the bundle loaded.
		/// </summary>
		void LoadBundle()
		{
			Shelf.StartCoroutine(AssetBundleManager.downloadAssetBundle(BundleUrl, 1));
			Player.Player.Settle();
		}

		[Fact]
		public void TheFirstTapSavesTheBooksDataThenLoadsItsBundleAndScene()
		{
			// Show runs first so the grid holds items built from books.json.
			Run("click UIRoot/BookShelf Show");
			UILabel prompt = UIStatePlayer.instance.sPromptBox.label;
			BookItem other = Get<BookItem>(GridPath + "ArchitectureDrawing");
			// Puts the other item in a busy state, so the asserts can show that a new tap resets
			// it.
			other.Rot.SetActive(true);
			other.font.fillAmount = 0.5f;
			other.button.enabled = false;
			BookItem item = Get<BookItem>(GridPath + "EngineeringDrawing");

			item.Commit();

			Assert.False(other.Rot.activeSelf);
			Assert.Equal(1, other.font.fillAmount);
			Assert.True(other.button.enabled);
			Assert.True(item.Rot.activeSelf);
			Assert.False(item.button.enabled);
			// The first prompt is shown right after Commit. After Settle it gives way to the
			// second prompt.
			Assert.Equal("请稍后，正在载入...", prompt.text);
			Player.Player.Settle();
			// Both data files must arrive byte for byte in DataSet.
			foreach (string ext in new[] { ".dat", ".xml" })
				Assert.Equal(File.ReadAllBytes(Path.Combine(ServerData, "file/EngineeringDrawing/EngineeringDrawing" + ext)), File.ReadAllBytes(Path.Combine(DataSet, "EngineeringDrawing" + ext)));
			// The stored value 1 matches the item's versionnumber from the list.
			Assert.Equal(1, PlayerPrefs.GetInt("EngineeringDrawing"));
			Assert.Equal("请稍后，正在为您跳转！", prompt.text);
			Assert.True(ArSceneLoaded);
			Assert.Equal("EngineeringDrawing", Get<ImageTargetBehaviour>("ImageTarget").TrackableName);
		}

		[Fact]
		public void WithTheVersionStoredOnlyTheBundleIsDownloaded()
		{
			// With version 1 already stored, the tap skips the data download, so DataSet is never
			// created.
			PlayerPrefs.SetInt("EngineeringDrawing", 1);

			OpenBook("EngineeringDrawing");

			Assert.False(Directory.Exists(DataSet));
			Assert.True(ArSceneLoaded);
		}

		[Fact]
		public void ALoadedBundleOpensTheSceneAtOnce()
		{
			Run("click UIRoot/BookShelf Show");
			// With the bundle loaded and the version stored, the tap leaves the button enabled and
			// shows the second prompt at once.
			LoadBundle();
			PlayerPrefs.SetInt("EngineeringDrawing", 1);
			BookItem item = Get<BookItem>(GridPath + "EngineeringDrawing");

			item.Commit();

			Assert.Equal("请稍后，正在为您跳转！", UIStatePlayer.instance.sPromptBox.label.text);
			Assert.True(item.button.enabled);
			// One frame is enough to load the scene from the bundle already held.
			Host.RunFrame();
			Assert.True(ArSceneLoaded);
		}

		[Fact]
		public void ANewerContentVersionAsksForAnUpdateAndDownloadsNothing()
		{
			string books = Path.Combine(ServerData, "books.json");
			// Renaming the Banben_8 entry to Banben_9 makes the tap show the update prompt instead
			// of fetching anything.
			File.WriteAllText(books, File.ReadAllText(books).Replace("Banben_8", "Banben_9"));

			OpenBook("EngineeringDrawing");

			Assert.Contains("新版本", UIStatePlayer.instance.sPromptBox.label.text);
			Assert.False(Get<BookItem>(GridPath + "EngineeringDrawing").Rot.activeSelf);
			Assert.False(Directory.Exists(DataSet));
			Assert.False(ArSceneLoaded);
		}

		[Fact]
		public void AFailedDataDownloadSaysSoAndStoresNoVersion()
		{
			// One book loses its .dat and the other its .xml, so a failure is covered for each
			// file.
			File.Delete(Path.Combine(ServerData, "file/EngineeringDrawing/EngineeringDrawing.dat"));
			File.Delete(Path.Combine(ServerData, "file/ArchitectureDrawing/ArchitectureDrawing.xml"));

			foreach (string book in new[] { "EngineeringDrawing", "ArchitectureDrawing" })
			{
				// Cleared so the prompt asserted below comes from this book's tap.
				UIStatePlayer.instance.sPromptBox.label.text = "";
				OpenBook(book);

				Assert.Equal("对不起！初始化失败！", UIStatePlayer.instance.sPromptBox.label.text);
				Assert.Equal(0, PlayerPrefs.GetInt(book));
				Assert.True(Get<BookItem>(GridPath + book).button.enabled);
				Assert.False(Get<BookItem>(GridPath + book).Rot.activeSelf);
			}
			// ArchitectureDrawing's .dat was saved before its .xml failed. The partial data stays
			// on disk, and only the version write is skipped.
			Assert.True(File.Exists(Path.Combine(DataSet, "ArchitectureDrawing.dat")));
			Assert.False(ArSceneLoaded);
		}

		[Fact]
		public void ABundleWithoutTheBooksSceneSaysSoAndFreesTheItem()
		{
			// Overwriting the bundle with plain text gives a bundle file without the
			// EngineeringDrawing scene.
			File.WriteAllText(Path.Combine(ServerData, "file/EngineeringDrawing/EngineeringDrawing.unity3d"), "OtherBook");
			Run("click UIRoot/BookShelf Show");
			BookItem item = Get<BookItem>(GridPath + "EngineeringDrawing");

			// Downloaded bundle, then loaded bundle with the version stored, then loaded bundle after the data.
			foreach (int stored in new[] { 0, 1, 0 })
			{
				PlayerPrefs.SetInt("EngineeringDrawing", stored);
				UIStatePlayer.instance.sPromptBox.label.text = "";
				Run("click " + GridPath + "EngineeringDrawing Commit");

				Assert.Equal("对不起！初始化失败！", UIStatePlayer.instance.sPromptBox.label.text);
				Assert.True(item.button.enabled);
				Assert.False(item.Rot.activeSelf);
			}
			Assert.False(ArSceneLoaded);
		}

		[Fact]
		public void ATapStopsTheDownloadsOfAnEarlierTap()
		{
			Run("click UIRoot/BookShelf Show");

			// The first tap is a direct Commit and the second goes through Run. The asserts show
			// that the first tap's work never completes.
			Get<BookItem>(GridPath + "EngineeringDrawing").Commit();
			Run("click " + GridPath + "ArchitectureDrawing Commit");

			Assert.Equal(0, PlayerPrefs.GetInt("EngineeringDrawing"));
			Assert.Equal("ArchitectureDrawing", Get<ImageTargetBehaviour>("ImageTarget").TrackableName);
		}

		[Fact]
		public void ClearingTheGridUnloadsTheItemsBundles()
		{
			Run("click UIRoot/BookShelf Show");
			LoadBundle();

			Run("click UIRoot/BookShelf Hide");

			// Hiding must both drop the bundle from the manager and unload it, so its scene can no
			// longer be loaded by name.
			Assert.Null(AssetBundleManager.getAssetBundle(BundleUrl, 1));
			Assert.False(Application.CanStreamedLevelBeLoaded("EngineeringDrawing"));
		}
	}
}
