// The egg slot machine (SlotMachine2): draw answer, lever, reels, eggs, book view, Reset.
using System.Linq;
using UnityEngine;
using Xunit;
using E = SlotMachine2.EggType;

public class SlotMachineTests : System.IDisposable
{
	/// <summary>
	/// Counts calls of the machine's myDelegateFunc.
	/// </summary>
	int listened;

	public SlotMachineTests()
	{
		LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder());
		onApplicationLaunched.playerController.ur_id = 7;
		onApplicationLaunched.playerController.ur_stone = 30;
		LaunchTests.Menu();
	}

	public void Dispose()
	{
		// bCreateFriend is static, so it is reset to keep friend mode out of later tests.
		SlotMachine2.bCreateFriend = false;
	}

	// the bar's egg button brings up the egg part and its machine
	static SlotMachine2 Machine(bool friend)
	{
		// The flag is set before the egg part is opened.
		SlotMachine2.bCreateFriend = friend;
		Harness.Tap("SQYUIController(Clone)", "OnBtnPartWithIndex", 3);
		EngineLoop.Step();
		return Object.FindObjectOfType<SlotMachine2>();
	}

	static void SetAll(SlotMachine2 m, E t)
	{
		// One result for each of the twelve reels.
		m.SetFinal(t, t, t, t, t, t, t, t, t, t, t, t);
	}

	static Vector3 LeverOnScreen(SlotMachine2 m)
	{
		// The machine's own camera maps the lever collider to screen coordinates, so mouse input
		// can hit it.
		return m.camera.WorldToScreenPoint(m.go_Collider.transform.position);
	}

	// mouse down on the lever's collider, then down to screen height y
	static void Drag(SlotMachine2 m, float y)
	{
		Vector3 p = LeverOnScreen(m);
		// Pressing and stepping before moving lets the press land on the collider first; the move
		// then drags the lever.
		Input.SetMouse(p, true);
		EngineLoop.Step();
		Input.SetMouse(new Vector3(p.x, y, 0), true);
		EngineLoop.Step();
	}

	static void Release()
	{
		// Releases at the current mouse position, so the lever angle from the drag stands.
		Input.SetMouse(Input.mousePosition, false);
		EngineLoop.Step();
	}

	// the player pulls the shown machine's lever all the way down
	public static void PullLever()
	{
		// Found by name, so callers without a machine reference can pull.
		Drag(GameObject.Find("SlotMachine2(Clone)").GetComponent<SlotMachine2>(), 0);
		Release();
	}

	static float Angle(SlotMachine2 m, int reel)
	{
		return m.RollerObj[reel].transform.localEulerAngles.z;
	}

	static int Eggs(SlotMachine2 m, string name)
	{
		// Counts only direct children named with the "(Clone)" suffix.
		return m.transform.Cast<Transform>().Count(t => t.name == name + "(Clone)");
	}

	[Fact]
	public void DrawPullSpinEggsBookAndGone()
	{
		SlotMachine2 m = Machine(false);
		m.myDelegateFunc += () => listened++;
		// the draw answer's SetFinal refreshes the top bar from the player
		onApplicationLaunched.playerController.ur_stone = 25;
		m.SendMessage("requestSuperEgg");
		Harness.Until(() => Harness.TopBar("lab_Stone") == "25");
		lock (ServerFixture.Server.Received)
			Assert.Equal("GAMBLING {\"ur_id\":7,\"type\":\"stone\"}", ServerFixture.Server.Received.Last(r => r.StartsWith("GAMBLING ")));

		Drag(m, 0);
		Release();
		// While the lottery sound plays, the background music volume is 0.
		Assert.Equal(0f, Music.St_Self.audio.volume);
		Assert.NotNull(GameObject.Find("PlayLotterSound(Clone)"));

		EngineLoop.RunSeconds(3.5f);
		// Each reel stops at its own angle for this draw. DeltaAngle compares the angles modulo
		// 360, to two decimals.
		float[] want = { -49, -109, -169, -49, -49, -109, -169, -229, -289, -349, -109, -169 };
		for (int i = 0; i < 12; i++)
			Assert.Equal(0f, Mathf.DeltaAngle(Angle(m, i), want[i]), 2);

		EngineLoop.RunSeconds(2f);
		// Two seconds later the eggs have come out: three gold, three silver, four copper, one
		// HeightObj and one LowObj.
		Assert.Equal(new[] { 3, 3, 4, 1, 1 }, new[] { Eggs(m, "GoldEgg"), Eggs(m, "SilverEgg"), Eggs(m, "CopperEgg"), Eggs(m, "HeightObj"), Eggs(m, "LowObj") });
		// The delegate has not fired yet; it fires once, when the machine is destroyed.
		Assert.Equal(0, listened);

		EngineLoop.RunSeconds(3f);
		Assert.True(m == null);
		Assert.Equal(1, listened);
		// After the machine is gone, touch, the music volume and the book view all come back, and
		// the temporary objects are removed.
		Assert.True(SQYUIController.CanTouch);
		Assert.Equal(BanGameData.f_BGSound, Music.St_Self.audio.volume);
		Assert.Null(GameObject.Find("PlayLotterSound(Clone)"));
		Assert.Null(GameObject.Find("TempCollider(Clone)"));
		string[] book = Harness.Texts(GameObject.Find("ShowBook(Clone)"));
		Assert.Contains("Skill books obtained", book);
		Assert.Contains("Skill book No. 201", book);
		Assert.Contains("Skill book No. 202", book);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void AnErrorDrawShowsItsPromptAndADrawHoldsTheBarUntilTheMachineIsGone()
	{
		Machine(false);
		// An errorCode 4008 answer is shown as a prompt saying the player lacks stones.
		using (new AnswerServer(new System.Collections.Generic.Dictionary<string, string> { { "GAMBLING", "{\"status\":0,\"errorCode\":4008}" } }))
		{
			Harness.Tap("SlotMachine2(Clone)", "requestSuperEgg");
			Harness.Until(() => GameObject.Find("UIPrompt(Clone)") != null, what: "error prompt");
		}
		Assert.Contains("You do not have enough stones.", Harness.Texts(GameObject.Find("UIPrompt(Clone)")));

		// A second draw, then a pull and a tap to change parts. The switch waits until the machine
		// is gone, so Part_4 and the book view remain, and only the next tap reaches Part_1.
		Harness.Tap("SlotMachine2(Clone)", "requestSuperEgg");
		Harness.Seconds(1f);
		PullLever();
		Harness.Tap("SQYUIController(Clone)", "OnBtnPartWithIndex", 0);
		Harness.Until(() => GameObject.Find("SlotMachine2(Clone)") == null, what: "machine gone");
		Assert.NotNull(GameObject.Find("Part_4"));
		Assert.NotNull(GameObject.Find("ShowBook(Clone)"));
		Harness.Tap("SQYUIController(Clone)", "OnBtnPartWithIndex", 0);
		Assert.NotNull(GameObject.Find("Part_1"));
	}

	/// <summary>
	/// The friend flag changes where a type stops: green stops at 11 without friend mode and at
	/// -240 with it.
	/// </summary>
	[Theory]
	[InlineData(false, E.Green, 11)]
	[InlineData(true, E.Gold, -60)]
	[InlineData(true, E.Silver, -120)]
	[InlineData(true, E.Copper, -180)]
	[InlineData(true, E.Green, -240)]
	[InlineData(true, E.Purple, -300)]
	[InlineData(true, E.BigEndurance, -360)]
	[InlineData(true, E.Height, 0)]
	public void EachEggTypeStopsAtItsAngle(bool friend, E type, float angle)
	{
		SlotMachine2 m = Machine(friend);
		SetAll(m, type);
		Drag(m, 0);
		Release();
		EngineLoop.RunSeconds(3.5f);
		for (int i = 0; i < 12; i++)
			Assert.Equal(0f, Mathf.DeltaAngle(Angle(m, i), angle), 2);
	}

	[Fact]
	public void LeverIsClampedAndAReleaseAboveTheLowestAngleDoesNotSpin()
	{
		SlotMachine2 m = Machine(false);
		SetAll(m, E.Gold);
		float start = Angle(m, 0);
		Vector3 p = LeverOnScreen(m);
		// Dragging to the top of the screen clamps the rocker at f_MaxAngle.
		Drag(m, Screen.height);
		Assert.Equal(m.f_MaxAngle, m.go_Rocker.transform.localEulerAngles.z, 2);
		// Moving to the rocker's own screen height brings its angle to 0.
		Input.SetMouse(new Vector3(p.x, m.camera.WorldToScreenPoint(m.go_Rocker.transform.position).y, 0), true);
		EngineLoop.Step();
		Assert.Equal(0f, Mathf.DeltaAngle(m.go_Rocker.transform.localEulerAngles.z, 0f), 2);
		// A release above the lowest angle does not spin. The machine stays, reel 0 keeps its
		// start angle, no eggs come out, and the rocker rests at 0.
		Release();
		EngineLoop.RunSeconds(4f);
		Assert.True(m != null);
		Assert.Equal(start, Angle(m, 0), 2);
		Assert.Equal(0, Eggs(m, "GoldEgg"));
		Assert.Equal(0f, Mathf.DeltaAngle(m.go_Rocker.transform.localEulerAngles.z, 0f), 2);

		// A full pull afterwards still spins the reels as usual.
		Drag(m, 0);
		Release();
		EngineLoop.RunSeconds(3.5f);
		Assert.Equal(0f, Mathf.DeltaAngle(Angle(m, 0), -49f), 2);
	}

	[Fact]
	public void ResetSwitchesTheReelTextures()
	{
		SlotMachine2 m = Machine(false);
		Transform reels = m.transform.FindChild("ganggan1234");
		// Child 13 holds the machine texture, which is empty until Reset runs.
		Assert.Null(reels.GetChild(13).renderer.materials[0].mainTexture);
		// Reset(1) puts BookTex2 on all twelve reels and MachineTex2 on the machine. Reset(0)
		// restores EggTex1 on the reels but leaves MachineTex2 in place.
		m.Reset(1);
		for (int i = 0; i < 12; i++)
			Assert.Same(m.BookTex2, reels.GetChild(i).renderer.materials[0].mainTexture);
		Assert.Same(m.MachineTex2, reels.GetChild(13).renderer.materials[0].mainTexture);
		m.Reset(0);
		for (int i = 0; i < 12; i++)
			Assert.Same(m.EggTex1, reels.GetChild(i).renderer.materials[0].mainTexture);
		Assert.Same(m.MachineTex2, reels.GetChild(13).renderer.materials[0].mainTexture);
	}
}
