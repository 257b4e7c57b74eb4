/*
 * Checks the shelf screen. Show fetches books.json from ServerData and builds a page of grid
 * items, addGride appends one more, and search, subject and level clicks rebuild the grid from the
 * fetched list. Further tests cover hiding, the publisher link, a missing network and the Escape
 * key. Grid assertions compare ordered arrays, so they fix both which books appear and their
 * order.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BookshelfTests : App
	{
		/// <summary>
		/// The names of the items the first Show places in the grid, in list order.
		/// </summary>
		static readonly string[] FirstPage = { "ArchitectureDrawing", "EngineeringDrawing", "ZZQC_AutoMaintenance", "ZZJZ_BuildingDrawing", "ZZJX_MachineDrawing", "BKTM_StructuralMechanics" };

		[Fact]
		public void OpeningTheShelfBuildsTheFirstSevenEntriesWithTheirBooks()
		{
			Run("click UIRoot/BookShelf Show");

			Assert.True(Find("UIRoot/BookShelf").activeSelf);
			Assert.Equal(FirstPage, GridNames());
			// The value 8 matches the Banben_8 entry, which BookTests renames to trigger the
			// update prompt.
			Assert.Equal(8, Shelf.versionNum);
			BookItem item = Get<BookItem>(GridPath + "EngineeringDrawing");
			Assert.Equal("EngineeringDrawing", item.scenename);
			Assert.Equal("1", item.versionnumber);
			Assert.Equal("EngineeringDrawing/EngineeringDrawing.unity3d", item.sceneurl);
			Assert.Equal("EngineeringDrawing.png", item.texture.mainTexture.name);
			// Worked out, x is 1080/782 × 610 ≈ 842.6 and y is 15 × 210 = 3150.
			Assert.Equal(new Vector3(1080 / 782f * 610, 15 * 210, 1), Shelf.bss.GetComponent<BoxCollider>().size);
		}

		[Fact]
		public void AShortListIsBuiltWhole()
		{
			// Keeping only the Banben, GZJD and BKJX lines leaves fewer entries than a page. All
			// of them are read, so index stops at 3.
			KeepBooks(l => l.Contains("Banben") || l.Contains("GZJD") || l.Contains("BKJX"));

			Run("click UIRoot/BookShelf Show");

			Assert.Equal(new[] { "BKJX_MechanicalDesign", "GZJD_HydraulicsBasics" }, GridNames());
			Assert.Equal(3, Shelf.index);
		}

		[Fact]
		public void AddingOnceThePageIsFullBuildsOneMoreItem()
		{
			Run("click UIRoot/BookShelf Show");
			// Once the page is full, the add call builds the next list entry,
			// BKJX_MechanicalDesign.
			Run("click UIRoot/BookShelf addGride scrollConfigurations");

			Assert.Equal(FirstPage.Append("BKJX_MechanicalDesign"), GridNames());
		}

		[Fact]
		public void SearchShowsTheServersMatchesReversed()
		{
			Run("click UIRoot/BookShelf Show");
			// The submenu is opened first so the test can show that a search closes it.
			Find("UIRoot/BookShelf/GaozhiMenu").SetActive(true);
			// Inserts ZZJX_NewDrawing at the head of the server list. Because matches come out
			// reversed, it ends up last in the grid.
			File.WriteAllText(Path.Combine(ServerData, "books.json"), File.ReadAllText(Path.Combine(ServerData, "books.json"))
				.Replace("[", "[\n\t{\"bookname\": \"ZZJX_NewDrawing\", \"filepath\": \"\", \"reason\": \"\", \"explains\": \"\", \"id\": 20, \"name\": \"\", \"scrollx\": \"1\", \"scrolly\": \"\", \"scrollz\": \"\"},"));

			// The spaces around Drawing do not stop the matches.
			Run("type UIRoot/BookShelf/Search  Drawing ");
			Run("click UIRoot/BookShelf Click_Search");

			Assert.Equal(new[] { "ArchitectureDrawing", "EngineeringDrawing", "ZZJZ_BuildingDrawing", "ZZJX_MachineDrawing", "GZYS_ArtDesignDrawing", "ZZJX_NewDrawing" }, GridNames());
			Assert.False(Find("UIRoot/BookShelf/GaozhiMenu").activeSelf);
		}

		[Fact]
		public void ASearchWithNoMatchSaysSo()
		{
			Run("click UIRoot/BookShelf Show");
			Run("type UIRoot/BookShelf/Search nosuchbook");
			Run("click UIRoot/BookShelf Click_Search");

			Assert.Empty(GridNames());
			Assert.True(Find("UIRoot/PromptBox").activeSelf);
			Assert.Equal("没有搜索到图书！", Prompt);
		}

		[Fact]
		public void ASubjectFilterShowsItsPrefixAndTheNamesStartSeeds()
		{
			Run("click UIRoot/BookShelf Show");
			// The result holds the GZJD_ book and also EngineeringDrawing, which has no prefix.
			Run("click UIRoot/BookShelf Gaozhi_jidian");

			Assert.Equal(new[] { "EngineeringDrawing", "GZJD_HydraulicsBasics" }, GridNames());
		}

		[Fact]
		public void AFilterBeforeAnyListFetchesTheWholeList()
		{
			// Activating the shelf without Show leaves no list. The filter click fetches all 14
			// entries, the last being Banben_8, before narrowing the grid to ArchitectureDrawing.
			Find("UIRoot/BookShelf").SetActive(true);
			Run("frames 1");
			Run("click UIRoot/BookShelf Gaozhi_jianzhu");

			Assert.Equal(14, Shelf.configurations.Count);
			Assert.Equal("Banben_8", Shelf.configurations[13].bookname);
			Assert.Equal(new[] { "ArchitectureDrawing" }, GridNames());
		}

		[Fact]
		public void EachLevelShowsItsBooksAndOpensOnlyItsOwnSubmenu()
		{
			Run("click UIRoot/BookShelf Show");
			string[] menus = { "GaozhiMenu", "BenkeMenu", "ZhongzhiMenu" };
			string[] levels = { "Gaozhi", "Benke", "Zhongzhi" };
			for (int i = 0; i < 3; i++)
			{
				// Each level click must leave its own submenu active and the other two inactive.
				Run("click UIRoot/BookShelf " + levels[i]);
				Assert.Equal(menus.Select((m, j) => j == i), menus.Select(m => Find("UIRoot/BookShelf/" + m).activeSelf));
				if (i == 1) Assert.Equal(new[] { "BKTM_StructuralMechanics", "BKJX_MechanicalDesign" }, GridNames());
			}
			// Clicking Gaozhi again after the other levels rebuilds its seven books from the list.
			Run("click UIRoot/BookShelf Gaozhi");
			Assert.Equal(new[] { "ArchitectureDrawing", "EngineeringDrawing", "GZYS_ArtDesignDrawing", "GZCG_RailTransitEquipment", "GZDQ_BridgeConstruction", "GZQC_EngineStructure", "GZJZ_BuildingConstruction" }, GridNames());
		}

		[Fact]
		public void HidingEmptiesTheGridAndShowsTheHomePage()
		{
			Run("click UIRoot/BookShelf Show");
			// Hidden first so the test can show that Hide brings it back.
			Find("UIRoot/HomePage").SetActive(false);

			Run("click UIRoot/BookShelf Hide");

			Assert.Empty(GridNames());
			Assert.False(Find("UIRoot/BookShelf").activeSelf);
			Assert.True(Find("UIRoot/HomePage").activeSelf);
		}

		[Fact]
		public void ThePublisherLinkOpensItsAddress()
		{
			// The opened address is checked through the host's log.
			Run("click UIRoot/BookShelf Click_OpenUrl");

			Assert.Contains("OpenURL http://www.publisher-site.example/", Log);
		}

		[Fact]
		public void WithNoNetworkTheShelfAsksForOneAndRequestsNothing()
		{
			// Reachability is set before Show, which then prompts and fetches nothing, so
			// configurations stays null.
			Host.Reachability = NetworkReachability.NotReachable;

			Run("click UIRoot/BookShelf Show");

			Assert.Equal("请检查网络连接！", Prompt);
			Assert.Null(Shelf.configurations);
			Assert.Empty(GridNames());
		}

		[Fact]
		public void TheBackKeyQuits()
		{
			// Escape at app level asks the host to quit.
			Run("key Escape");

			Assert.True(Host.QuitRequested);
		}
	}
}
