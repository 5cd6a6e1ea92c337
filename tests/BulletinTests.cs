// The banner board (BulletinData, BulletinJump) and the notice boards (BulletinManager) on the banner images that the server stand-in serves.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a new instance, so the constructor below relaunches the game with an empty data
/// folder; saved banners and the BulletinData list never carry over from one test to the next, and
/// the harness runs tests one at a time.
/// </summary>
public class BulletinTests
{
	/// <summary>
	/// The launch's data folder, where the tests expect banner images to be saved, under the file
	/// name taken from the end of their URL.
	/// </summary>
	readonly string data;

	// the server stand-in serves answers/banners/* (a PNG, a non-image; anything else is missing)
	static string Url(string file) { return "http://127.0.0.1:" + ServerFixture.Port + "/banners/" + file; }

	public BulletinTests()
	{
		data = LaunchTests.NewDataFolder();
		// The launch itself requests a notice, which
		// MainViewStripShowsItsImagesAndATapOpensTheBoard waits out before sending its own.
		LaunchTests.Launch(false, SystemLanguage.English, data);
		// Cleared after the launch, so that errors and recorded engine calls seen by a test come
		// only from that test.
		EngineLoop.Errors.Clear();
		EngineLoop.Recorded.Clear();
		// a fresh app process: no banner list yet
		typeof(BulletinData).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// A banner item whose picAddr points at the served banners folder; address is left empty
	/// except where a Link banner needs a target.
	/// </summary>
	static BulletinInfoItem Item(string file, EBulletinJumpType type, string address = "")
	{
		return new BulletinInfoItem { picAddr = Url(file), type = type, address = address };
	}

	/// <summary>
	/// One texture per tile mesh under the list, in child order, so index i is the banner shown in
	/// tile i.
	/// </summary>
	static Texture[] Tiles(ScrollList list)
	{
		return list.GetComponentsInChildren<MeshRenderer>().Select(r => r.material.mainTexture).ToArray();
	}

	[Fact]
	public void BoardShowsServedBannersSavesThemAndJumps()
	{
		// Four banners go in: a link banner, one whose image is not served, one whose file is not
		// an image, and a dungeon banner.
		BulletinData.Instance.AddInfo(Item("banner_event.png", EBulletinJumpType.Link, "https://www.example.com/events"));
		BulletinData.Instance.AddInfo(Item("banner_missing.png", EBulletinJumpType.AdventureDungeon));
		BulletinData.Instance.AddInfo(Item("banner_broken.png", EBulletinJumpType.AdventureDungeon));
		BulletinData.Instance.AddInfo(Item("banner_dungeon.png", EBulletinJumpType.AdventureDungeon));
		BulletinJump board = FhjLoadPrefab.GetPrefabClass<BulletinJump>("Pack/fhjPrefabs/");
		board.ShowView(BulletinData.Instance.data);
		// Loading drops the banner whose image is missing, so the count falls from 4 to 3; the
		// broken banner stays in the list, flagged as an error.
		Harness.Until(() => BulletinData.Instance.data.Count == 3);

		// the missing image gave its slot to the next; the broken one shows the known-failed texture
		Texture[] tiles = Tiles(board.list);
		Assert.Equal(3, tiles.Length);
		// The PNG that the server returns is expected to load as a 64-pixel-wide texture; the
		// failed banner shows a texture named "KnownFailed" instead.
		Assert.Equal(64, tiles[0].width);
		Assert.Equal("KnownFailed", tiles[1].name);
		Assert.Equal(64, tiles[2].width);
		Assert.True(BulletinData.Instance.data[1].error);

		// good remote images are saved by file name and read from disk from now on
		Assert.Equal("file://" + Path.Combine(data, "banner_event.png"), BulletinData.Instance.data[0].picAddr);
		Assert.True(File.Exists(Path.Combine(data, "banner_dungeon.png")));
		// A banner whose image failed to load keeps its remote address, so it is fetched again
		// later rather than read from disk.
		Assert.Equal(Url("banner_broken.png"), BulletinData.Instance.data[1].picAddr);

		int recorded = EngineLoop.Recorded.Count;
		// There are only three tiles, so index 7 is out of range; the recorded-call count must
		// stay the same, meaning no OpenURL or other jump happens.
		board.list.gameObject.SendMessage("OnTapItem", 7);
		Assert.Equal(recorded, EngineLoop.Recorded.Count);
	}

	[Fact]
	public void AddInfoRules()
	{
		Assert.False(BulletinData.Instance.HasData);
		// Null is refused and leaves the list without data.
		Assert.False(BulletinData.Instance.AddInfo(null));
		// An item with an empty picAddr is also refused, yet the assert below shows that HasData
		// becomes true after this call.
		Assert.False(BulletinData.Instance.AddInfo(new BulletinInfoItem { picAddr = "" }));
		Assert.True(BulletinData.Instance.HasData);
		BulletinInfoItem a = Item("a.png", EBulletinJumpType.Shop);
		Assert.True(BulletinData.Instance.AddInfo(a));
		// Adding the same object again is refused, while the next line's new item with equal
		// fields is accepted, so the duplicate check compares objects, not their fields.
		Assert.False(BulletinData.Instance.AddInfo(a));
		Assert.True(BulletinData.Instance.AddInfo(Item("a.png", EBulletinJumpType.Shop)));

		// a file saved under the URL's file name makes the banner local
		File.WriteAllBytes(Path.Combine(data, "b.png"), new byte[] { 1 });
		BulletinInfoItem b = Item("b.png", EBulletinJumpType.Egg);
		Assert.True(BulletinData.Instance.AddInfo(b));
		// AddInfo rewrote the item's own picAddr in place, from the remote URL to the saved file.
		Assert.Equal("file://" + Path.Combine(data, "b.png"), b.picAddr);
		Assert.True(BulletinInfoItem.IsLocal(b.picAddr));
	}

	[Fact]
	public void FilterAndSavePic()
	{
		BulletinInfoItem a = Item("a.png", EBulletinJumpType.Link), b = Item("b.png", EBulletinJumpType.Link), c = Item("c.png", EBulletinJumpType.Link);
		foreach (BulletinInfoItem i in new[] { a, b, c }) BulletinData.Instance.AddInfo(i);
		// Filter removes the listed items and keeps the rest in their order: a, b, c less b gives
		// a, c.
		BulletinData.Instance.Filter(new System.Collections.Generic.List<BulletinInfoItem> { b });
		Assert.Equal(new[] { a, c }, BulletinData.Instance.data);

		BulletinInfoItem local = new BulletinInfoItem { picAddr = "file:///nowhere/d.png" };
		// Three cases: bytes for a remote banner are written to data/a.png and make its address
		// local; null bytes leave c remote; a banner that is already local is not written, even
		// though it has bytes.
		BulletinData.Instance.SavePic(new System.Collections.Generic.Dictionary<BulletinInfoItem, byte[]> { { a, new byte[] { 7 } }, { c, null }, { local, new byte[] { 8 } } });
		Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(Path.Combine(data, "a.png")));
		Assert.True(BulletinInfoItem.IsLocal(a.picAddr));
		Assert.Equal(Url("c.png"), c.picAddr);
		Assert.False(File.Exists(Path.Combine(data, "d.png")));
	}

	[Fact]
	public void NoticeAnswerFillsTheLoginNoticeAndSplitsSavedImages()
	{
		onApplicationLaunched.noticeController = new NoticeController();
		// banner_dungeon.png is put on disk before the request, so the image list in the notice
		// answer splits into images already on disk and images still to download.
		File.WriteAllBytes(Path.Combine(data, "banner_dungeon.png"), new byte[] { 1 });
		onApplicationLaunched.noticeController.RequestNotice();
		Harness.Until(() => onApplicationLaunched.noticeController.notice_login != null);
		NoticeController notice = onApplicationLaunched.noticeController;
		Assert.Equal("Welcome back! New events are waiting.", notice.notice_login);
		Assert.Equal(2, notice.downloadUrls.Length);
		// Only the pre-saved image counts as local; the main-view image is not on disk, so it is
		// listed for download.
		Assert.EndsWith("/banner_dungeon.png", notice.localUrls.Single());
		Assert.EndsWith("/banner_main.png", notice.downloadUrlsMainView.Single());
		Assert.Empty(notice.localUrlsMainView);
	}

	[Fact]
	public void AnnouncementBoardShowsDownloadedThenLocalImages()
	{
		onApplicationLaunched.noticeController = new NoticeController();
		// banner_main.png is copied into the data folder ahead of time, so SetNotice lists it as
		// local even though it is passed by its remote URL.
		File.Copy(Path.Combine(AppContext.BaseDirectory, "answers", "banners", "banner_main.png"), Path.Combine(data, "banner_main.png"));
		onApplicationLaunched.noticeController.SetNotice("Hello", new[] { Url("banner_event.png"), Url("banner_missing.png"), Url("banner_broken.png"), Url("banner_main.png") }, null);
		Assert.Equal(Url("banner_main.png"), onApplicationLaunched.noticeController.localUrls.Single());

		Announcement notice = Announcement.CreateAnnouncementView();
		notice.showView();
		Assert.Equal("Hello", notice.lab_Content.text);
		// Four images are set; the missing one gets no tile, which leaves 3.
		Harness.Until(() => Tiles(notice.board.list).Length == 3);
		// A few more frames let the tiles reach their places before the position check below.
		EngineLoop.RunFrames(3);
		Texture[] tiles = Tiles(notice.board.list);
		Assert.Equal(3, tiles.Length);
		Assert.Equal("KnownFailed", tiles[1].name);
		// The event banner was downloaded during display and saved by its file name.
		Assert.True(File.Exists(Path.Combine(data, "banner_event.png")));
		Assert.Equal(notice.board.list.GetPos(2), notice.board.list.GetComponentsInChildren<MeshRenderer>()[2].transform.position);
	}

	/// <summary>
	/// One entry of a BULLETIN_INFO answer: tc is the image URL, lty the jump kind (1 with a link,
	/// 2 for dungeon banners, 12 for the friend banner in these tests) and tl the link target.
	/// </summary>
	static string Banner(string file, int lty, string tl)
	{
		return "{\"tc\":\"" + Url(file) + "\",\"lty\":" + lty + ",\"tl\":\"" + tl + "\"}";
	}

	[Fact]
	public void MainViewButtonFourteenShowsTheBoardAndADungeonBannerGoesToTheDungeons()
	{
		string list = "{\"status\":1,\"data\":[" + Banner("banner_event.png", 1, "https://www.example.com/events") + "," + Banner("banner_missing.png", 2, "")
			+ "," + Banner("banner_dungeon.png", 2, "") + "]}";
		// BULLETIN_INFO is answered with the list above; every other request still goes to
		// ServerFixture's server.
		using (new AnswerServer(new System.Collections.Generic.Dictionary<string, string> { { "BULLETIN_INFO", list } }))
		{
			LaunchTests.Menu();
			EngineLoop.RunSeconds(1);
			GameObject.Find("TALVENOMainView").SendMessage("ButtonOnClick", 14);
			// Three banners are sent; the missing image drops out, which leaves two.
			Harness.Until(() => BulletinData.Instance.HasData && BulletinData.Instance.data.Count == 2);
		}
		BulletinJump board = UnityEngine.Object.FindObjectOfType<BulletinJump>();
		Assert.Equal(2, Tiles(board.list).Length);
		board.list.gameObject.SendMessage("OnTapItem", 0);
		Assert.Contains("OpenURL https://www.example.com/events", EngineLoop.Recorded);
		// With the missing banner gone, the dungeon banner now sits at index 1.
		board.list.gameObject.SendMessage("OnTapItem", 1);
		Harness.Until(() => UnityEngine.Object.FindObjectOfType<TALVENODungeonsListView>() != null);
	}

	[Fact]
	public void MainViewStripShowsItsImagesAndATapOpensTheBoard()
	{
		string notice = "{\"status\":1,\"notice_login\":null,\"notice\":[],\"mainView\":[\"" + Url("banner_missing.png") + "\",\"" + Url("banner_main.png") + "\"]}";
		// The launch's own notice is awaited first, so that it cannot land after the answer below
		// and overwrite it.
		Harness.Until(() => onApplicationLaunched.noticeController.notice_login != null); // the launch's own notice
		using (new AnswerServer(new System.Collections.Generic.Dictionary<string, string> { { "NOTICE", notice } }))
		{
			onApplicationLaunched.noticeController.RequestNotice();
			// The answer sets notice_login to null, so a null here shows that this answer has been
			// applied.
			Harness.Until(() => onApplicationLaunched.noticeController.notice_login == null);
		}
		LaunchTests.Menu();
		// back from a screen the main view shows again, with its strip
		EngineLoop.RunSeconds(1);
		GameObject.Find("TALVENOMainView").SendMessage("ButtonOnClick", 10);
		EngineLoop.RunSeconds(1);
		GameObject.Find("SQYUIController(Clone)").SendMessage("OnBtnBack");
		BulletinManager strip = GameObject.Find("TALVENOMainView").GetComponentInChildren<BulletinManager>();
		// Two main-view images: the missing one drops out, which leaves one tile.
		Harness.Until(() => Tiles(strip.list).Length == 1);
		EngineLoop.RunFrames(3);
		Assert.Equal(64, Tiles(strip.list)[0].width);
		Assert.Equal(strip.list.GetPos(0), strip.list.GetComponentsInChildren<MeshRenderer>()[0].transform.position);
		Assert.True(File.Exists(Path.Combine(data, "banner_main.png")));

		// A tap on the strip opens the board, which asks the server for BULLETIN_INFO; the count
		// taken before the tap shows that one new request was made.
		int sent = Harness.Received("BULLETIN_INFO");
		EngineLoop.RunSeconds(2); // the slide back locks taps for a moment
		strip.list.gameObject.SendMessage("OnTapItem", 0);
		Harness.Until(() => Harness.Received("BULLETIN_INFO") == sent + 1);
	}

	static int BoardTiles()
	{
		BulletinJump board = UnityEngine.Object.FindObjectOfType<BulletinJump>();
		// Zero while no board exists, so Until can poll before the board opens.
		return board == null ? 0 : Tiles(board.list).Length;
	}

	[Fact]
	public void AfterAPartSwitchEachTileJumpsAsItShows()
	{
		LaunchTests.Menu();
		EngineLoop.RunSeconds(1);
		GameObject.Find("TALVENOMainView").SendMessage("ButtonOnClick", 14);
		// With no override, the banner list comes from ServerFixture's server and fills three
		// tiles.
		Harness.Until(() => BoardTiles() == 3);
		EngineLoop.RunSeconds(1);
		// Switching to part 1 and back to part 0 returns to the main view before the board is
		// opened a second time.
		GameObject.Find("SQYUIController(Clone)").SendMessage("OnBtnPartWithIndex", 1);
		GameObject.Find("SQYUIController(Clone)").SendMessage("OnBtnPartWithIndex", 0);
		EngineLoop.RunSeconds(1);
		GameObject.Find("TALVENOMainView").SendMessage("ButtonOnClick", 14);
		// the broken banner keeps its tile, so the third tile is the dungeon banner
		Harness.Until(() => BoardTiles() == 3);
		BulletinJump board = UnityEngine.Object.FindObjectOfType<BulletinJump>();
		Assert.Equal("KnownFailed", Tiles(board.list)[1].name);
		board.list.gameObject.SendMessage("OnTapItem", 2);
		Harness.Until(() => UnityEngine.Object.FindObjectOfType<TALVENODungeonsListView>() != null);
	}

	[Fact]
	public void FriendBannerAndTheBarsFifthButtonOpenTheFriendList()
	{
		// A single banner with jump kind 12, the friend list.
		string list = "{\"status\":1,\"data\":[" + Banner("banner_event.png", 12, "") + "]}";
		using (new AnswerServer(new System.Collections.Generic.Dictionary<string, string> { { "BULLETIN_INFO", list } }))
		{
			LaunchTests.Menu();
			EngineLoop.RunSeconds(1);
			GameObject.Find("TALVENOMainView").SendMessage("ButtonOnClick", 14);
			Harness.Until(() => BoardTiles() == 1);
		}
		UnityEngine.Object.FindObjectOfType<BulletinJump>().list.gameObject.SendMessage("OnTapItem", 0);
		Harness.Until(() => UnityEngine.Object.FindObjectOfType<KKFriendListView>() != null);
		EngineLoop.RunSeconds(1);
		// The friend list is shown at the origin, while the main view has been moved away from it.
		Assert.Equal(Vector3.zero, UnityEngine.Object.FindObjectOfType<KKFriendListView>().transform.localPosition);
		Assert.NotEqual(Vector3.zero, GameObject.Find("TALVENOMainView").transform.localPosition);

		GameObject.Find("SQYUIController(Clone)").SendMessage("OnBtnPartWithIndex", 2);
		EngineLoop.RunSeconds(1);
		Assert.Null(UnityEngine.Object.FindObjectOfType<KKFriendListView>());
		// Part index 4 is the fifth button on the bar; after part 2 has closed the friend list,
		// this button opens it again.
		GameObject.Find("SQYUIController(Clone)").SendMessage("OnBtnPartWithIndex", 4);
		Harness.Until(() => UnityEngine.Object.FindObjectOfType<KKFriendListView>() != null);
	}

	[Fact]
	public void StoneShopBannerOpensTheStoneShop()
	{
		LaunchTests.Menu();
		BulletinData.Instance.AddInfo(Item("a.png", EBulletinJumpType.StoneShop));
		EngineLoop.RunSeconds(1);
		// ClickItem opens the item's jump without a tile tap; StoneShop goes to the stone purchase
		// view.
		BulletinData.Instance.ClickItem(0);
		Harness.Until(() => UnityEngine.Object.FindObjectOfType<QQShopBuyStoneView>() != null);
	}
}
